// Stand-in for the FlatCake theming library of the map editor (FormMapEditor), which cannot be had
// here. It holds only the members FormMapEditor calls: a plain button, options that stay in the
// system's window mode and never change, and the system's form colour.
using System.Drawing;
using System.Windows.Forms;

namespace FlatCake
{
	/// <summary>The user interface options shared by every window.</summary>
	public sealed class FlatOptions
	{
		private FlatOptions()
		{
		}

		public static FlatOptions Options { get; } = new FlatOptions();

		/// <summary>Raised when the options change; they never do here.</summary>
		public event EventHandler? Changed;

		/// <summary>The window colour mode; -1 is the system's.</summary>
		public int Mode { get; } = -1;

		/// <summary>Gives the window the colour mode; the system's needs nothing.</summary>
		public void SetWindowMode(Form form)
		{
		}
	}
}

namespace FlatCake.Controls
{
	/// <summary>A button; Highlight marks the default choice.</summary>
	public class FlatButton : Button
	{
		public bool Highlight { get; set; }
	}
}

namespace FlatCake.Colors
{
	public static class FlatPaint
	{
		public static class FormColor
		{
			/// <summary>The back colour of a form in the colour mode: the system's.</summary>
			public static Color BackColor(int mode) => SystemColors.Control;
		}
	}
}
