/*
 * Handles a property button that lets the user pick a person from the database picklist. The
 * chosen id is written into the property named by the button's "target" attribute.
 */
using System.Windows.Forms;

using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Forms;
using CalnoVia.PropertyControls;
using CalnoVia.Properties;
using CalnoVia.Utility;

using CalnoVia.WinForms;

namespace GedSite;

		public sealed class ChartSubjectHandler : IPropertyButtonHandler
		{
		private readonly PropertiesContext _pc;
		private readonly string _targetId;


		public ChartSubjectHandler ( PropertiesContext propertiesContext , PropertyDefinitionButton pdButton )
			{
			_pc = propertiesContext;
			// The target attribute is required, and an empty or missing value stops construction
			// with an InitializationException.
			_targetId = pdButton.Attributes[ "target" ];
			if ( string.IsNullOrEmpty ( _targetId ))
				throw new InitializationException ( "target attribute not set properly in ChartSubjectHandler" );
			}


		#region IPropertyButtonHandler Members
		public void Click ( object sender )
			{
			var parent = (sender as Control )!.GetOwnerForm ();

			// Without a loaded picklist, the click silently does nothing.
			if ( Database.Picklist is null ) return;

			using FormPicklist formPicklist = new ();
			formPicklist.Initialize ( _pc , Database.Picklist );
			formPicklist.ShowDialog ( parent );
			// Only an OK result writes a value; the selected id is stored as its string form in
			// the target property.
			if ( formPicklist.DialogResult is DialogResult.OK )
				{
				var propertyControl = _pc.PropertiesControl as PropertiesControl;
				if ( propertyControl is not null )
					{
					propertyControl.SetPropertyValue ( _targetId , formPicklist.SelectedId!.ToString()! );
					}
				}
			}
		#endregion
	}
