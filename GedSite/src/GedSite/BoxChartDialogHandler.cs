/*
 * Dialog handler for box chart items that presets some chart controls when a new item is created.
 * Saving is always allowed, and value changes and closing need no extra work.
 */
#region using
using System.Windows.Forms;

using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Text;
#endregion

namespace GedSite;

	public sealed class BoxChartDialogHandler : IGroupDialogHandler
	{
		private readonly PropertiesContext _pc;
		private readonly string _key;
		private readonly bool _newItem;


		public BoxChartDialogHandler ( PropertiesContext pc , string key , bool newItem )
			{
			_pc = pc;
			_key = key;
			_newItem = newItem;
			}


		#region IGroupDialogHandler members
		public bool CanSave ()
			{
			return true;
			}
		public void DialogOpen ()
			{
			// Presets apply only to new items, so reopening an existing item keeps its stored
			// settings.
			if ( _newItem )
				{
				var control = _pc.PropertiesControl as PropertiesControl;
				// The marriage-date checkbox is cleared for every new box item, whatever its key.
				if ( control!.GetControlByKey ( "chart.show-marriage-date" ) is PropertyControlBoolean dateCheckbox )
					dateCheckbox.PropertyValue = "0";

				// Both legend controls are set to "none" only when the key is
				// "item-box-relationship".
				if ( control.GetControlByKey ( "chart.person-legend" ) is PropertyControlEnum enumControl )
					if ( _key.EqualsIgnoreCase ( "item-box-relationship" ))
						enumControl.PropertyValue = "none";

				if ( control.GetControlByKey ( "chart.accent-legend" ) is PropertyControlEnum accentControl )
					if ( _key.EqualsIgnoreCase ( "item-box-relationship" ))
						accentControl.PropertyValue = "none";
				}
			}


		public void PropertyValueChanged ( object sender , PropertyValueChangedEventArgs e )
			{
			}


		public void DialogClose ( bool saving )
			{
			}
		#endregion
	}
