/*
 * Renders a calendar of events. EmitContent reads the item's settings, builds one
 * CalendarEventsItem per enabled child setting and, if any exist, writes a container div. It then
 * appends a script calling initCalendar with options, an events array, a people object and name
 * strings. Order matters: WriteEvents marks each emitted principal in _referencedPeople through
 * AddPersonReference, and WritePeople then reads that array. WritePeople's AppendNames calls go
 * through a JsonBuilder given _nameStrings, which WriteNameStrings writes last. Initialize and
 * InitializeItems rebuild this state on each EmitContent call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;
using System.Xml;

namespace GedSite
{
	internal sealed class UserItemCalendar : UserItem
	{
		private static readonly ILogger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod());

		private const char kComma = ',';

		/// <summary>
		/// One entry per enabled child of item-calendar-items; when it is empty, EmitContent writes
		/// nothing.
		/// </summary>
		private List<CalendarEventsItem> _eventItems;
		private string _caption;
		private string _range;
		private string _userCssClass;
		private string _noEvents;
		private bool _showTitle;
		private GenDateFormat _dateFormatExact;
		private GenDateFormat _dateFormatOther;
		/// <summary>
		/// Indexed directly by person ID. A bit is set for every principal written into an event,
		/// and WritePeople uses these bits to limit the people object to those persons.
		/// </summary>
		private BooleanBitArray _referencedPeople;
		private JsonStringCollection _nameStrings;
		private JsonBuilder _jsonBuilder;

		public UserItemCalendar(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
			: base (oc, pc, element, id)
		{
		}

		public override void EmitContent(Page page, HtmlBuilder html)
		{
			Initialize();
			InitializeItems();
			// With no enabled event items, neither the container div nor the script is written.
			if (_eventItems.Count == 0)
				return;
			WritePageHtml(html);
			WritePageScript(page);
		}

		private void WritePageScript(Page page)
		{
			var sb = new StringBuilder();
			WriteScriptIntro(sb);
			// Closes the options object opened in WriteScriptIntro; the events, people and name
			// strings follow as further initCalendar arguments, and WriteScriptOutro closes the
			// call.
			sb.Append('}');
			WriteEvents(sb);
			WritePeople(sb);
			WriteNameStrings(sb);
			WriteScriptOutro(sb);
			page.ExtraJavaScript += sb.ToString();
		}

		private void WriteEvents(StringBuilder sb)
		{
			sb.Append(", [");
			int startPos = sb.Length;
			int count = 0;
			for (int i = 0; i < _eventItems.Count; ++i)
			{
				_eventItems[i].AppendEvents(sb);
				count += _eventItems[i].Count;
			}
			// Each event ends with "},", so the last comma is trimmed; when no event was written
			// startPos equals the length and the result stays "[]".
			if (startPos < sb.Length)
				sb.Length -= 1;
			sb.AppendLine("]");
			log.Info($"{count:d} events");
		}

		private void WritePeople(StringBuilder sb)
		{
			int count = 0;
			sb.Append(",{");
			int startPos = sb.Length;
			foreach (Person p in Database.People)
			{
				if (_referencedPeople[p.ID])
				{
					sb.JsonAppend(p.ID);
					sb.Append(":{");
					// The identity gets the person's page location from PersonPageGroups; the
					// names go through _jsonBuilder, which was given _nameStrings in Initialize.
					_jsonBuilder.AppendIdentity(sb, p, _oc.PersonPageGroups.GetLocation(p.ID));
					sb.Append(kComma);
					_jsonBuilder.AppendNames(sb, p, null);
					sb.Append("},");
					++count;
				}
			}
			// Each person entry ends with "},"; trimming only when something was written keeps an
			// empty result as "{}".
			if (startPos < sb.Length)
				sb.Length -= 1;
			sb.AppendLine("}");
			log.Info($"{count:d} people");
		}

		private void WriteNameStrings(StringBuilder sb)
		{
			// The writer wraps sb itself, so the strings land directly after the people object,
			// separated by commas.
			using (var sw = new System.IO.StringWriter(sb))
				_nameStrings.WriteStrings(sw, ",");
		}

		private void WriteScriptIntro(StringBuilder sb)
		{
			sb.Append("<script>$(document).ready(function(){initCalendar('");
			sb.Append(HtmlID);
			// Only the no-events text is JavaScript-encoded here; _range and HtmlID are inserted
			// as they are.
			sb.Append("',{'range':'" + _range + "','filetype':'htm','stringNoEvents':'" + System.Web.HttpUtility.JavaScriptStringEncode(_noEvents) + "'");
			WriteDays(sb);
			WriteMonths(sb);
		}

		private void WriteDays(StringBuilder sb)
		{
			sb.Append(", 'days':[");
			// Keys d0 to d6; the last flag leaves no comma after the seventh entry.
			for (int i = 0; i < 7; ++i)
				WriteStringValue(sb, "strings-dates-days", "d" + i.ToString(), (i == 6));
			sb.Append(']');
		}

		private void WriteMonths(StringBuilder sb)
		{
			sb.Append(", 'months':[");
			for (int i = 1; i < 13; ++i)
				WriteStringValue(sb, "strings-dates-months", "m" + i.ToString("d2"), (i == 12));
			sb.Append(']');
		}

		private void WriteStringValue(StringBuilder sb, string group, string key, bool last)
		{
			var s = _pc.GetStringsValue(group, key, 0);
			s = System.Web.HttpUtility.JavaScriptStringEncode(s);
			sb.Append($"'{s}'");
			if (!last)
				sb.Append(',');
		}

		private static void WriteScriptOutro(StringBuilder sb)
		{
			sb.Append(");});</script>");
		}

		private void WritePageHtml(HtmlBuilder html)
		{
			var rangeClass = "gs-cal-range-month";
			var monthClass = "gs-cal-month";
			// A range of "day" in any letter case switches to the day classes; any other value,
			// including empty, keeps the month classes.
			if (_range.EqualsIgnoreCase("day"))
			{
				rangeClass = "gs-cal-range-day";
				monthClass = "gs-cal-day-only";
			}

			html.TagOpen("div", HtmlUtility.GetAttribute("id", HtmlID), HtmlUtility.GetClassAttribute(rangeClass, _userCssClass));

			if (_showTitle)
			{
				html.TagOpenStart("div").AttributeClass("gs-cal-title".AsSpan()).TagOpenEnd()
					.Append(GetTitle())
					.TagClose();
			}

			html.TagOpenStart("div").AttributeClass(monthClass.AsSpan()).TagOpenEnd().Append(string.Empty).TagClose();

			if (!string.IsNullOrEmpty(_caption))
			{
				html.TagOpenStart("div").AttributeClass("gs-cal-caption".AsSpan()).TagOpenEnd()
					.Append(_caption)
					.TagClose();
			}
			html.TagClose();
		}

		private void Initialize()
		{
			_nameStrings = new JsonStringCollection();
			_jsonBuilder = new JsonBuilder(false)
			{
				NameStrings = _nameStrings,
				MissingSurname = _pc.GetStringsValue("strings-names.missing-surname"),
				MissingGiven = _pc.GetStringsValue("strings-names.missing-given")
			};
			// Sized HighestID + 1 so every person ID is a valid index.
			_referencedPeople = new BooleanBitArray(Database.People.HighestID + 1);
			_showTitle = _pc.File.GetValueBoolean(_valueElement, "item.show-title", false);
			_range = _pc.File.GetValueString(_valueElement, "item-calendar.range");
			_userCssClass = _pc.File.GetValueString(_valueElement, "item.css-class");
			_caption = _pc.File.GetValueString(_valueElement, "item.caption");
			_dateFormatExact = GedSiteDateFormats.GetDateFormat(_pc, _valueElement, "item-calendar.date-format-exact");
			_dateFormatOther = GedSiteDateFormats.GetDateFormat(_pc, _valueElement, "item-calendar.date-format-other");
			_noEvents = _pc.GetStringsValue("strings-calendar.no-events");
		}

		private void InitializeItems()
		{
			_eventItems = new List<CalendarEventsItem>();
			CalendarEventsItem item;
			// Only children whose item.enabled is true become event items; a missing flag counts
			// as false.
			foreach (XmlElement e in _valueElement.GetNodeList("p[@k=\"item-calendar-items\"]/p"))
			{
				if (_pc.File.GetValueBoolean(e, "item.enabled", false))
				{
					item = new CalendarEventsItem(this, _oc, e, _dateFormatExact, _dateFormatOther);
					_eventItems.Add(item);
				}
			}
		}

		internal void AddPersonReference(int personID)
		{
			_referencedPeople[personID] = true;
		}
	}

	internal sealed class CalendarEventsItem
	{
		private readonly UserItemCalendar _parent;
		private readonly OutputContext _oc;
		private readonly CriteriaTerm _eventFilter;
		private readonly CriteriaTerm _personFilter;
		private readonly GenDateFormat _dateFormatExact;
		private readonly GenDateFormat _dateFormatOther;

		private BooleanBitArray _selectedPeople;

		public CalendarEventsItem(UserItemCalendar parent, OutputContext outputContext, XmlElement item, GenDateFormat dateFormatExact, GenDateFormat dateFormatOther)
		{
			_parent = parent;
			_oc = outputContext;
			_dateFormatExact = dateFormatExact;
			_dateFormatOther = dateFormatOther;

			// criteria-tree chooses which people are candidates; criteria-tree-events chooses
			// which of their events qualify.
			var element = item.SelectSingleElement("p[@k='criteria-tree']");
			_personFilter = CriteriaTree.GetFilter(outputContext.PropertiesContext, element);

			element = item.SelectSingleElement("p[@k='criteria-tree-events']");
			_eventFilter = CriteriaTree.GetFilter(outputContext.PropertiesContext, element);
		}

		public int Count { get; private set; }

		public void AppendEvents(StringBuilder sb)
		{
			// A fresh bit array per call, sized so any person ID indexes it. SelectPeople fills
			// it, ProcessPeople and GetLowestPrincipal read it, and it is then released.
			_selectedPeople = new BooleanBitArray(Database.People.HighestID + 1);
			SelectPeople();
			ProcessPeople(sb);
			_selectedPeople = null;
		}

		private void SelectPeople()
		{
			foreach (Person p in Database.People)
			{
				// Only people whose Included value is None and who pass the person filter are
				// selected.
				if (p.Included == PersonIncluded.None && _personFilter.Evaluate(p))
					_selectedPeople[p.ID] = true;
			}
		}

		private void ProcessPeople(StringBuilder sb)
		{
			foreach (Person p in Database.People)
			{
				if (_selectedPeople[p.ID])
					ProcessEvents(sb, p);
			}
		}

		private void ProcessEvents(StringBuilder sb, Person person)
		{
			for (int i = 0; i < person.Tags.Count; ++i)
			{
				var tagEvent = IsCandidateEvent(person, person.Tags[i]);
				if (tagEvent != null)
				{
					ProcessEvent(sb, tagEvent);
					// Grows by one per emitted event; WriteEvents sums it across items for
					// logging.
					++Count;
				}
			}
		}

		private TagEvent IsCandidateEvent(Person person, Tag tag)
		{
			var tagEvent = tag as TagEvent;
			// Events with no date range, an irregular date, or month 0 are skipped, since each
			// emitted event needs a month.
			if (tagEvent == null || tagEvent.Date.RangeType == GenDateRangeType.None || !tagEvent.Date.IsRegular || tagEvent.Date.Date1.Month == 0)
				return null;
			// An event shared by several selected principals is written only once, under the
			// principal GetLowestPrincipal picks. Example: principals 3 and 7, both selected and
			// passing the filters, give output while processing person 3 and none for person 7.
			if (!ReferenceEquals(GetLowestPrincipal(tagEvent), person))
				return null;
			return tagEvent;
		}

		private Person GetLowestPrincipal(TagEvent tagEvent)
		{
			Person result = null;
			var ps = tagEvent.Participants;
			for (int i = 0; i < ps.Count; ++i)
			{
				var p = ps[i];
				if (p.IsPrincipal)
				{
					// If the person filter hides the tag for any principal, the whole event is
					// dropped.
					if (!_oc.PersonFilter.ShowTag(p, tagEvent))
						return null;
					if (_selectedPeople[p.Person.ID])
					{
						// The event filter is evaluated only for a principal with a lower ID than
						// the current pick, so the result is the lowest-ID selected principal that
						// passes it.
						if (result == null || p.Person.ID < result.ID)
						{
							if (_eventFilter.Evaluate(p.Person, tagEvent))
								result = p.Person;
						}
					}
				}
			}
			return result;
		}

		private void ProcessEvent(StringBuilder sb, TagEvent tagEvent)
		{
			sb.Append('{');
			sb.Append('y').JsonAppend(':', tagEvent.Date.Date1.Year).Append(',');
			sb.Append('m').JsonAppend(':', tagEvent.Date.Date1.Month).Append(',');
			sb.Append('d').JsonAppend(':', tagEvent.Date.Date1.Day).Append(',');
			
			// participants
			sb.Append('p').Append(":[");
			var ps = tagEvent.Participants;
			for (int i = 0; i < ps.Count; ++i)
			{
				var p = ps[i];
				if (p.IsPrincipal)
				{
					// Every principal is registered, selected or not, so the parent's people
					// object covers everyone an event refers to.
					_parent.AddPersonReference(p.Person.ID);
					sb.JsonAppend(p.Person.ID);
					sb.Append(kComma);
				}
			}
			// Removes the comma after the last principal; there is at least one, because the event
			// was chosen only when GetLowestPrincipal returned a principal.
			sb.Length -= 1;
			sb.Append("],");

			// Exact dates use the exact format; every other range type uses the other format.
			var fmt = (tagEvent.Date.RangeType == GenDateRangeType.Exact) ? _dateFormatExact : _dateFormatOther;
			var text = tagEvent.TagType.Label + " " + tagEvent.Date.Format(fmt);
			sb.Append('n').JsonAppend(':', text);

			// The trailing comma after the last event is trimmed by WriteEvents.
			sb.Append("},");
		}

		private const char kComma = ',';
	}
}
