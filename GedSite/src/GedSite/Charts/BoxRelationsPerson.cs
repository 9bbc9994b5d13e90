/*
 * A box chart entry that adds an anchor number and a link to one partner entry; the row value goes
 * to the base constructor twice.
 */
using CalnoVia.Genealogy;

namespace GedSite.Charts
	{
	class BoxRelationsPerson : BoxChartPerson
		{
		private BoxRelationsPerson _partner;

		public BoxRelationsPerson(Person person, ChartRole role, BoxChartPerson sponsor, int anchor,
			int row, int column) : base(person, role, sponsor, row, row, column)
			{
			Anchor = anchor;
			}

		public BoxRelationsPerson Partner
			{
			get
				{
				return _partner;
				}
			set
				{
				_partner = value;
				}
			}
		}
	}
