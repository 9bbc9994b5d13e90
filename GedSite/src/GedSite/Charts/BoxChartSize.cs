using System.Diagnostics;


namespace GedSite.Charts
{
	/// <summary>
	/// Grid extent of a subtree in rows and columns, built up from the subject, partners and
	/// children.
	/// </summary>
	[DebuggerDisplay("{Columns}x{Rows}")]
	class BoxChartSize
	{
		public int Rows { get; private set; }

		public int Columns { get; private set; }

		public BoxChartSize()
		{
			Rows = 0;
			Columns = 0;
		}

		public BoxChartSize(int rows, int columns)
		{
			Rows = rows;
			Columns = columns;
		}
		
		/// <summary>
		/// Adjusts size to accomodate this partner's size.
		/// </summary>
		/// <param name="partnerSize">Sizeof partner on chart.</param>
		public void AddPartner(BoxChartSize partnerSize)
		{
			// Partners stack vertically: rows add up and the width is the wider of the two; e.g.
			// 3x2 plus 2x4 gives 3 columns and 6 rows.
			if (partnerSize.Columns > Columns)
			{
				Columns = partnerSize.Columns;
			}
			Rows += partnerSize.Rows;
		}
		
		/// <summary>
		/// Adjusts size to accomodate this child's size.
		/// </summary>
		/// <param name="childSize">Sizeof child on chart.</param>
		public void AddChild(BoxChartSize childSize)
		{
			// A child sits one column beyond its parent, so a child 2 columns wide needs at least
			// 3; child rows add below earlier ones.
			if ((childSize.Columns + 1) > Columns)
			{
				Columns = childSize.Columns + 1;
			}
			Rows += childSize.Rows;
		}
		
		/// <summary>
		/// Adjusts size to accomodate the subject's single box.
		/// </summary>
		public void AddSubject()
		{
			// Replaces, not adds: the subject alone fills one cell, so call this before adding
			// partners or children.
			Rows = 1;
			Columns = 1;
		}
		
	}
}
