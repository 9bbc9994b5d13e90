using System;
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite {

    /// <summary>
    /// The event argument which is given when OnPersonChanged is fired.
    /// </summary>
    public class LopPersonChangedEventArgs : EventArgs {

        /* ======================================================================= Fields */

        private Person _person;

        /* ====================================================== Constructors */

        /// <summary>
        /// Constructor. Pass the html and the number of columns.
        /// </summary>
        public LopPersonChangedEventArgs(HtmlBuilder html, int columns) {
            // The builder and column count are fixed at construction; only Person can change
            // afterwards.
            HtmlBuilder = html;
            Columns = columns;
        }

        /* ====================================================== Public properties */

        /// <summary>
        /// Return the number of columns.
        /// </summary>
        public int Columns { get; }

        /// <summary>
        /// Return the HtmlBuilder.
        /// </summary>
        public HtmlBuilder HtmlBuilder { get; }

        /// <summary>
        /// Return or set the person.
        /// </summary>
        public Person Person {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _person; }
            set { _person = value; }
        }
    }
}
