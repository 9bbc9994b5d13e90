using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using System.Collections.Generic;
using System.Xml;

namespace GedSite.Charts
	{
	/// <summary>
	/// This chart displays a hierarchical set of descendants.
	/// </summary>
	sealed class IndentedDescendant: IndentedChart
		{
		const string kTagCloseList= "</ul>";

		public IndentedDescendant(OutputContext oc, PropertiesContext pc, XmlElement element, int id): base(oc, pc, element, id)
			{
			}

		public override void EmitContent(Page page, HtmlBuilder html)
			{
			InitializeChart(page, html);
			InitializeDescendantChart();
			InitializeReferenceSource();

			// To create the chart we first write the body using a secondary HTML builder. We must wait
			// until after we traverse the tree to event write out the legend.
			HtmlBuilder parent=		Html;
			// The body goes into a separate builder because the legend is emitted above it but is
			// only known after the tree walk.
			HtmlBuilder inner=		new HtmlBuilder();
			try
				{
				Html= inner;

				ChartOpen("gs-c-list gs-c-list-desc");

				PersonOpen(subject!, null, ChartRole.Subject);

				AddDescendants(subject!, 0);

				PersonClose();
				ChartClose();

				// Restoring before the legend lets AddLegend and the body append write to the page
				// builder; the finally block restores it again if the walk throws.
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

		void InitializeDescendantChart()
			{
			subject= GetPerson(_valueElement, "chart.subject")!;

			title= UserItem.TitlePersonSubstitution(title, subject);
			
			// Anchor numbering restarts for each chart emitted.
			nextAnchor= 0;

			if(includeSpouses)
				{
				includeChildlessSpouses= _pc.File.GetValueBoolean(_valueElement, "chart.include-childless-spouses", false);
				// Childless spouses are read only when spouses are shown; otherwise the setting
				// keeps its prior value.
				familyParticipants.AllSpouses= includeChildlessSpouses;
				}

			InitializeLabels("subject", "daughter", "son", "spouse");
			
			AdjustPage();
			}

		void AddDescendants(Person person, int generation)
			{
			if(includeSpouses)
				{
				AddDescendantsWithSpouses(person, generation);	
				}
			else
				{
				AddDescendantsWithoutSpouses(person, generation);	
				}	
			}

		void AddDescendantsWithoutSpouses(Person person, int generation)
			{
			// Without spouses, generations counts person rows: a value of 1 shows only the
			// subject.
			if(generation+1 < generations)
				{
				// The subject is always expanded; further descendants only if IncludePerson
				// accepts them.
				if(generation == 0 || IncludePerson(person))
					{
					Participants children= GetChildren(person);

					if(children.Count > 0)
						{
						AppendSublist(generation);

						for(int childIx= 0; childIx < children.Count; childIx++)
							{
							PersonOpen(children[childIx].Person, null, ChartRole.Child);
							AddDescendantsWithoutSpouses(children[childIx].Person, generation+1);
							PersonClose();
							}
						// The sublist is closed only when one was opened, keeping ul tags
						// balanced.
						Html.Append(kTagCloseList);
						}
					}
				}
			}

		void AddDescendantsWithSpouses(Person person, int generation)
			{
			// With spouses the test is "<=", one generation more, because the last row shows
			// spouses without their children.
			if(generation+1 <= generations)
				{
				// If we don't have a generation limit, we append one generation of spouses for each.
				// We need an additional because the subject is displayed in the first generation in
				// this case.
				int familyCount= 0;
				var families= familyParticipants.GetFilteredFamiliesOfParent(person);
				for(int familyIx= 0; familyIx < families.Count; familyIx++)
					{
					if(generation+1 < generations)
						{
						familyCount= AddFamilyWithSpouse(person, families[familyIx], generation,  familyCount);
						}
					else
						{
						// this is the last generation row. Just add the spouses
						familyCount= AddLastGenerationSpouse(person, families[familyIx], generation, familyCount);
						}
					}
				// familyCount is nonzero only after AppendSublist ran, so this close matches
				// exactly one opened list.
				if(familyCount > 0)
					{
					Html.Append(kTagCloseList);
					}
				}
			}

		int AddFamilyWithSpouse(Person person, Family family, int generation, int familyCount)
			{
			List<Participant> children= GetSelectedChildren(family.Participants);
			if(children.Count > 0 || includeChildlessSpouses)
				{
				Participant? spouse= family.Participants.GetSpouseOf(person);

				// The sublist opens lazily on the first family that is shown, so a person with no
				// shown families gets no empty list.
				if(familyCount == 0)
					{
					AppendSublist(generation);
					}

				// add the spouse
				// Note that we don't tag the family or the spouse here (we never do).
				PersonOpen(spouse?.Person, family, ChartRole.Spouse);

				// add their children to the next generation
				if(children.Count > 0)
					{
					AppendSublist(generation+1);

					for(int childIx= 0; childIx < children.Count; childIx++)
						{
						var child= children[childIx];
						PersonOpen(child.Person, null, ChartRole.Child);
						AddDescendantsWithSpouses(child.Person, generation+1);
						PersonClose();
						}
					Html.Append(kTagCloseList);
					}
				
				PersonClose();
				// The returned count counts only families shown, which drives whether the sublist
				// is closed.
				return familyCount+1;
				}
			return familyCount;
			}

		int AddLastGenerationSpouse(Person person, Family family, int generation, int familyCount)
			{
			var children= GetSelectedChildren(family.Participants);
			if(children.Count > 0 || includeChildlessSpouses)
				{
				Participant? spouse= family.Participants.GetSpouseOf(person);
				// In the last row a family without a spouse has nothing to show, so it is skipped,
				// unlike AddFamilyWithSpouse.
				if(spouse == null)
					{
					return familyCount;
					}

				if(familyCount == 0)
					{
					AppendSublist(generation);
					}

				// add the spouse but don't render a generation of their children.
				// Note that we don't tag the family or the spouse here (we never do).
				PersonOpen(spouse?.Person, family, ChartRole.Spouse);
				PersonClose();

				return familyCount+1;
				}
			return familyCount;
			}

		List<Participant> GetSelectedChildren(Participants participants)
			{
			List<Participant> children= new List<Participant>();

			// Every participant of the family is offered to ChildrenFilter, which decides who
			// counts as a child.
			for(int childIx= 0; childIx < participants.Count; childIx++)
				{
				Participant participant= participants[childIx];
				if(ChildrenFilter(participant))
					{
					children.Add(participant);
					}
				}
			return children;
			}
		}
	}
