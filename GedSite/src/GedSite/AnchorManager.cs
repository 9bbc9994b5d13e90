using System;
using System.Collections.Generic;
using System.Reflection;
using CalnoVia.Utility;

namespace GedSite
{
    /// <summary>
    /// Maps anchor names to page hrefs. Lookups ignore case, and the generated ids are lowercased
    /// so they match.
    /// </summary>
    public class AnchorManager
    {
        private readonly Dictionary<string, string> _anchors;

        public AnchorManager(string prefix)
        {
            Prefix = prefix;
            _anchors = new(StringComparer.OrdinalIgnoreCase);
        }

        public string Prefix { get; private set; }

        // Add an anchor. If it already exists, report the duplicate.
        public void Add(string name, string href)
        {
            // The first href registered under a name wins; later ones are only logged.
            if (_anchors.ContainsKey(name))
            {
                // Anchor already exists
                log.Error("Duplicate Anchor name={0}, href '{1}' ignored", name, href);
            }
            else
            {
                _anchors.Add(name, href);
            }
        }

        // Get href attribute for an existing anchor.  Report an error and return empty string if anchor not found.
        public string GetHRef(string name)
        {
            string? href;
            if (_anchors.TryGetValue(name, out href))
            {
                // Example: prefix "p", name "Smith", href "a.htm" gives "a.htm#psmith".
                return href + "#" + Prefix + name.ToLower();
            }
            else
            {
                log.Error("Anchor '{0}' not found", name);
                return string.Empty;
            }
        }

        // Create raw anchor HTML without validation.
        public string GetAnchorHtml(string name)
        {
            // Uses the same prefix plus lowercased name as GetHRef, so the two stay in step.
            return @"<a id=""" + this.Prefix + name.ToLower() + @"""></a>";
        }

        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);
    }
}
