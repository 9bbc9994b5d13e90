/*
 * Collects the mapped events for one map item. The constructor reads a person criteria tree, an
 * event criteria tree and the marker and line display settings. AddEvents marks every included
 * person who passes the person criteria in a bit array indexed by ID. It then walks each marked
 * person's event tags and keeps an event only if it has a place with coordinates somewhere in its
 * place chain. The event must also belong to this person under the owner rule: the lowest-ID
 * principal who is selected and passes the event criteria. Owned events go to an EventMarkers
 * collector, which writes the script. The bit array exists only for the duration of an AddEvents
 * call.
 */
using System.Text;
using System.Xml;
using CalnoVia.Collections;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace GedSite.Map;

internal sealed class EventsItem
{
    private readonly OutputContext _oc;
    private readonly CriteriaTerm _eventFilter;
    private readonly CriteriaTerm _personFilter;
    /// <summary>
    /// Non-null only while AddEvents runs; the helpers below rely on it being set.
    /// </summary>
    private BooleanBitArray? _selectedPeople;

    public EventsItem(OutputContext outputContext, XmlElement item)
    {
        _oc = outputContext;
        XmlElement element = item.SelectSingleElement("p[@k='criteria-tree']")!;
        _personFilter = CriteriaTree.GetFilter(outputContext.PropertiesContext, element);
        element = item.SelectSingleElement("p[@k='criteria-tree-events']")!;
        _eventFilter = CriteriaTree.GetFilter(outputContext.PropertiesContext, element);
        MapIconName = outputContext.PropertiesContext.File.GetValueString(item, "item-map-events.icon-file");
        MarkerSequence = outputContext.PropertiesContext.File.GetValueString(item, "item-map-events.marker-sequence");
        ShowCoordinates = outputContext.PropertiesContext.File.GetValueBoolean(item, "item-map-events.show-coordinates", false);
        ShowPlaceNote = outputContext.PropertiesContext.File.GetValueBoolean(item, "item-map-events.show-place-note", false);
        AddLine = outputContext.PropertiesContext.File.GetValueBoolean(item, "item-map-events.add-line", false);
        LineColor = outputContext.PropertiesContext.File.GetValueString(item, "item-map-events.line-color", true);
        // The colour setting may be a CSS colour name; it is stored as its hex form.
        LineColor = CalnoVia.Colors.CssColor.ColorNameToHex(LineColor);
        LineWidth = outputContext.PropertiesContext.File.GetValueInt(item, "item-map-events.line-width", false);
    }

    public string MapIconName { get; }
    public string MarkerSequence { get; }
    public bool ShowCoordinates { get; }
    public bool ShowPlaceNote { get; }
    public bool AddLine { get; }
    public string LineColor { get; }
    public int LineWidth { get; }

    public void AddEvents(StringBuilder sb)
    {
        // The array is sized to the highest ID plus one so that every ID can be used as an index.
        // For example, highest ID 500 gives slots 0 to 500.
        _selectedPeople = new BooleanBitArray(CalnoVia.Genealogy.Database.People.HighestID + 1);
        SelectPeople();
        ProcessPeople(sb);
        _selectedPeople = null;
    }

    private void SelectPeople()
    {
        foreach (Person person in CalnoVia.Genealogy.Database.People)
        {
            // Only people marked Included are tested against the person criteria; all others stay
            // unselected.
            if (person.Included == PersonIncluded.Included)
            {
                if (_personFilter.Evaluate(person))
                {
                    _selectedPeople![person.ID] = true;
                }
            }
        }
    }

    private void ProcessPeople(StringBuilder sb)
    {
        var markers = new EventMarkers(this);
        foreach (Person person in CalnoVia.Genealogy.Database.People)
        {
            if (_selectedPeople![person.ID])
            {
                ProcessPerson(person, markers);
            }
        }
        markers.EmitScript(sb, _oc.PersonLink);
    }

    private void ProcessPerson(Person person, EventMarkers markers)
    {
        for (int i = 0; i < person.Tags.Count; i++)
        {
            TagEvent? tagEvent = IsCandidateEvent(person, person.Tags[i]);
            if (tagEvent != null)
            {
                markers.AddEvent(tagEvent);
            }
        }
    }

    private TagEvent? IsCandidateEvent(Person person, Tag tag)
    {
        if (tag is not TagEvent tagEvent)
        {
            return null;
        }
        // An event shared by several selected principals, such as one with people 7 and 12, is
        // added only while processing its owner, person 7. This keeps it from being mapped twice.
        if (tagEvent.Place is null || GetLowestPrincipal(tagEvent) != person)
        {
            return null;
        }
        // Following NextPlace, the first place in the chain that has coordinates is enough to make
        // the event mappable.
        for (Place? place = tagEvent.Place; place != null; place = place.NextPlace)
        {
            if (place.HasLatLong)
            {
                return tagEvent;
            }
        }
        return null;
    }

    private Person? GetLowestPrincipal(TagEvent tagEvent)
    {
        Person? person = null;
        Participants participants = tagEvent.Participants;
        for (int i = 0; i < participants.Count; i++)
        {
            Participant participant = participants[i];
            if (participant.IsPrincipal)
            {
                // If the person filter hides this event for any principal, the whole event is
                // dropped rather than assigned to another principal.
                if (!_oc.PersonFilter.ShowTag(participant, tagEvent))
                {
                    return null;
                }
                if (_selectedPeople![participant.Person.ID])
                {
                    if (person is null || participant.Person.ID < person.ID)
                    {
                        // A lower-ID principal who fails the event criteria is passed over. For
                        // example, if person 7 fails and person 12 passes, person 12 becomes the
                        // owner.
                        if (_eventFilter.Evaluate(participant.Person, tagEvent))
                        {
                            person = participant.Person;
                        }
                    }
                }
            }
        }
        return person;
    }
}
