/*
 * A page item whose EmitContent writes nothing, so it adds no output to the page.
 */
using System.Xml;
using CalnoVia.Html;
using CalnoVia.Properties;
namespace GedSite 
{
    public sealed class UserItemNoOperation : UserItem
    {
        public UserItemNoOperation(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
            :
            base(oc, pc, element, id)
        { }

        public override void EmitContent(Page page, HtmlBuilder html)
        { }
    }
}
