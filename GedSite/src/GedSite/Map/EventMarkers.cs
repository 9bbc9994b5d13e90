using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Text;
using CalnoVia.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace GedSite.Map
{
    internal class EventMarker
    {
        private readonly List<EventMarkerPlace> _places;

        public EventMarker()
        {
            _places = new List<EventMarkerPlace>();
            EarliestDate = new GenDateRange();
        }

        public GeoCoordinate LatLong { get; private set; }
        public GenDateRange EarliestDate { get; private set; }

        public string GetPlaceName(int index)
        {
            if (index < 0 || index >= _places.Count)
            {
                throw new IndexOutOfRangeException();
            }
            return _places[index].PlaceName;
        }

        public void AddEvent(TagEvent tagEvent, Place place)
        {
            if (_places.Count == 0)
            {
                LatLong = place.LatLong;
            }
            EarliestDate = GenDateRange.MinNotUnassigned(EarliestDate, tagEvent.SortDate);
            GetExistingPlaceOrAddNewPlace(place).AddEvent(tagEvent);
        }

        private EventMarkerPlace GetExistingPlaceOrAddNewPlace(Place place)
        {
            string placename = place.Format(null);
            for (int i = 0; i < _places.Count; i++)
            {
                if (_places[i].PlaceName.EqualsIgnoreCase(placename))
                {
                    return _places[i];
                }
            }
            EventMarkerPlace eventMarkerPlace = new EventMarkerPlace(place, placename);
            _places.Add(eventMarkerPlace);
            return eventMarkerPlace;
        }

        internal void EmitScript(StringBuilder sb, IPersonHRef personLink, string mapIconName, EventsItem eventsItem)
        {
            if (_places.Count == 0) { return; }
            HtmlBuilder html = new HtmlBuilder();
            for (int j = 0; j < _places.Count; j++)
            {
                if (j > 0)
                {
                    html.Tag("h2", _places[j].PlaceName);
                }

                // Map Place User Note.
                if (eventsItem.ShowPlaceNote)
                {
                    AddPlaceNote(html, _places[j]);
                }

                // Events at this exact Location.
                html.TagOpen("ul");
                List<TagEvent> events = _places[j].Events;
                events.Sort(TagSort.CompareSortDateAndGroup);
                for (int k = 0; k < events.Count; k++)
                {
                    html.Append(GetEventText(personLink, events[k]));
                }
                html.TagClose();
            }
            sb.Append($"map.mapItems.addMarker({{'name':'{_places[0].PlaceName.Replace("'", @"\'")}'");
            sb.Append($",'iconName':'{mapIconName}'");
            if (!eventsItem.ShowCoordinates)
            {
                sb.Append(",'showCoordinates':false");
            }
            sb.Append($",'points':[{LatLong.Format("{{'y':{0},'x':{1}}}")}]");
            sb.Append($",'text':'{html.ToString().Replace("'", @"\'")}'");
            sb.Append("});");
        }

        private static void AddPlaceNote(HtmlBuilder html, EventMarkerPlace eventMarkerPlace)
        {
            string? note = eventMarkerPlace.Place.Parts["Note"];
            if (string.IsNullOrEmpty(note))
            {
                return;
            }
            html
                .TagOpenStart("div").AttributeClass("gs-map-place-note").TagOpenEnd()
                .Append(HttpUtility.JavaScriptStringEncode(note))
                .TagClose();
        }

        private static string GetEventText(IPersonHRef personLink, TagEvent tagEvent)
        {
            HtmlBuilder html = new HtmlBuilder();
            html.TagOpen("li");
            html.Append(tagEvent.TagType.Label);
            var dateText = tagEvent.Date?.Format();
            html.Append(dateText.NotEmpty(", ")).Append(dateText);

            Participants participants = tagEvent.Participants;
            for (int k = 0; k < participants.Count; k++)
            {
                Participant participant = participants[k];
                if (participant.IsPrincipal)
                {
                    html.Append(", ");
                    TagName nameAtTheTime = participant.Name ?? participant.Person.Name;
                    html.Append(personLink.GetLinkOrName(participant.Person.ID,
                        nameAtTheTime.Format(null, PartsFormatType.Normal)));
                }
            }
            html.TagClose();
            return html.ToString();
        }
    }

    // Within an EventMarker...
    internal class EventMarkerPlace
    {
        public EventMarkerPlace(Place place, string placeName)
        {
            Place = place;
            PlaceName = placeName;
            Events = new List<TagEvent>();
        }

        public Place Place { get; private set; }
        public string PlaceName { get; private set; }
        public List<TagEvent> Events { get; private set; }

        public void AddEvent(TagEvent tagEvent)
        {
            Events.Add(tagEvent);
        }
    }

    internal class EventMarkers
    {
        private const int kHighestNumberedIcon = 30;
        private Dictionary<string, EventMarker> markers;
        private EventsItem mapEventsItem;
        private bool useNumberedIcons;
        private string mapIconName;
        private Comparer<EventMarker> sortComparer;

        public EventMarkers(EventsItem mapEventsItem)
        {
            this.mapEventsItem = mapEventsItem;

            this.mapIconName = Path.GetFileNameWithoutExtension(mapEventsItem.MapIconName);
            this.mapIconName = mapIconName.Substring("mapicon-".Length);
            this.useNumberedIcons = this.mapIconName.EqualsIgnoreCase("numbered");
            this.markers = new Dictionary<string, EventMarker>();
            if (this.mapEventsItem.MarkerSequence.EqualsIgnoreCase("by-date"))
            {
                this.sortComparer = new SortByEarliestDate();
            }
            else
            {
                this.sortComparer = new SortByPlaceName();
            }
        }

        public void AddEvent(TagEvent tagEvent)
        {
            for (Place place = tagEvent.Place; place != null; place = place.NextPlace)
            {
                if (place.HasLatLong)
                {
                    string key = place.LatLong.ToString();
                    EventMarker eventMarker = GetMarker(key);
                    eventMarker.AddEvent(tagEvent, place);
                }
            }
        }

        private EventMarker GetMarker(string key)
        {
            if (markers.TryGetValue(key, out var marker))
            {
                return marker;
            }
            marker = new EventMarker();
            markers.Add(key, marker);
            return marker;
        }

        public void EmitScript(StringBuilder sb, IPersonHRef personLink)
        {
            List<EventMarker> sortedMarkers = markers.Values.ToList();
            sortedMarkers.Sort(this.sortComparer);

            for (int i = 0; i < sortedMarkers.Count; i++)
            {
                string thisMapIcon = GetMapIconName(mapIconName, i);
                sortedMarkers[i].EmitScript(sb, personLink, thisMapIcon, mapEventsItem);
            }

            // Connect them with a line.
            if (mapEventsItem.AddLine)
            {
                sb.Append("map.mapItems.addPolyline({ 'inItemList':false");
                sb.Append($",'lineColor':'{mapEventsItem.LineColor}'");
                sb.Append($",'lineWidth':'{mapEventsItem.LineWidth}'");
                sb.Append(",'points':[");
                for (int i = 0; i < sortedMarkers.Count; i++)
                {
                    if (i > 0) { sb.Append(','); }
                    sb.Append(sortedMarkers[i].LatLong.Format("{{'y':{0},'x':{1}}}"));
                }
                sb.AppendLine("]});");
            }
        }

        private string GetMapIconName(string mapIconName, int index)
        {
            if (!useNumberedIcons)
            {
                return mapIconName;
            }
            index++; // Not zero-based.
            if (index > kHighestNumberedIcon)
            {
                return "numbered";
            }
            return "number-" + index.ToString("00");
        }

        private class SortByEarliestDate : Comparer<EventMarker>
        {
            public override int Compare(EventMarker x, EventMarker y)
            {
                return x.EarliestDate.CompareTo(y.EarliestDate);
            }
        }

        private class SortByPlaceName : Comparer<EventMarker>
        {
            public override int Compare(EventMarker x, EventMarker y)
            {
                return x.GetPlaceName(0).CompareTo(y.GetPlaceName(0));
            }
        }
    }
}
