using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Xml;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Xml;

namespace GedSite.Charts
{
	/// <summary>Container for (most common) descent lines chart.</summary>
	internal sealed class BoxRelations : BoxChart
	{
		//
		// Class members
		//

		/// <summary>Diagnostics and trace.</summary>
		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

		// values for this instance
		private ChartPeople<BoxRelationsPerson> chartPeople = null!;
		/// <summary>
		/// Running anchor number; each chart box, partners included, takes the next value so the
		/// element ids "a{HtmlID}-{anchor}" stay unique within the chart.
		/// </summary>
		private int anchor;
		private Person commonAncestor = null!;
		/// <summary>
		/// Ids of the chosen people; GetRole marks these as Subject and every other box on a line
		/// as Child.
		/// </summary>
		private List<int> people = null!;

		private const int kPartnerBorder = 1;


		/// <summary>Constructor</summary>
		/// <param name="oc">the output context</param>
		/// <param name="pc">the properties context</param>
		/// <param name="element">item definition</param>
		/// <param name="id">caller supplied display identifier</param>
		/// <remarks>we typically instantiate charting objects to render a chart and throw away the instance.</remarks>
		public BoxRelations(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
			: base(oc, pc, element, id)
		{ }

		/// <summary>
		/// Layout must finish first because the chart container is opened with its pixel height and
		/// width. The grid goes into a temporary builder so the top legend can be written ahead of
		/// it.
		/// </summary>
		public override void EmitContent(Page page, HtmlBuilder html)
		{
			// Most of our code builds the chart structure, then we output the chart content.
			// We can't output the table with JS before we know the table dimensions, 
			// but we can't output rows (things with dimensions) without a container, and we really don't
			// want to output them if we output the container.
			// So we need to modify our output stream target (with a temporary instance) as we construct the chart but before we output the content.
			InitializeChart(page, html);
			// Loads the common ancestor, the people and the geometry that AddPeople and the
			// coordinate steps depend on.
			InitializeRelationsChart();
			InitializeReferenceSource();

			// AddPeople yields rows and columns only; AssignCoordinates then sets pixel Top and
			// Left, which GetChartPixelSize reads, so these three calls must stay in this order.
			BoxChartSize chartSize = AddPeople();
			AssignCoordinates(chartSize);
			Size chartPixels = GetChartPixelSize(chartSize);

			// Save the working stream
			HtmlBuilder homeHtml = Html;

			// Build the grid into our temporary stream
			HtmlBuilder tempHtml = new HtmlBuilder();
			try
			{
				// The finally block puts Html back even if building the grid throws, so the
				// legends and later output go to the page stream.
				Html = tempHtml;

				// Lets make nice row adjustments to allow room for lifespan.
				// For some reason FF doesn't support multiple flow roots, so we'll rely on line-height
				ChartOpen("gs-c-grid gs-c-grid-rel", chartPixels.Height, chartPixels.Width);
				// Connectors are written before the boxes so that the boxes come later in the
				// markup.
				AddConnectorsToChart();
				AddPeopleToChart();
				ChartClose();
			}
			finally
			{
				// Restore the working stream
				Html = homeHtml;
			}

			// Build the legend
			AddLegend(LegendPosition.Top, chartPeople.Counts);

			// Add the temporary chart content
			Html.Append(tempHtml.ToString());

			// Build the legend
			AddLegend(LegendPosition.Bottom, chartPeople.Counts);
		}

		/// <summary>Adds chart elements that connect the boxes.</summary>
		/// <remarks>Relies on the post ToCoordinates that all sponsors are already in the chart.</remarks>
		private void AddConnectorsToChart()
		{
			// Connectors need the sponsor's final coordinates, so this runs only after
			// AssignCoordinates.
			for (int i = 0; i < chartPeople.Count; ++i)
			{
				BoxRelationsPerson cp = chartPeople[i];
				if (cp.Sponsor != null)
				{
					BoxChartPerson sponsor = cp.BoxSponsor;
					int center = cp.Left + cp.Width / 2;
					int sponsorCenter = sponsor.Left + sponsor.Width / 2;
					// Vertical gap between the bottom of the sponsor box and the top of this box;
					// the bent connector uses half of it above the bend and the rest below.
					int hh = cp.Top - (sponsor.Top + sponsor.Height);
					int hhm = hh / 2;

					// Same center means the child sits right below its sponsor, so a straight
					// vertical line is enough.
					if (center == sponsorCenter)
					{
						AddConnectorLeft(sponsor.Top + sponsor.Height, center, hh);
					}
					else
					{
						// Otherwise the line drops half the gap, then runs right by the center
						// difference. Lines sort so later columns sit to the right; for example
						// centers 250 and 50 give a 200 pixel run.
						AddConnectorRightTop(sponsor.Top + sponsor.Height + hhm, center, hh - hhm, center - sponsorCenter);
					}
				}
			}
		}

		/// <summary>Writes all of the chart people from the sequential list into the page stream.</summary>
		private void AddPeopleToChart()
		{
			foreach (BoxRelationsPerson cp in chartPeople)
			{
				AddPersonToChart(cp);
			}
		}

		/// <summary>Creates a block chart div and writes it to the html stream.</summary>
		/// <param name="cp">the chart person</param>
		private void AddPersonToChart(BoxRelationsPerson cp)
		{
			// Empty lifespan suppresses the "cdt" block, and an empty title gives a box with no
			// tooltip.
			string lifespan = string.Empty;
			string life = string.Empty;
			string title = string.Empty;

			if (cp.Person != null)
			{
				// A person the filter hides for OriginalName keeps the name link and tooltip but
				// loses the dates in both the box and the tip.
				if (_oc.PersonFilter.ShowPersonByArea(cp.Person, PersonFilterArea.OriginalName))
				{
					if (showLifespan)
					{
						// Only spouse boxes may show the marriage date, and only when
						// includeMarriageDate is set.
						if (cp.Role != ChartRole.Spouse || !includeMarriageDate)
							lifespan = lifespanFormat.Format(cp.Person.Birth, cp.Person.Death);
						else
							lifespan = lifespanFormat.Format(cp.Person.Birth, cp.Marriage, cp.Person.Death);
					}
					life = tipLifespanFormat.Format(cp.Person.Birth, cp.Marriage, cp.Person.Death);
				}
				title = FormatNameForTip(cp.Person.Name, life);
			}
			string accent = _accentItems.GetAccentClass(cp.Person);
			// An accented box is taken out of the legend counts, so it is not counted under its
			// plain role.
			if (accent.Length > 0)
			{
				chartPeople.Counts.AdjustCounts(this, cp.Person, cp.Role, -1);
			}
			Html.TagOpen(
			"div",
			HtmlUtility.GetIdAttribute($"a{HtmlID}-{cp.Anchor}"),
			HtmlUtility.GetClassAttribute("gs-c-box", GetItemClass(cp), accent),
			HtmlUtility.GetStyleAttribute(GetPersonBoxStyle(cp)),
			HtmlUtility.GetTitleAttribute(title)
			);

			// Centering named items is nice, but we don't have room for it.
			if (cp.Person != null)
			{
				Html.Append(GetLinkedName(cp.Person, nameFormatter));
				if (!string.IsNullOrEmpty(lifespan))
				{
					Html.TagOpenStart("div").AttributeClass("cdt").TagOpenEnd();
					Html.Append(lifespan);
					Html.TagClose();
				}
			}
			else
			{
				// A box with no person shows a question mark placeholder.
				Html.Append('?');
			}

			if (cp.Partner != null)
			{
				// The partner box is written inside the subject's div, so its position is relative
				// to the subject box. The partner div is what the nested ".gs-c-box .gs-c-box"
				// style targets.
				AddPartnerToChart(cp.Partner, 0);
			}
			if (cp.IsOriginal)
			{
				AddOriginalMarker(cp);
			}
			// Finish the chart div
			Html.TagClose();

			// Duplicate navigation is written after the box div closes, so it sits outside the
			// box.
			if (cp.IsDuplicate)
			{
				AddDuplicateNavigation(cp);
			}
		}
		/// <summary>
		/// Puts a partner box one box height plus ConnectorOffset below the top of its host box,
		/// offset by column. It always uses column 0 in this chart.
		/// </summary>
		private void AddPartnerToChart(BoxRelationsPerson partner, int column)
		{
			partner.Top = ConnectorOffset + BoxHeight;
			partner.Left = column * ColumnWidth + ConnectorOffset;
			partner.Height = BoxHeight;
			partner.Width = BoxWidth;
			AddPersonToChart(partner);
		}

		/// <summary>Calculates the style of a chart block.</summary>
		/// <param name="chartPerson">the chart person</param>
		/// <returns>document style for a chart block</returns>
		private string GetPersonBoxStyle(BoxRelationsPerson chartPerson)
		{
			// Standard-size boxes leave height and width to the page style from AdjustPage; only
			// resized boxes write them inline.
			if (chartPerson.Width == BoxWidth && chartPerson.Height == BoxHeight)
			{
				return $"top:{chartPerson.Top}px;left:{chartPerson.Left}px";
			}
			else
			{
				return $"top:{chartPerson.Top}px;left:{chartPerson.Left}px;height:{chartPerson.Height}px;width:{chartPerson.Width}px";
			}
		}

		/// <summary>Determines the place and relationship of each individual.</summary>
		/// <returns>the size of a the chart</returns>
		private BoxChartSize AddPeople()
		{
			// Order matters here. Partners are filled in before sorting, and sorting comes before
			// GetMatches in AddLines. GetMatches compares each line with the line before it.
			List<List<ChartCouple>> lines = GetLines();
			AddSubjectPartners(lines);
			ListsSort<ChartCouple>.Sort(lines);
			BoxChartSize size = GetChartSize(lines);
			AddLines(lines);
			return size;
		}

		/// <summary>
		/// Every line is used as a source; AddSubjectPartner searches every other line.
		/// </summary>
		private static void AddSubjectPartners(List<List<ChartCouple>> lines)
		{
			for (int i = 0; i < lines.Count; ++i)
				AddSubjectPartner(lines, i);
		}

		/// <summary>
		/// The last couple of a line is its chosen person, built with partner 0. If that person
		/// shows up as a parent with a partner in another line, that partner is copied so both
		/// couples match when compared.
		/// </summary>
		private static void AddSubjectPartner(List<List<ChartCouple>> lines, int line)
		{
			List<ChartCouple> couples = lines[line];
			ChartCouple cple = couples[couples.Count - 1];
			int subject = cple.SubjectID;
			for (int i = 0; i < lines.Count; ++i)
			{
				if (i != line)
				{
					couples = lines[i];
					// The last couple of each other line is skipped; only ancestor couples can
					// supply a partner.
					for (int j = 0; j < couples.Count - 1; j++)
					{
						ChartCouple parents = couples[j];
						if (parents.SubjectID == subject && parents.PartnerID != 0)
						{
							cple.PartnerID = parents.PartnerID;
							return;
						}
					}
				}
			}
		}

		/// <summary>Adds the lines of descent to the chart.</summary>
		/// <param name="lines">the lines of descent as couples</param>
		private void AddLines(List<List<ChartCouple>> lines)
		{
			// The first line is drawn in full. Each later line starts after the leading couples it
			// shares with the line before, so shared ancestors are drawn once. If the first three
			// couples match, drawing starts at row 3.
			AddLine(lines[0], 0, 0);
			for (int i = 1; i < lines.Count; ++i)
			{
				int start = ListsSort<ChartCouple>.GetMatches(lines[i - 1], lines[i]);
				AddLine(lines[i], i, start);
			}
		}

		private void AddLine(List<ChartCouple> list, int column, int start)
		{
			for (int row = start; row < list.Count; ++row)
			{
				AddCoupleToList(list, row, column);
			}
		}
		/// <summary>Completely adjusts all of the chart values for a couple.</summary>
		/// <param name="list">the couple list</param>
		/// <param name="row">the couple index</param>
		/// <param name="column">the chart column of the subject</param>
		private BoxRelationsPerson AddCoupleToList(List<ChartCouple> list, int row, int column)
		{
			Person subject = Database.People[list[row].SubjectID];
			// Row 0 is the common ancestor and has no sponsor. Otherwise the sponsor is the box
			// already made for the previous couple, found by matching subject and partner ids.
			BoxRelationsPerson parent = row == 0 ? null! : GetChartPerson(list[row - 1]);
			ChartRole role = GetRole(subject.ID);
			BoxRelationsPerson chartSubject = new BoxRelationsPerson(subject, role, parent, anchor++, row, column);

			BoxRelationsPerson? chartPartner = null;
			if (includeSpouses && list[row].PartnerID != 0)
			{
				Person partner = Database.People[list[row].PartnerID];
				chartPartner = AddPartner(chartSubject, partner, parent);
			}
			// Duplicates are checked before the subject is added, or the subject would match
			// itself.
			DuplicateCheck(chartSubject);
			if (chartPartner != null)
				DuplicateCheck(chartPartner);

			// Add subjectXP to the chart AFTER checking for its duplicate.
			chartPeople.Add(this, chartSubject);
			// The reference records the subject only; AddPartner records a shown partner itself.
			AddPersonReference(subject, chartSubject.Anchor, role);
			return chartSubject;
		}

		/// <summary>Adds the partner to the chart.</summary>
		/// <param name="chartSubject">the chart subject</param>
		/// <param name="partner">the subject's partner</param>
		/// <param name="sponsor">the partner's sponsor</param>
		private BoxRelationsPerson AddPartner(BoxRelationsPerson chartSubject, Person partner, BoxRelationsPerson sponsor)
		{
			// The partner box is always created, but it is attached, counted and referenced only
			// when the filter shows the partner's name.
			BoxRelationsPerson chartPartner = new BoxRelationsPerson(partner, ChartRole.Spouse, sponsor, anchor++, 0, 0);
			if (_oc.PersonFilter.ShowPersonByArea(partner, PersonFilterArea.PartnerName))
			{
				chartSubject.Partner = chartPartner;
				chartPeople.Counts.AdjustCounts(this, chartPartner.Person, chartPartner.Role, 1);
				AddPersonReference(chartPartner.Person, chartPartner.Anchor, ChartRole.Spouse);
			}
			return chartPartner;
		}

		/// <summary>Checks to see if a person has already been added to the chart.</summary>
		/// <param name="person">the subject or the subject's partner</param>
		/// <returns>true if the person is present</returns>
		/// <remarks>Adds a duplicate reference to the original if it is found. Adds an original reference to its generated reference if it is found.</remarks>
		private bool DuplicateCheck(BoxRelationsPerson person)
		{
			// if the partner id is found in the list, the partner is a duplicate child so claim the grey
			for (int i = 0; i < chartPeople.Count; ++i)
			{
				BoxRelationsPerson cp = chartPeople[i];
				// The first box with the same person wins. Both boxes are flagged: the new one is
				// linked to the first, and the first is marked as original.
				if (cp.Person.ID == person.Person.ID)
				{
					person.Duplicate = cp;
					cp.IsOriginal = true;
					return true;
				}
				else if (cp.Partner != null && cp.Partner.Person.ID == person.Person.ID)
				{
					person.Duplicate = cp.Partner;
					cp.Partner.IsOriginal = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>Finds the chart subject for a chart couple.</summary>
		/// <param name="couple">a chart couple</param>
		/// <returns>a chart subject or null</returns>
		private BoxRelationsPerson GetChartPerson(ChartCouple couple)
		{
			for (int i = 0; i < chartPeople.Count; ++i)
			{
				// A box with no partner compares as partner id 0, the same value a couple with no
				// partner holds.
				int partnerId = chartPeople[i].Partner == null ? 0 : chartPeople[i].Partner!.Person.ID;
				if (chartPeople[i].Person.ID == couple.SubjectID && partnerId == couple.PartnerID)
					return chartPeople[i];
			}
			return null!;
		}

		/// <summary>Gets the role of the individual in the list of subject.</summary>
		/// <param name="id">the person id</param>
		private ChartRole GetRole(int id)
		{
			if (people.Contains(id))
				return ChartRole.Subject;
			else
				return ChartRole.Child;
		}

		/// <summary>Gets the two dimensional chart size.</summary>
		/// <param name="lines">the lines of descent as couples</param>
		/// <returns>the size of the chart</returns>
		private static BoxChartSize GetChartSize(List<List<ChartCouple>> lines)
		{
			// Each line of descent takes one column, and its rows are generations. So the line
			// count is used as the first BoxChartSize argument and the longest line as the second.
			int rowCount = lines.Count;
			int columnCount = 0;
			for (int i = 0; i < lines.Count; ++i)
			{
				columnCount = Math.Max(columnCount, lines[i].Count);
			}
			return new BoxChartSize(columnCount, rowCount);
		}

		/// <summary>Gets the chart's lines of descent.</summary>
		/// <returns>the lines. A list of person couples per line.</returns>
		/// <exception cref="ArgumentException">If the subjects are not in a descendant relationship to the common ancestor.</exception>
		private List<List<ChartCouple>> GetLines()
		{
			List<List<ChartCouple>> lines = new List<List<ChartCouple>>();
			RelationshipCalculator r0 = new RelationshipCalculator(Database.People, commonAncestor);
			foreach (int id in people)
			{
				Relationship? r = r0.FindRelationship(Database.People[id]);
				// Any chosen person not related to the ancestor, or related but not a descendant,
				// stops the whole chart with a localized error.
				if (r == null)
					throw new ArgumentException(string.Format(_pc.GetName("ui.error-not-related"), title, id.ToString(), commonAncestor.ID.ToString()));
				if (r.GenerationsToTarget != 0)
					throw new ArgumentException(string.Format(_pc.GetName("ui.error-not-direct-descendant"), title, id.ToString(), commonAncestor.ID.ToString()));

				RelationshipCalculator r1 = new RelationshipCalculator(Database.People, Database.People[id]);
				// The ascent list runs from the common ancestor down to the chosen person. This
				// shows in GetChartCoupleList, which reads the next entry as the parent's child.
				lines.Add(GetChartCoupleList(r1.GetLineOfAscent(commonAncestor.ID, id)));
			}

			return lines;
		}

		/// <summary>Creates a list of couples from a list of people.</summary>
		/// <param name="list">the lod ids</param>
		/// <returns>the couple list</returns>
		private List<ChartCouple> GetChartCoupleList(List<int> list)
		{
			List<ChartCouple> value = new List<ChartCouple>();
			for (int i = 0; i < list.Count - 1; ++i)
			{
				// list[i + 1] is a child of list[i]. Its other parent becomes the partner of
				// list[i], and only when both parents are known and spouses are included.
				Person parent = Database.People[list[i + 1]];
				if (includeSpouses && parent.Father != null && parent.Mother != null)
				{
					if (parent.Father!.ID != list[i])
						value.Add(new ChartCouple(list[i], parent.Father!.ID));
					else
						value.Add(new ChartCouple(list[i], parent.Mother!.ID));
				}
				else
				{
					value.Add(new ChartCouple(list[i], 0));
				}
			}
			// The chosen person ends the line and is always built with no partner;
			// AddSubjectPartner may add one later.
			value.Add(new ChartCouple(list[list.Count - 1], 0));
			return value;
		}

		/// <summary>Calculates the pixel size of the chart.</summary>
		/// <param name="chartSize">the chart columns and rows</param>
		/// <returns>the size of the chart in pixels</returns>
		/// <remarks>the chart is positioned absolutely, so we can't use m_Padding as a container margin</remarks>
		private Size GetChartPixelSize(BoxChartSize chartSize)
		{
			int height = 0;
			foreach (BoxRelationsPerson cp in chartPeople)
			{
				int bottom = cp.Top + cp.Height;
				height = Math.Max(height, bottom);
			}
			// Padding is added only at the bottom, because the first row already begins at
			// Padding.
			height += Padding;

			int width = chartSize.Columns * ColumnWidth + Padding * 2;
			// The last column is allowed to shrink down to a single box width instead of column width.
			// So we can reduce width by the amount of padding around boxes.
			width -= ConnectorWidth;

			Html.Comment("rows={0}, cols={1}, height={2}, width={3}", chartSize.Rows, chartSize.Columns, height, width);
			return new Size(width, height);
		}

		/// <summary>Assigns more detailed coordinates to individuals in the chart.</summary>
		/// <param name="chartSize">the chart columns and rows</param>
		private void AssignCoordinates(BoxChartSize chartSize)
		{
			ConvertCoordinates(chartSize);
		}

		/// <summary>Adjusts chart rows and columns into chart coordinates.</summary>
		/// <param name="boxChartSize">the chart size</param>
		private void ConvertCoordinates(BoxChartSize boxChartSize)
		{
			BoxRelationsPerson?[,] array = new BoxRelationsPerson?[boxChartSize.Rows, boxChartSize.Columns];

			int[] rowHeight = new int[boxChartSize.Rows];
			// A row that holds a partner fits two boxes stacked with ConnectorOffset around the
			// inner one; the tallest box sets the height of the whole row.
			int spouseHeight = 2 * BoxHeight + 2 * ConnectorOffset;
			// The 2 extra pixels match the ColumnWidth set in InitializeGeometry.
			int spouseWidth = includeSpouses ? BoxWidth + 2 * ConnectorOffset + 2 : BoxWidth;
			foreach (BoxRelationsPerson cp in chartPeople)
			{
				array[cp.Row, cp.Column] = cp;
				int height = includeSpouses && cp.Partner != null ? spouseHeight : BoxHeight;
				rowHeight[cp.Row] = Math.Max(rowHeight[cp.Row], height);
			}

			int top = Padding;
			for (int i = 0; i < boxChartSize.Rows; ++i)
			{
				for (int j = 0; j < boxChartSize.Columns; ++j)
				{
					BoxRelationsPerson? cp = array[i, j];
					if (cp != null)
					{
						cp.Top = top;
						cp.Left = j * ColumnWidth;
						cp.Left += Padding;
						cp.Width = spouseWidth;
						cp.Height = rowHeight[i];
					}
				}
				top += rowHeight[i] + RowLeading;
			}
		}
		/// <summary>Adjusts the page positioning to support relationship specific features.</summary>
		private void AdjustPage()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<style>");

			// Every box in this chart, #c{HtmlID}, defaults to the configured box size, so
			// GetPersonBoxStyle can leave size out for standard boxes.
			sb.Append($"#c{HtmlID} .gs-c-box{{");
			sb.Append($"height:{BoxHeight}px; width:{BoxWidth}px;");
			sb.Append('}');

			// Partner boxes nested in a box get a thin border and no shadow.
			sb.Append($"#c{HtmlID} .gs-c-box .gs-c-box{{");
			sb.Append($"border-width:{kPartnerBorder}px;");
			// A box shadow represents a visually overlapping box and shows in partners
			sb.Append("box-shadow:none;");
			sb.Append('}');
			sb.Append("</style>");

			Page.ExtraHead += sb.ToString();
		}

		/// <summary>Initializes the subject instance variables.</summary>
		private void InitializeRelationsChart()
		{
			chartPeople = new ChartPeople<BoxRelationsPerson>();
			// Both the ancestor and the people must be loaded before AddPeople; GetLines uses
			// both.
			commonAncestor = GetPerson(_valueElement, "chart.common-ancestor");
			InitializePeople();
			InitializeLabels("subject", "female", "male", "spouse");
			// You can't configure the items.
			InitializeGeometry();
			AdjustPage();
		}

		/// <summary>Initializes the people ids of interest.</summary>
		private void InitializePeople()
		{
			XmlNodeList nodes = _valueElement.GetNodeList("p[@k='item-people']/p[@k='item-person']");
			people = new List<int>();
			foreach (XmlElement e in nodes)
			{
				// Only entries flagged as enabled count; unresolved ids are skipped silently.
				if (_pc.File.GetValueBoolean(e, "item.enabled", false))
				{
					Person? p = GetPerson(e, "item.id");
					if (p != null)
					{
						log.Info("Target = {0} {1}", p.ID, p.Name.Format(null, PartsFormatType.None));
						people.Add(p.ID);
					}
				}
			}
		}
		/// <summary>Initializes the chart's size and geometry.</summary>
		private void InitializeGeometry()
		{
			LoadBoxChartValues("item-box-rel-geometry");
			// Padding is fixed here and overrides any loaded value.
			Padding = 8;
			RowHeight = BoxHeight + RowLeading;
			ColumnWidth = BoxWidth + ConnectorWidth;
			if (includeSpouses)
			{
				// With spouses each row and column grows to hold a nested partner box; these sizes
				// match ConvertCoordinates.
				RowHeight += BoxHeight + 2 * ConnectorOffset;
				ColumnWidth = BoxWidth + ConnectorWidth + 2 * ConnectorOffset + 2;
			}
		}
	}
}
