using System.Diagnostics;
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Utility;


namespace GedSite.Charts
{
	/// <summary>
	/// A chart person with a grid cell (row, column) and pixel geometry (top, left, width, height)
	/// that the layout fills in before the box is written.
	/// </summary>
	[DebuggerDisplay("{DebuggerValue,nq}")]
	class BoxChartPerson : ChartPerson
	{
		private int _row;
		private int _column;
		private int _top;
		private int _left;
		private int _height;
		private int _width;
		
		private ImageExhibit? _imageExhibit; // Primary image

		public BoxChartPerson? BoxSponsor => Sponsor as BoxChartPerson;
		
		/// <summary>
		/// Vertical chart location; first row is 0
		/// </summary>
		public int Row { get { return _row; } set { _row = value; } }

		/// <summary>
		/// Horizontal chart location; first column is 0
		/// </summary>
		public int Column { get { return _column; } set { _column = value; } }

		/// <summary>
		/// Pixel value from the top of the chart to the top of this BoxChartPerson box.
		/// Not included if this chart person has an image that is located above the individual's name.
		/// </summary>
		public int Top { get { return _top; } set { _top = value; } }

		/// <summary>
		/// Pixel value from the left edge of the chart to the left edge of this BoxChartPerson box.
		/// Not included if this chart person has an image that is located left of the individual's name.
		/// </summary>
		public int Left { get { return _left; } set { _left = value; } }

		/// <summary>
		/// Height of this chart person box. Includes any images placed in the box.
		/// </summary>
		public int Height { get { return _height; } set { _height = value; } }

		/// <summary>
		/// Width of this chart person box. Includes any images placed in the box.
		/// </summary>
		public int Width { get { return _width; } set { _width = value; } }
		
		/// <summary>
		/// A person counts as having an image only when an exhibit is set and its file exists, so
		/// box sizing uses the plain dimensions when the file is absent.
		/// </summary>
		public bool HasImage => (_imageExhibit != null) && _imageExhibit.FileExists();

		public ImageExhibit? ImageExhibit { get => _imageExhibit; set => _imageExhibit = value; }


		/// <summary>
		/// Row is given to the base as well as stored here; the stored row and column are the grid
		/// cell used for layout.
		/// </summary>
		public BoxChartPerson(Person person, ChartRole role, BoxChartPerson? sponsor, int generation,
			int row, int column) : base(person, role, sponsor, generation, row)
		{
			Row = row;
			Column = column;
		}

		
		/// <summary>
		/// Shows ID and name when there is a person, otherwise the type name, followed by the grid
		/// cell and pixel geometry.
		/// </summary>
		protected override string DebuggerValue
		{
			get
			{
				var output = new StringBuilder();
				
				if (Person != null)
				{
					output.Append($"ID={Person.ID}");
					if (Person.Name != null)
					{
						output.Append(", ");
						Person.Name.Format(output);
					}
				}
				else
				{
					output.Append(GetType().Name);
				}
				
				output.Append($", Col={Column}, Row={Row}, Left={Left}, Top={Top}, Width={Width}, Height={Height}");
				return output.ToString();
			}
		}
		
		
	}
}
