using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Xml;

namespace GedSite.Charts
{
	/// <summary>Container for relationship chart</summary>
	internal sealed class BoxRelationship : BoxChart
	{
		//
		// Class members
		//

		/// <summary>Diagnostics and trace.</summary>
		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

		// values for this instance
		private ChartPeople<BoxRelationshipPerson> chartPeople = null!;
		/// <summary>
		/// Running anchor; spouse and placeholder boxes also use numbers, so element ids stay
		/// unique.
		/// </summary>
		private int anchor = 0;
		private Person subject1 = null!;
		private Person subject2 = null!;

		private const int kPartnerBorder = 1;


		/// <summary>Constructor</summary>
		/// <param name="oc">the output context</param>
		/// <param name="pc">the properties context</param>
		/// <param name="element">item definition</param>
		/// <param name="id">caller supplied display identifier</param>
		/// <remarks>we typically instantiate charting objects to render a chart and throw away the instance.</remarks>
		public BoxRelationship(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
			: base(oc, pc, element, id)
		{ }

		/// <summary>
		/// Same two-stage output as the descent chart; pixel size must be known before the
		/// container opens.
		/// </summary>
		public override void EmitContent(Page page, HtmlBuilder html)
		{
			// Most of our code builds the chart structure, then we output the chart content.
			// We can't output the table with JS before we know the table dimensions, 
			// but we can't output rows (things with dimensions) without a container, and we really don't
			// want to output them if we output the container.
			// So we need to modify our output stream target (with a temporary instance) as we construct the chart but before we output the content.
			InitializeChart(page, html);
			InitializeRelationshipChart();
			InitializeReferenceSource();

			// Column and row counts come from AddPeople; coordinates and pixel size depend on
			// them, so the order matters.
			BoxChartSize size = AddPeople();
			AssignCoordinates(size);
			Size chartPixels = GetChartPixelSize(size);

			// Save the working stream
			HtmlBuilder homeHtml = Html;

			// Build the grid into our temporary stream
			HtmlBuilder tempHtml = new HtmlBuilder();
			try
			{
				Html = tempHtml;

				// Lets make nice row adjustments to allow room for lifespan.
				// For some reason FF doesn't support multiple flow roots, so we'll rely on line-height
				ChartOpen("gs-c-grid gs-c-grid-rel", chartPixels.Height, chartPixels.Width);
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
			for (int i = 0; i < chartPeople.Count; ++i)
			{
				BoxRelationshipPerson cp = chartPeople[i];
				if (cp.Sponsor != null)
				{
					BoxChartPerson sponsor = cp.BoxSponsor;
					int center = cp.Left + cp.Width / 2;
					int sponsorCenter = sponsor.Left + sponsor.Width / 2;
					int hh = cp.Top - (sponsor.Top + sponsor.Height);
					int hhm = hh / 2;

					// With spouses off, the bent line goes from the sponsor's center toward
					// whichever side the child is on.
					if (center == sponsorCenter)
					{
						AddConnectorLeft(sponsor.Top + sponsor.Height, center, hh);
					}
					else if (!includeSpouses)
					{
						// A left shifted connector is good enough because the line presentation is cleaner.
						if (center < sponsorCenter)
						{
							// A child to the left needs a drop, then a leftward run, because the
							// right-top connector only runs rightward.
							AddConnectorLeft(sponsor.Top + sponsor.Height, sponsorCenter, hhm);
							AddConnectorLeftTop(sponsor.Top + sponsor.Height + hhm, center, hh - hhm, sponsorCenter - center);
						}
						else
						{
							AddConnectorRightTop(sponsor.Top + sponsor.Height + hhm, center, hh - hhm, center - sponsorCenter);
						}
					}
					else
					{
						BoxRelationshipPerson spon = (BoxRelationshipPerson)cp.Sponsor;
						// A sponsor showing two different partners is widened across both columns
						// in AssignCoordinates, so a straight drop from the child's own center
						// still meets it.
						if (spon.Partner2 != null && spon.Partner1.Person != spon.Partner2.Person)
						{
							AddConnectorLeft(sponsor.Top + sponsor.Height, center, hh);
						}
						else
						{
							if (center < sponsorCenter)
							{
								AddConnectorLeft(sponsor.Top + sponsor.Height, sponsorCenter, hhm);
								AddConnectorLeftTop(sponsor.Top + sponsor.Height + hhm, center, hh - hhm, sponsorCenter - center);
							}
							else
							{
								AddConnectorRightTop(sponsor.Top + sponsor.Height + hhm, center, hh - hhm, center - sponsorCenter);
							}
						}
					}
				}
			}
		}

		/// <summary>Writes all of the chart people from the sequential list into the page stream.</summary>
		private void AddPeopleToChart()
		{
			foreach (BoxRelationshipPerson cp in chartPeople)
			{
				AddPersonToChart(cp);
			}
		}

		/// <summary>Creates a block chart div and writes it to the html stream.</summary>
		/// <param name="cp">the chart person</param>
		private void AddPersonToChart(BoxRelationshipPerson cp)
		{
			string lifespan = string.Empty;
			string life = string.Empty;
			string title = string.Empty;

			if (cp.Person != null)
			{
				if (_oc.PersonFilter.ShowPersonByArea(cp.Person, PersonFilterArea.OriginalName))
				{
					if (showLifespan)
					{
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
				Html.Append('?');
			}

			if (cp.Partner1 != null)
			{
				AddPartnerToChart(cp.Partner1, 0);
				// A second partner box is drawn only when it holds a different person from the
				// first; an identical second would show one person twice.
				if (cp.Partner2 != null && cp.Partner2.Person != cp.Partner1.Person)
					AddPartnerToChart(cp.Partner2, 1);
			}

			// Finish the chart div
			Html.TagClose();
		}
		private void AddPartnerToChart(BoxRelationshipPerson partner, int column)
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
		private string GetPersonBoxStyle(BoxRelationshipPerson chartPerson)
		{
			if (chartPerson.Width == BoxWidth && chartPerson.Height == BoxHeight)
			{
				return $"top:{chartPerson.Top}px;left:{chartPerson.Left}px";
			}
			else
			{
				return $"top:{chartPerson.Top}px;left:{chartPerson.Left}px;height:{chartPerson.Height}px;width:{chartPerson.Width}px";
			}
		}

		private BoxChartSize AddPeople()
		{
			RelationshipCalculator rc = new RelationshipCalculator(Database.People, subject1);
			// Only subject1's calculator is used to check kinship; unrelated subjects stop with a
			// localized error.
			if (rc.FindRelationship(subject2) != null)
				return AddLinesOfDescent(rc);

			throw new ArgumentException(string.Format(_pc.GetName("ui.error-not-related"), title, subject1.ID.ToString(), subject2.ID.ToString()));
		}

		private BoxChartSize AddLinesOfDescent(RelationshipCalculator rc)
		{
			int maxRow = 0;
			int maxCol = 0;
			int id1 = subject1.ID;
			int id2 = subject2.ID;
			int id0 = rc.CommonAncestor.ID;
			// Each subject that is not itself the common ancestor gets its own column. If one
			// subject is the ancestor, there is one column; if both are, there are none.
			log.Info("{0} is common ancestor of {1} and {2}", id0, id2, id1);

			if (id1 != id0)
			{
				maxRow = AddLineOfDescent(rc, id0, id1, maxCol);
				maxCol++;
			}
			if (id2 != id0)
			{
				RelationshipCalculator rc2 = new RelationshipCalculator(Database.People, subject2);
				maxRow = Math.Max(maxRow, AddLineOfDescent(rc2, id0, id2, maxCol));
				maxCol++;
			}

			// Passed as (rows, columns) here, the other way round from BoxRelations.GetChartSize.
			return new BoxChartSize(maxRow, maxCol);
		}

		/// <summary>Adds a descent line based in the relationship calculator.</summary>
		/// <param name="rc">the relationship calculator</param>
		/// <param name="ancestorId">the ancestor of the line of descent</param>
		/// <param name="descendantId">the descendant of the line of descent</param>
		/// <param name="column">the index of the line of descent being added</param>
		/// <returns>the number of rows in the line</returns>
		private int AddLineOfDescent(RelationshipCalculator rc, int ancestorId, int descendantId, int column)
		{
			List<int> list = rc.GetLineOfAscent(ancestorId, descendantId);
			int row = 0;
			BoxRelationshipPerson chartSponsor = null!;
			foreach (int id in list)
			{
				Person person = Database.People[id];
				ChartRole role = (id == subject1.ID || id == subject2.ID) ? ChartRole.Subject : ChartRole.Unknown;
				// The common ancestor is boxed only in column 0. The second column reuses
				// chartPeople[0], the first box added, as the sponsor of its first descendant.
				if (id != ancestorId || column == 0)
					chartSponsor = AddPersonToList(person, role, chartSponsor, row, column);
				else
					chartSponsor = chartPeople[0];
				row++;
			}

			return row;
		}

		/// <summary>Completely adjusts all of the chart values for a person.</summary>
		/// <param name="person">the person</param>
		/// <param name="chartRole">the original chart role</param>
		/// <param name="sponsor">the sponsor</param>
		private BoxRelationshipPerson AddPersonToList(Person person, ChartRole chartRole, BoxRelationshipPerson sponsor, int row, int col)
		{
			BoxRelationshipPerson chartSubject = new BoxRelationshipPerson(person, chartRole, sponsor, anchor++, row, col);
			if (includeSpouses && sponsor != null)
			{
				AddPartnerToParent(chartSubject, sponsor);
			}
			chartPeople.Add(this, chartSubject);
			AddPersonReference(person, chartSubject.Anchor, chartRole);
			return chartSubject;
		}

		/// <summary>Adds partner to the parent.</summary>
		/// <param name="chartPerson">the chart subject</param>
		/// <param name="sponsor">the chart parent and partner sponsor</param>
		private void AddPartnerToParent(BoxRelationshipPerson chartPerson, BoxRelationshipPerson sponsor)
		{
			Person subject = chartPerson.Person;
			// The partner is whichever parent is not the sponsor; it can be null when that parent
			// is unknown, which the next check handles.
			Person partner = subject.Father == sponsor.Person ? subject.Mother! : subject.Father!;
			BoxRelationshipPerson box = new BoxRelationshipPerson(partner, ChartRole.Spouse, sponsor, anchor++, 0, 0);
			if (partner != null && _oc.PersonFilter.ShowPersonByArea(partner, PersonFilterArea.PartnerName))
			{
				// A child in its sponsor's column sets Partner1; a child in another column sets
				// Partner2. The else path fills Partner1 with an empty placeholder, if it is still
				// unset, before setting Partner2.
				if (chartPerson.Column == sponsor.Column)
				{
					sponsor.Partner1 = box;
					AddPartner(sponsor, box);
				}
				else
				{
					if (sponsor.Partner1 == null)
					{
						sponsor.Partner1 = new BoxRelationshipPerson(null!, ChartRole.Spouse, sponsor, anchor++, 0, 0);
						AddPartner(sponsor, sponsor.Partner1);
					}
					sponsor.Partner2 = box;
					AddPartner(sponsor, box);
				}
			}
		}

		private void AddPartner(BoxRelationshipPerson sponsor, BoxRelationshipPerson cp)
		{
			// We don't want to count duplicates - they look like null people.
			if (cp != sponsor.Partner2 || sponsor.Partner1.Person != sponsor.Partner2.Person)
			{
				chartPeople.Counts.AdjustCounts(this, cp.Person, cp.Role, 1);
				AddPersonReference(cp.Person, cp.Anchor, ChartRole.Spouse);
			}
		}

		/// <summary>Calculates the pixel size of the chart.</summary>
		/// <param name="chartSize">the chart columns and rows</param>
		/// <returns>the size of the chart in pixels</returns>
		/// <remarks>the chart is positioned absolutely, so we can't use m_Padding as a container margin</remarks>
		private Size GetChartPixelSize(BoxChartSize chartSize)
		{
			int height = 0;
			foreach (BoxRelationshipPerson cp in chartPeople)
			{
				int bottom = cp.Top + cp.Height;
				height = Math.Max(height, bottom);
			}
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
			// With two columns the shared ancestor is centered over both. If it has two different
			// partners, it is stretched across both columns instead so each partner sits over its
			// own line.
			if (chartSize.Columns > 1)
			{
				BoxRelationshipPerson chartPerson = chartPeople[0];
				int width = ColumnWidth * chartSize.Columns - ConnectorWidth;
				if (chartPerson.Partner2 == null || chartPerson.Partner1.Person == chartPerson.Partner2.Person)
				{
					// Centers the box. With 2 columns of 140, connector 20 and box 120, the span
					// is 260, giving a shift of 130 - 60 = 70.
					chartPerson.Left += width / 2 - chartPerson.Width / 2;
				}
				else
				{
					chartPerson.Width = ColumnWidth * chartSize.Columns - ConnectorWidth;
				}
			}
		}

		/// <summary>Adjusts chart rows and columns into chart coordinates.</summary>
		/// <param name="boxChartSize">the chart size</param>
		private void ConvertCoordinates(BoxChartSize boxChartSize)
		{
			BoxChartPerson[,] array = new BoxChartPerson[boxChartSize.Rows, boxChartSize.Columns];

			int[] rowHeight = new int[boxChartSize.Rows];
			int spouseHeight = 2 * BoxHeight + 2 * ConnectorOffset;
			int spouseWidth = includeSpouses ? BoxWidth + 2 * ConnectorOffset + 2 : BoxWidth;
			foreach (BoxRelationshipPerson cp in chartPeople)
			{
				array[cp.Row, cp.Column] = cp;
				// Only rows whose box has a partner get the taller spouse height.
				int height = includeSpouses && cp.Partner1 != null ? spouseHeight : BoxHeight;
				rowHeight[cp.Row] = Math.Max(rowHeight[cp.Row], height);
			}

			int top = Padding;
			for (int i = 0; i < boxChartSize.Rows; ++i)
			{
				for (int j = 0; j < boxChartSize.Columns; ++j)
				{
					BoxChartPerson? cp = array[i, j];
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

			sb.Append($"#c{HtmlID} .gs-c-box{{");
			sb.Append($"height:{BoxHeight}px; width:{BoxWidth}px;");
			sb.Append('}');

			sb.Append($"#c{HtmlID} .gs-c-box .gs-c-box{{");
			sb.Append($"border-width:{kPartnerBorder}px;");
			// A box shadow represents a visually overlapping box and shows in partners
			sb.Append("box-shadow:none;");
			sb.Append('}');
			sb.Append("</style>");

			Page.ExtraHead += sb.ToString();
		}

		/// <summary>Initializes the subject instance variables.</summary>
		[MemberNotNull(nameof(chartPeople))]
		private void InitializeRelationshipChart()
		{
			chartPeople = new ChartPeople<BoxRelationshipPerson>();
			subject1 = GetPerson(_valueElement, "chart.subject1");
			subject2 = GetPerson(_valueElement, "chart.subject2");
			// Puts the two subjects into the title before it is used in error messages.
			title = TitlePersonSubstitution(title, subject1, subject2);
			InitializeLabels("subject", "female", "male", "spouse");
			// You can't configure the items.
			InitializeGeometry();
			AdjustPage();
		}
		/// <summary>Initializes the chart's size and geometry.</summary>
		private void InitializeGeometry()
		{
			LoadBoxChartValues("item-box-rel-geometry");
			Padding = 8;
			RowHeight = BoxHeight + RowLeading;
			ColumnWidth = BoxWidth + ConnectorWidth;
			if (includeSpouses)
			{
				RowHeight += BoxHeight + 2 * ConnectorOffset;
				ColumnWidth = BoxWidth + ConnectorWidth + 2 * ConnectorOffset + 2;
			}
		}
	}
}
