using System.Xml;

namespace GedSite;

/// <summary>
/// Links to the pages other than person pages that mention the subject (user pages, indexes,
/// charts, lists), as a labelled list.
/// </summary>
internal sealed class PersonEntryPersonReferences : PersonEntry
{
    private string _label = string.Empty;
    private FormatDataListType _listType;
    private bool _openNewContainer;

    public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
    {
        base.Initialize(outputContext, valueElement, id);
        InitializeLabels(valueElement, out _label, out _);
        _listType = FormatDataList.GetListType(_pc, valueElement);
        _openNewContainer = GetOpenNewContainer(_pc, valueElement);
    }

    public override void AddFormatData(PersonEntrySubject subject)
    {
        var links = new List<string>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (PersonReference reference in _oc.PersonReferences.GetReferences(subject.Person.ID))
        {
            if (seen.Add(reference.Source.Key))
            {
                links.Add("<a href=\"" + reference.HRef + "\">" + reference.Source.Title + "</a>");
            }
        }
        if (links.Count > 0)
        {
            subject.DataRecords.Add(new FormatDataList(_label, links, _listType, "gs-pe-references", _openNewContainer));
        }
    }
}
