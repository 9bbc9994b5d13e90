/*
 * Turns each enabled user-style element into CSS rules, one rule per matching selector and
 * parameters pair.
 */
using System.Text;
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Xml;

namespace GedSite
{
    internal sealed class UserStylesMaker
    {
        public UserStylesMaker(PropertiesContext propertiesContext)
        {
            this._pc = propertiesContext;
        }

        /// <summary>
        /// A style whose item.enabled flag is missing counts as disabled, through the false
        /// default.
        /// </summary>
        public void EmitStyles(StringBuilder sb, XmlElement listElement)
        {
            foreach (XmlElement styleElement in listElement.GetNodeList("p[@k='user-style']"))
            {
                if (this._pc.File.GetValueBoolean(styleElement, "item.enabled", false))
                {
                    EmitStyle(sb, styleElement);
                }
            }
        }

        /// <summary>
        /// Pairs properties by suffix. For example, user-style.selector-1 holding h1 and
        /// user-style.parameters-1 holding color:red give h1{color:red}. A selector whose
        /// parameters are empty writes nothing.
        /// </summary>
        private void EmitStyle(StringBuilder sb, XmlElement userStyle)
        {
            foreach (XmlElement propertyElement in userStyle.GetNodeList("p"))
            {
                string key = propertyElement.GetAttribute("k");
                if (key.StartsWith("user-style.selector-"))
                {
                    string suffix = key.Substring("user-style.selector-".Length);
                    string selector = this._pc.File.GetValueString(userStyle, key);
                    string parameters = this._pc.File.GetValueString(userStyle, "user-style.parameters-" + suffix);
                    if (!string.IsNullOrEmpty(parameters))
                    {
                        sb.Append(selector).Append("{").Append(parameters).AppendLine("}");
                    }
                }
            }
        }

        private readonly PropertiesContext _pc;
    }
}
