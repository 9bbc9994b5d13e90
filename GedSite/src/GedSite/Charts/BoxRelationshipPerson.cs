/*
 * A box chart entry with an anchor number and links to up to two partner entries, Partner1 and
 * Partner2, which callers set after construction; the debugger display shows DebuggerValue.
 */
using System.Diagnostics;
using CalnoVia.Genealogy;

namespace GedSite.Charts
	{
	[DebuggerDisplay("{DebuggerValue,nq}")]
	class BoxRelationshipPerson : BoxChartPerson
		{
		private BoxRelationshipPerson _partner1;
		private BoxRelationshipPerson _partner2;

		public BoxRelationshipPerson(Person person, ChartRole role, BoxChartPerson sponsor, int anchor,
			int row, int column) : base(person, role, sponsor, row, row, column)
			{
			Anchor = anchor;
			}

		public BoxRelationshipPerson Partner1
			{
			get
				{
				return _partner1;
				}
			set
				{
				_partner1 = value;
				}
			}

		public BoxRelationshipPerson Partner2
			{
			get
				{
				return _partner2;
				}
			set
				{
				_partner2 = value;
				}
			}
		}
	}
