/*
 * Builds one PageSet for each fixed page-set key when constructed, pairing it with the layout
 * stored under the same key, and returns them by key. The indexer throws KeyNotFoundException for
 * any key not in PageSetKeys.
 */
using CalnoVia.Properties;
using System.Collections.Generic;
namespace GedSite
{
    public sealed class PageSets
    {
        public static readonly string kPageSetKeyPrefix = "pageset-";
        public static readonly List<string> PageSetKeys = new List<string>()
        {
            "pageset-mainpage", "pageset-name-index", "pageset-personpage", "pageset-sourcepage",
            "pageset-imagepage", "pageset-chartpage", "pageset-userpage", "pageset-custom1", "pageset-custom2"
        };

        /// <summary>
        /// The initial capacity is set above the nine fixed keys.
        /// </summary>
        private readonly Dictionary<string, PageSet> pagesets = new Dictionary<string, PageSet>(12);

        public PageSets(OutputContext outputContext, PropertiesContext propertiesContext)
            : this(outputContext, propertiesContext, new Layouts(propertiesContext))
        { }

        public PageSets(OutputContext outputContext, PropertiesContext propertiesContext, Layouts layouts)
        {
            foreach (var pageSetKey in PageSetKeys)
            {
                // Each key must also have an entry in the layouts.
                pagesets[pageSetKey] = new PageSet(outputContext, propertiesContext, pageSetKey, layouts[pageSetKey]);
            }
        }

        public PageSet this[string key] => pagesets[key];
    }
}
