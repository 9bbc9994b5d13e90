/*
 * Holds one box of the pedigree chart and adds a sort key and links to the boxes of the person's
 * drawn father and mother. The pedigree code fills those links while walking ancestors. It reads
 * them to assign rows, centre children and draw connectors.
 */
using GedSite.Properties;
using CalnoVia.Genealogy;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace GedSite.Charts
{
    [DebuggerDisplay("{DebuggerValue,nq}")]
    [SuppressMessage("Style", "IDE0290:Use primary constructor", Justification = "Refactor later if desired")]
    internal class BoxPedigreePerson : BoxChartPerson
    {
        /// <summary>
        /// Original sort key - It is used to order the boxes
        /// </summary>
        private string sortKey;
        private BoxPedigreePerson? fatherBox;
        private BoxPedigreePerson? motherBox;

        public string SortKey
        {
            [DebuggerStepThrough]
            get => sortKey;
            private set => sortKey = value;
        }

        /// <summary>
        /// True when at least one parent box was drawn. A parent cut off by the generation limit or
        /// by the inclusion check leaves its link null.
        /// </summary>
        public bool HasAncestors
        {
            [DebuggerStepThrough]
            get => FatherBox != null || MotherBox != null;
        }

        public BoxPedigreePerson? FatherBox
        {
            [DebuggerStepThrough]
            get => fatherBox;
            set => fatherBox = value;
        }

        public BoxPedigreePerson? MotherBox
        {
            [DebuggerStepThrough]
            get => motherBox;
            set => motherBox = value;
        }

        /// <summary>
        /// The row and column passed in are provisional. Final placement follows the order given by
        /// the sort key.
        /// </summary>
        public BoxPedigreePerson(Person person, ChartRole role, BoxPedigreePerson? sponsor, int generation, int row, int column, string sortKey)
            : base(person, role, sponsor, generation, row, column)
        {
            SortKey = sortKey;
        }
    }
}
