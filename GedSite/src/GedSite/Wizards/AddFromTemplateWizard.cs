/*
 * Adds an item built from an XML template in the folder set's Templates folder. Value markers are
 * filled from the wizard data, and the result is parsed. It is then imported into the properties
 * document and appended under the configured target element. That new element becomes the target
 * item in the configured group.
 */
using System.IO;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml;

using CalnoVia.Properties;

namespace GedSite.Wizards
{
  internal sealed class AddFromTemplateWizard : UserItemWizard
  {
    private readonly string _template;
    private readonly string _targetGroup;
    private readonly string _targetKey;

    public AddFromTemplateWizard(string template, string targetGroup, string targetKey)
    {
      _template = template;
      _targetGroup = targetGroup;
      _targetKey = targetKey;
    }

    public override void Apply(PropertiesContext context, XmlElement dataElement)
    {
      base.Apply(context, dataElement);

      string xml = File.ReadAllText(context.FolderSet.GetFilePath("Templates\\" + _template));
      // Replaces every [%key%] marker in the template with that wizard value, XML-escaped,
      // before parsing.
      var getter = new Regex(@"\[%([^]]+)%\]");
      xml = getter.Replace(xml, m =>
      {
        var key = m.Groups[1].Value;
        // For example, a title "A & B" goes in as "A &amp; B", which keeps the template parseable.
        return SecurityElement.Escape(context.File.GetValueString(dataElement, key));
      });

      var doc = new XmlDocument();
      doc.LoadXml(xml);

      var element = Context.File.GetValueElement(_targetKey);
      // The parsed node belongs to a separate XmlDocument and must be imported before it can be
      // appended.
      var newNode = element.OwnerDocument!.ImportNode(doc.DocumentElement!, true);
      TargetItem = element.AppendChild(newNode) as XmlElement;
      Context.File.EnableItems(TargetItem!);

      TargetGroup = _targetGroup;
    }
  }
}
