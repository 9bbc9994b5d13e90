/*
 * Where a chart legend is written: Top goes before the chart body, Bottom after it.
 */
namespace GedSite.Charts
	{
	public enum LegendPosition
		{
		Top,
		Bottom
		}
	}
