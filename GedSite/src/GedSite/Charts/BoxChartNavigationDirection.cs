/*
 * Two directions, Up and Down, for navigating box charts.
 */
namespace GedSite.Charts
	{
	public enum BoxChartNavigationDirection
		{
		Up,
		Down
		}
	}
