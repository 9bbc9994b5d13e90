/*
 * Base for charts that read their settings from a properties element, filter people through an
 * optional criteria tree, and produce CSS classes, linked names and back-references for each
 * person drawn. A subclass calls InitializeChart first, which stores the page and HTML builder and
 * loads the options; InitializeReferenceSource must also run before AddPersonReference is used.
 * IncludePerson and ChildrenFilter decide who appears. GetItemClass picks the box style from role
 * and gender, and it maps spouses to gender colors unless UseSpouseStyle is set. ChartPeopleCounts
 * reads the same UseSpouseStyle flag to tally spouses, so legend counts match the classes.
 */
using System;
using System.IO;
using System.Xml;
using GedSite.Charts;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace GedSite.Charts
	{
	abstract class Chart : UserItem
		{
		protected string title;
		protected string cssClass;

		protected int generations;
		protected bool includeMarriageDate;
		protected bool includeSpouses;
		protected bool includeChildlessSpouses;
		protected bool openCollapsed;

		protected Person subject;

		protected bool addReferences;
		protected bool addSpouseReferences;
		protected bool addOnChartLinks;

		protected bool suppressDuplicates;

		protected string personLegend;
		protected string accentLegend;
		protected string labelLegend;

		protected string labelSubject;
		protected string labelFemale;
		protected string labelMale;
		protected string labelUnknown;
		protected string labelSpouse;
		protected string labelDuplicate;

		/// <summary>
		/// Stays null when the element has no criteria tree, and then IncludePerson admits every
		/// non-null person.
		/// </summary>
		protected TermAndOr andTerm = null;
		protected FamilyParticipants familyParticipants;
		protected AccentItems _accentItems;

		protected IOverlay overlay;

		protected PersonReferenceSource referenceSource;

		protected IPartsFormat nameFormatter;
		protected GenDateFormat dateFormat;
		protected bool showLifespan;
		protected GenLifespanFormat lifespanFormat;
		protected GenLifespanFormat tipLifespanFormat;

		private Page _page;
		private HtmlBuilder _html;

		/// <summary>
		/// Read by ChartPeopleCounts.AdjustCounts as well as GetItemClass, so both treat spouses
		/// the same way.
		/// </summary>
		private bool _useSpouseStyle = false;

		public Chart(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
			{
			}

		protected Page Page
			{
			get
				{
				return _page;
				}
			set
				{
				_page = value;
				}
			}

		protected HtmlBuilder Html
			{
			get
				{
				return _html;
				}
			set
				{
				_html = value;
				}
			}

		public bool UseSpouseStyle
			{
			get
				{
				return _useSpouseStyle;
				}
			set
				{
				_useSpouseStyle = value;
				}
			}

		/// <summary>
		/// Must run before anything is drawn, because it stores the page and HTML builder that
		/// Html, Page and AddPersonReference rely on. It then reads every option from this item's
		/// properties element. The person filter is built before the reference flags are read, and
		/// the date format is read before the lifespan format that takes it as input.
		/// </summary>
		protected virtual void InitializeChart(Page page, HtmlBuilder html)
			{
			_page = page;
			_html = html;

			PropertyFile f = _pc.File;

			this.title = f.GetValueString(_valueElement, "item.title");
			this.cssClass = f.GetValueString(_valueElement, "item.css-class");

			this.includeSpouses = f.GetValueBoolean(_valueElement, "chart.include-spouses", false);
			_useSpouseStyle = f.GetValueBoolean(_valueElement, "chart.use-spouse-style", false);

			this.includeMarriageDate = f.GetValueBoolean(_valueElement, "chart.show-marriage-date", false);
			this.generations = f.GetValueInt(_valueElement, "chart.max-generations", false);
			this.openCollapsed = f.GetValueBoolean(_valueElement, "chart.open-collapsed", false);
			this.suppressDuplicates = f.GetValueBoolean(_valueElement, "chart.suppress-duplicates", false);

			this.familyParticipants = new FamilyParticipants(_oc);

			this._accentItems = new AccentItems(_oc.PropertiesContext, _valueElement);

			this.InitializePersonFilter();

			this.addReferences = f.GetValueBoolean(_valueElement, "item.add-references", false);
			this.addSpouseReferences = f.GetValueBoolean(_valueElement, "item.add-spouse-references", false);
			this.addOnChartLinks = f.GetValueBoolean(_valueElement, "item.add-on-chart-links", false);

			string s = f.GetValueString(_valueElement, "item.box-chart-name-format");
			this.nameFormatter = GetNameFormatter(s);

			this.dateFormat = GedSiteDateFormats.GetDateFormat(_pc, _valueElement, "item.box-chart-date-format");

			this.showLifespan = f.GetValueBoolean(_valueElement, "item.show-lifespan", false);
			this.lifespanFormat = _oc.DateFormats.GetLifespanFormat(_pc, dateFormat,
				_oc.Date1FormatInformation, _oc.Date2FormatInformation,
				_valueElement, "item.box-chart-lifespan-format");
			tipLifespanFormat = _oc.DateFormats.SubjectLifespan;

			this.personLegend = f.GetValueString(_valueElement, "chart.person-legend");
			this.accentLegend = f.GetValueString(_valueElement, "chart.accent-legend");

			this.InitializeOverlay();
			}

		/// <summary>
		/// The caller supplies the keys for subject, female, male and spouse, which are looked up
		/// in the strings-chart group. The unknown, duplicate and legend-title labels use fixed
		/// keys.
		/// </summary>
		protected void InitializeLabels(string subjectKey, string femaleKey, string maleKey, string spouseKey)
			{
			labelSubject = _pc.GetStringsValue("strings-chart", subjectKey);
			labelFemale = _pc.GetStringsValue("strings-chart", femaleKey);
			labelMale = _pc.GetStringsValue("strings-chart", maleKey);
			labelSpouse = _pc.GetStringsValue("strings-chart", spouseKey);
			labelUnknown = _pc.GetStringsValue("strings-chart.unknown-gender");
			labelDuplicate = _pc.GetStringsValue("strings-chart.duplicate");

			labelLegend = _pc.GetStringsValue("strings-chart.legend-title");
			}

		private void InitializeOverlay()
			{
			}

		private void InitializePersonFilter()
			{
			// A missing criteria-tree element means no filter at all.
			XmlElement element = _valueElement.SelectSingleElement("p[@k='criteria-tree']");

			if (element == null)
				{
				return;
				}

			andTerm = new TermAndOr(_pc, element, true);
			andTerm.IsAnd = true; // Over-ride what element says.
			}

		/// <summary>
		/// A null person is always excluded. Otherwise every person passes when there is no filter,
		/// and the combined criteria decide when there is one.
		/// </summary>
		protected bool IncludePerson(Person person)
			{
			if (person == null)
				{
				return false;
				}

			if (andTerm == null)
				{
				return true;
				}

			return (andTerm.Evaluate(person));
			}

		/// <summary>
		/// Reads a person ID stored under key. When the database has no such person, it throws an
		/// ArgumentException whose localized message names the ID and the chart title.
		/// </summary>
		protected Person GetPerson(XmlElement element, string key)
			{
			int id = _pc.File.GetValueInt(element, key, false);
			Person person;

			if (!Database.People.TryGetItem(id, out person))
				{
				throw (new ArgumentException(String.Format(_pc.GetName("ui.error-person-missing"), id.ToString(), title)));
				}

			return (person);
			}

		protected static IPartsFormat GetNameFormatter(string nameFormat)
			{
			switch (nameFormat)
				{
				case "middle-initials":
					FormatNameStandard formatNameStandard = new FormatNameStandard();
					formatNameStandard.UseMiddleInitials = true;
					return (formatNameStandard);

				case "surname-only":
					return new FormatNameSurnameOnly();
				}

			return (TagName.StandardFormatter);
			}

		/// <summary>
		/// Builds tooltip text from the formatted name and the lifespan joined with ", ", then
		/// turns any "&amp;amp;" back into "&amp;".
		/// </summary>
		protected static string FormatNameForTip(TagName name, string lifespan)
			{
			return (name.Format().AppendWithDelimiter(", ", lifespan).Replace("&amp;", "&"));
			}

		/// <summary>
		/// Uses the site's person link when one exists; with a null or empty href the name is
		/// returned as plain text.
		/// </summary>
		protected string GetLinkedName(Person person, IPartsFormat nameFormat = null)
			{
			string name = person.Name.Format(nameFormat);
			string href = _oc.PersonLink.GetFullHRef(person.ID);

			if (!String.IsNullOrEmpty(href))
				{
				return String.Format("<a href=\"{0}\">{1}</a>", href, name);
				}

			return (name);
			}

		/// <summary>
		/// Collects children from every family where the person is a parent, keeping only those
		/// that pass ChildrenFilter.
		/// </summary>
		protected Participants GetChildren(Person person)
			{
			var families = person.GetFamiliesWhereParent();
			var participants = familyParticipants.GetChildren(families, ChildrenFilter);

			return (participants);
			}

		/// <summary>
		/// A child must pass the family-participant filter first and then the chart's criteria.
		/// </summary>
		protected bool ChildrenFilter(Participant participant)
			{
			if (!familyParticipants.GetChildrenFilter(participant))
				{
				return (false);
				}

			return (IncludePerson(participant.Person));
			}

		/// <summary>
		/// Unless UseSpouseStyle is set, a spouse is handled as a child and so falls through to
		/// gender colors. Only Subject and a styled Spouse get fixed classes. Every other role uses
		/// the person's gender, or the opposite of the partner's gender when the person is missing.
		/// Example: a null person whose partner is 'F' gets "gs-c-gm"; with no partner either, it
		/// gets "gs-c-gu".
		/// </summary>
		public string GetItemClass(Person person, ChartRole chartRole, Person partner = null)
			{
			ChartRole role;

			if ((chartRole == ChartRole.Spouse) && !UseSpouseStyle)
				{
				role = ChartRole.Child;
				}
			else
				{
				role = chartRole;
				}

			switch (role)
				{
				case ChartRole.Subject:
					return ("gs-c-subject");

				case ChartRole.Spouse:
					return ("gs-c-spouse");
				}

			if (person != null)
				{
				if (person.Gender == 'F')
					return ("gs-c-gf");
				else if (person.Gender == 'M')
					return ("gs-c-gm");
				else
					return ("gs-c-gu");
				}

			if (partner != null)
				{
				if (partner.Gender == 'F')
					return ("gs-c-gm");
				else if (partner.Gender == 'M')
					return ("gs-c-gf");
				else
					return ("gs-c-gu");
				}

			return ("gs-c-gu");
			}

		/// <summary>
		/// The sponsor's person serves as the partner, so an empty box beside a known sponsor is
		/// colored by the opposite of the sponsor's gender.
		/// </summary>
		public string GetItemClass(ChartPerson chartPerson)
			{
			if (chartPerson.Sponsor != null)
				{
				return (GetItemClass(chartPerson.Person, chartPerson.Role, chartPerson.Sponsor.Person));
				}

			return (GetItemClass(chartPerson.Person, chartPerson.Role));
			}

		/// <summary>
		/// Registers this chart, under its HtmlID and title, as a source of person references;
		/// AddPersonReference passes the result on each call.
		/// </summary>
		protected void InitializeReferenceSource()
			{
			referenceSource = _oc.PersonReferences.AddSource(HtmlID, GetTitle(), PersonReferenceSourceType.Chart);
			}

		/// <summary>
		/// Does nothing for a null person, when references are off, or for a spouse unless spouse
		/// references are on. The href ends with the same a{HtmlID}-{anchor} id that
		/// IndentedChart.PersonOpen gives the list item; for HtmlID 3 and anchor 7 it ends "#a3-7".
		/// Page must already have been set by InitializeChart.
		/// </summary>
		protected void AddPersonReference(Person person, int anchor, ChartRole role)
			{
			if (person == null)
				return;

			if (!addReferences)
				return;

			if (role == ChartRole.Spouse && !addSpouseReferences)
				return;

			string href = Path.Combine(GedSitePaths.UserPagesFolderHRef, Page.FileName);
			href = $"{href}#a{HtmlID}-{anchor}";

			_oc.PersonReferences.AddReference(person, href, referenceSource);
			}
		}
	}
