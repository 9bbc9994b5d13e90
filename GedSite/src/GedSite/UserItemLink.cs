/*
 * Renders a user link item as a list entry: the constructor marks it as a list item and
 * EmitContent hands all output to the inherited EmitLink.
 */
using System.Xml;

using CalnoVia.Html;
using CalnoVia.Properties;

namespace GedSite
{
    public sealed class UserItemLink : UserItem
    {
        #region Constructors

        public UserItemLink(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
            ListItem = true;
        }

        #endregion

        #region Methods

        public override void EmitContent(Page page, HtmlBuilder html)
        {
            EmitLink(page, html);
        }

        #endregion
    }
}
