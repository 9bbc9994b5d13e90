/*
 * Lists the two places a chart legend can sit: above or below.
 */
namespace GedSite.Charts;

public enum ChartLegendPosition
{
    /// <summary>
    /// Top is declared first, so it is the enum's default value, zero.
    /// </summary>
    Top,
    Bottom,
}
