/*
 * Loads the enabled name icons from the properties file and applies them to names. The constructor
 * builds the list and sets two flags: one for whether any icon has a location and one for whether
 * any has a description. GetIcons walks the list backwards and lets each icon whose context and
 * filter match wrap the name.
 */
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
namespace GedSite
{
    internal sealed class NameIcons : IEnumerable<NameIcon>
    {

        private readonly List<NameIcon> _icons;

        public NameIcons(PropertiesContext propertiesContext)
        {
            _icons = new List<NameIcon>();
            var element = propertiesContext.File.GetValueElement(propertiesContext.ParentElement, "name-icons.name-icons");
            // Without a name-icons section the list stays empty and both flags stay false.
            if (element == null)
            {
                return;
            }
            var nodes = element.GetNodeList("p[@k='item-name-icon']");
            foreach (XmlElement node in nodes)
            {
                var enabled = propertiesContext.File.GetValueBoolean(node, "item.enabled", false);
                if (enabled)
                {
                    var nameIcon = new NameIcon(propertiesContext, node);
                    // Icons with no location are still added, so they can show in description
                    // lists, but they do not set HasIcons.
                    if (nameIcon.HasContext())
                    {
                        HasIcons = true;
                    }
                    if (!string.IsNullOrEmpty(nameIcon.Description))
                    {
                        HasDescriptions = true;
                    }
                    _icons.Add(nameIcon);
                }
            }
        }

        public NameIcon this[int index] => _icons[index];

        public bool HasIcons { get; private set; }
        public bool HasDescriptions { get; private set; }

        public string GetIcons(NameIconContext context, Person person, string name)
        {
            if (_icons.Count == 0)
            {
                return name;
            }
            // Going backwards keeps before-name icons in list order: icons A then B give "A B
            // name", because B is prefixed first.
            for (int iconIndex = _icons.Count - 1; iconIndex >= 0; iconIndex--)
            {
                NameIcon icon = _icons[iconIndex];
                if (icon.HasContext(context))
                {
                    if (icon.SelectedPerson(person))
                    {
                        name = icon.AddIcon(name);
                    }
                }
            }
            return name;
        }

        public IEnumerator<NameIcon> GetEnumerator()
        {
            return _icons.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _icons.GetEnumerator();
        }
    }
}
