/*
 * A chart box that counts its own children: constructing a Child-role box increments its sponsor's
 * Children, which sizes its connectors.
 */
using System.Diagnostics;
using CalnoVia.Genealogy;

namespace GedSite.Charts
{
    [DebuggerDisplay("{DebuggerValue,nq}")]
    class BoxDescendantPerson : BoxChartPerson
    {
        public int Children { get; private set; }

        public BoxDescendantPerson(Person person, ChartRole role, BoxDescendantPerson sponsor, int generation, int row, int column)
            : base(person, role, sponsor, generation, row, column)
        {
            if (role == ChartRole.Child && sponsor != null)
            {
                sponsor.Children += 1;
            }
        }
    }
}
