/*
 * Writes chart legend entries as HTML list items. Each entry is shown only when the legend setting
 * mentions the requested position, top or bottom.
 */
using System;

using CalnoVia.Genealogy.Criteria;
using CalnoVia.Html;
using CalnoVia.Properties;

namespace GedSite;

	class LegendWriter
	{
		public static void AddAccentLegend ( HtmlBuilder html , PropertiesContext pc , Charts.LegendPosition position , AccentItems accentItems , string legendPropertyValue )
			{
			if ( ! ShowLegend ( position , legendPropertyValue ))
				{
				return;
				}
			// An empty accent collection adds no entries.
			if ( accentItems.Count == 0 )
				{
				return;
				}
			foreach ( AccentItem item in accentItems.Accents )
				{
				// Each accent gets a CSS class built from its number; for example, accent 3 gets
				// "gs-ac3".
				AddLegendBox ( html , pc , item.Title , "gs-ac" + item.Number , item.Count );
				}
			}


		public static void AddLegendBox ( HtmlBuilder html , PropertiesContext pc , string label , string cssClass , int count = -1 )
			{
			// A count of 0 hides the box. The default of -1 means no count is known, so the title
			// attribute is left empty.
			if ( count == 0 || string.IsNullOrEmpty ( label ))
				{
				return;
				}

			html.TagOpenStart("li")
				.AttributeTitle((count == -1 ? "" : count.ToString()).AsSpan())
				.AttributeStart("class".AsSpan(),"gs-c-legend-base".AsSpan())
				.AttributeEnd(cssClass.AsSpan(), " ")
				.TagOpenEnd();
			html.Append ( pc.GetStringsValue ( label ));
			html.TagClose ();
			}


		public static bool ShowLegend ( Charts.LegendPosition position , string legendPropertyValue )
			{
			if ( position == Charts.LegendPosition.Top )
				{
				// The match is a substring test, so a value containing both words, such as
				// "top-bottom", shows the legend at both positions.
				if ( legendPropertyValue.IndexOf ( "top" ) != - 1 )
					{
					return true;
					}
				}
			else if ( position == Charts.LegendPosition.Bottom )
				{
				if ( legendPropertyValue.IndexOf ( "bottom" ) != - 1 )
					{
					return true;
					}
				}
			return false;
			}
	}
