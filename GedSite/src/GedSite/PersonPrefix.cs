using System.Xml;
using CalnoVia.Genealogy;

namespace GedSite;

/// <summary>
/// The prefix put before a person's name in family sections, from the item's
/// "item.person-prefix" setting: "none", "idno" (the person's ID), "attribute" (the value of the
/// person attribute named by "item.person-prefix-attribute") or "manual" (the template in
/// "item.person-prefix-template", where [ID] stands for the ID).
/// </summary>
internal sealed class PersonPrefix
{
    private readonly string _kind;
    private readonly string _attribute;
    private readonly string _template;

    public PersonPrefix(OutputContext outputContext, XmlElement valueElement)
    {
        var file = outputContext.File;
        _kind = file.GetValueString(valueElement, "item.person-prefix");
        _attribute = file.GetValueString(valueElement, "item.person-prefix-attribute");
        _template = file.GetValueString(valueElement, "item.person-prefix-template");
    }

    public bool ShowPrefix => !string.IsNullOrEmpty(_kind) && _kind != "none";

    public string GetPrefix(Person person)
    {
        switch (_kind)
        {
            case "idno":
                return person.ID.ToString();
            case "attribute":
                return person.Attributes.TryGetValue(_attribute, out string? value) ? value : string.Empty;
            case "manual":
                return _template.Replace("[ID]", person.ID.ToString());
            default:
                return string.Empty;
        }
    }
}
