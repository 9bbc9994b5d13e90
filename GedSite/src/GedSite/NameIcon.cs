/*
 * Holds one configured icon that is added to person names. It is built from an XML properties
 * element and records which name contexts it applies to. It also keeps a criteria filter that
 * picks the people it marks, plus ready-made image HTML placed before or after the name. The
 * constructor must set _position and _toolTip before GetImageHtml runs, because that method reads
 * both and also sets ImageTag.
 */
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Properties;
using CalnoVia.Xml;
using System.IO;
using System.Xml;
namespace GedSite
{
    internal sealed class NameIcon
    {
        private readonly NameIconContext _context;
        private readonly CriteriaTerm _filter;
        private readonly string _href;
        private readonly string _iconHtml;
        private readonly NameIconPosition _position;
        private readonly string _toolTip;

        public NameIcon(PropertiesContext propertiesContext, XmlElement element)
        {
            this.Title = propertiesContext.File.GetValueString(element, "item.title");
            this.Description = propertiesContext.File.GetValueString(element, "item.description-html");
            var node = element.SelectSingleElement("p[@k='criteria-tree']");
            _filter = CriteriaTree.GetFilter(propertiesContext, node);
            _context = GetContext(propertiesContext, element);
            _position = GetPosition(propertiesContext, element);
            _toolTip = propertiesContext.File.GetValueString(element, "item-name-icon.tool-tip");
            _href = propertiesContext.File.GetValueString(element, "item.url");
            // Must stay after the position and tooltip assignments, which GetImageHtml depends on.
            _iconHtml = GetImageHtml(propertiesContext, element);
        }

        public string Description { get; private set; }
        /// <summary>
        /// Set only when the image path resolves to a URL; otherwise it stays null.
        /// </summary>
        public string ImageTag { get; private set; }
        public string Title { get; private set; }

        public bool HasContext(NameIconContext context)
        {
            // True when any requested context bit is also set on this icon.
            return (_context & context) != NameIconContext.None;
        }

        public bool HasContext()
        {
            return _context != NameIconContext.None;
        }

        public bool SelectedPerson(Person person)
        {
            return _filter.Evaluate(person);
        }

        /// <summary>
        /// With empty image HTML the name comes back unchanged.
        /// </summary>
        public string AddIcon(string name)
        {
            if (_position == NameIconPosition.BeforeName)
            {
                return _iconHtml + name;
            }
            return name + _iconHtml;
        }

        private static NameIconContext GetContext(PropertiesContext propertiesContext, XmlElement element)
        {
            const NameIconContext flags = NameIconContext.None;
            // ORs one flag per enabled location key; with subject and index enabled the result is
            // SubjectName | IndexName.
            return flags |
               AddContext(propertiesContext, element, "item-name-icon.loc-subject-name", NameIconContext.SubjectName) |
               AddContext(propertiesContext, element, "item-name-icon.loc-parent-name", NameIconContext.ParentName) |
               AddContext(propertiesContext, element, "item-name-icon.loc-child-name", NameIconContext.ChildName) |
               AddContext(propertiesContext, element, "item-name-icon.loc-index-name", NameIconContext.IndexName);
        }

        private static NameIconContext AddContext(PropertiesContext propertiesContext, XmlElement element, string key, NameIconContext keyFlagValue)
        {
            // A missing key counts as false, so that location is not enabled.
            bool flag = propertiesContext.File.GetValueBoolean(element, key, false);
            if (flag)
            {
                return keyFlagValue;
            }
            return NameIconContext.None;
        }

        private static NameIconPosition GetPosition(PropertiesContext propertiesContext, XmlElement element)
        {
            string position = propertiesContext.File.GetValueString(element, "item-name-icon.position");
            // Any other value, including an empty one, places the icon after the name.
            if (position == "before-name")
            {
                return NameIconPosition.BeforeName;
            }
            return NameIconPosition.AfterName;
        }

        private string GetImageHtml(PropertiesContext propertiesContext, XmlElement element)
        {
            string path = propertiesContext.File.GetValueString(element, "item-name-icon.image");
            if (string.IsNullOrEmpty(path))
            {
                // Empty HTML here also leaves ImageTag unset.
                return string.Empty;
            }
            // The configured path is taken relative to the input folder and turned into a
            // site-relative URL.
            string image = Path.Combine(propertiesContext.Paths.InputFolder(), path);
            string href = propertiesContext.Paths.RelativeUrl(image);
            if (string.IsNullOrEmpty(href))
            {
                return string.Empty;
            }
            string css = _position == NameIconPosition.BeforeName ? "gs-name-icon-before" : "gs-name-icon-after";
            string title = string.Empty;
            if (!string.IsNullOrEmpty(_toolTip))
            {
                // The title attribute is added only when a tooltip is configured.
                title = CalnoVia.Html.HtmlUtility.GetAttribute(" title", _toolTip);
            }
            // The alt text is empty, so the icon adds nothing to the name's text.
            ImageTag = $"<img class=\"{css}\" alt=\"\" src=\"{href}\"{title}>";
            if (!string.IsNullOrEmpty(_href))
            {
                // With a configured URL the image is wrapped in a link; ImageTag still holds the
                // bare image.
                return $"<a href=\"{_href}\">{ImageTag}</a>";
            }
            return ImageTag;
        }
    }
}
