/*
 * Renders an ancestor chart as nested lists, starting from the subject and recursing through the
 * father and then the mother. EmitContent initializes the chart, sets the subject and title, and
 * writes the tree into a separate builder. It then restores the page builder and writes the top
 * legend, the tree and the bottom legend. The finally block puts the original builder back even
 * when rendering throws.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using System.Xml;

namespace GedSite.Charts
	{
	/// <summary>
	/// This chart displays a hierarchical set of parents.
	/// </summary>
	sealed class IndentedPedigree: IndentedChart
		{
		const string kTagCloseList= "</ul>";

		public IndentedPedigree(OutputContext oc, PropertiesContext pc, XmlElement element, int id): base(oc, pc, element, id)
			{
			}

		public override void EmitContent(Page page, HtmlBuilder html)
			{
			InitializeChart(page, html);
			InitializePedigreeChart();
			InitializeReferenceSource();

			// To create the chart we first write the body using a secondary HTML builder. We must wait
			// until after we traverse the tree to event write out the legend.
			HtmlBuilder parent=		Html;
			HtmlBuilder inner=		new HtmlBuilder();
			try
				{
				Html= inner;

				ChartOpen("gs-c-list gs-c-list-ped");

				PersonOpen(subject!, null, ChartRole.Subject);
				AddParents(subject!, 0);
				PersonClose();

				ChartClose();

				Html= parent;
				AddLegend(LegendPosition.Top);
				Html.Append(inner);
				AddLegend(LegendPosition.Bottom);
				}
			finally
				{
				Html= parent;
				}
			}
		
		void InitializePedigreeChart()
			{
			subject= GetPerson(_valueElement, "chart.subject")!;

			title= UserItem.TitlePersonSubstitution(title, subject);

			nextAnchor= 0;

			AdjustPage();
			}

		void AddParents(Person person, int generation)
			{
			// generations counts the subject's row. With generations 3, calls at levels 0 and 1
			// add parents and the call at level 2 stops, giving rows for the subject, parents and
			// grandparents.
			if(generation+1 < generations)
				{
				Person? father= IncludeParent(familyParticipants.GetParent(person.Father));
				Person? mother= IncludeParent(familyParticipants.GetParent(person.Mother));
				// A sublist opens only when at least one parent passes IncludePerson, so a person
				// with no included parents adds no empty list.
				if (father != null || mother != null)
					{
					AppendSublist(generation);

					if(father != null)
						{
						PersonOpen(father!, null, ChartRole.Father);
						AddParents(father!, generation+1);
						PersonClose();
						}
					if(mother != null)
						{
						PersonOpen(mother!, null, ChartRole.Mother);
						AddParents(mother!, generation+1);
						PersonClose();
						}
					Html.Append(kTagCloseList);
					}
				}
			}

		Person? IncludeParent(Person? person)
			{
			if (IncludePerson(person))
				{
				return person;
				}
			return null;
			}
		}
	}
