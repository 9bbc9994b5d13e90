/*
 * An IOverlay that returns an empty string for spouses and the fixed text "Overlay Value" for
 * every other role; Initialize does nothing.
 */
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using System;

namespace GedSite.Charts
	{
	class Overlay: IOverlay
		{
		#region IOverlay Members
		#region Public Interface
		public string GetValue(Person subject, ChartRole role)
			{
			if(role == ChartRole.Spouse)
				{
				return String.Empty;
				}

			return "Overlay Value";
			}
		public void Initialize(PropertiesContext propertiesContext)
			{
			}
		#endregion
	#endregion
		};
	}
