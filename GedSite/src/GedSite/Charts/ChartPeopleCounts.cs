/*
 * Keeps per-chart tallies of people by gender, role and duplicate status for the legend boxes.
 * AdjustCounts takes a signed delta, so a caller can add an entry and later take it back.
 */
using CalnoVia.Genealogy;

namespace GedSite.Charts
	{
	class ChartPeopleCounts
		{
		/// <summary>
		/// Father counts as male and Mother as female whatever gender the person has on record.
		/// Parent and Child go by gender. A spouse counts as a spouse only when the chart uses
		/// spouse style, matching the class GetItemClass gives it. Roles not listed change nothing.
		/// </summary>
		public void AdjustCounts(Chart chart, Person person, ChartRole role, int delta)
			{
			switch (role)
				{
				case ChartRole.Parent:
					CountByGender(person, delta);
					break;

				case ChartRole.Father:
					CountOfMales += delta;
					break;

				case ChartRole.Mother:
					CountOfFemales += delta;
					break;

				case ChartRole.Subject:
					CountOfSubjects += delta;
					break;

				case ChartRole.Spouse:
					if (chart.UseSpouseStyle)
						{
						CountOfSpouses += delta;
						}
					else
						{
						CountByGender(person, delta);
						}
					break;

				case ChartRole.Child:
					CountByGender(person, delta);
					break;
				}
			}

		/// <summary>
		/// A null person, or any gender other than 'F' or 'M', goes to the unknown count.
		/// </summary>
		private void CountByGender(Person person, int delta)
			{
			if (person != null)
				{
				switch (person.Gender)
					{
					case 'F':
						CountOfFemales += delta;
						break;

					case 'M':
						CountOfMales += delta;
						break;

					default:
						CountOfUnknownGender += delta;
						break;
					}

				return;
				}

			CountOfUnknownGender += delta;
			}

		public void IncrementDuplicates()
			{
			CountOfDuplicates++;
			}

		public int CountOfDuplicates { get; private set; }

		public int CountOfFemales { get; private set; }

		public int CountOfMales { get; private set; }

		public int CountOfSpouses { get; private set; }

		public int CountOfSubjects { get; private set; }

		public int CountOfUnknownGender { get; private set; }
		}
	}
