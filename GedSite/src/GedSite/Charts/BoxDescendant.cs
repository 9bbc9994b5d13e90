/*
 * Renders a descendant box chart as HTML. A depth-first recursive walk from the subject adds each
 * descendant, and optionally each spouse family, to a flat list. Each box gets its grid row from a
 * running counter and its column from its depth below the subject. Layout then moves each first
 * child up onto its sponsor's row, turns the largest box in each row and column into cumulative
 * pixel offsets, and converts grid cells to pixel positions. Connectors, navigation links and
 * boxes are then drawn from that list, in list order, between a top and a bottom legend.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using System.Xml;

namespace GedSite.Charts
{
    /// <summary>
    /// Lays boxes out in a grid. Each generation is one column further right and each box gets its
    /// own row. A spouse shares its partner's column but is shifted right by one connector span.
    /// </summary>
    internal sealed class BoxDescendant : BoxChart
    {
        /// <summary>
        /// Holds boxes in the order the walk adds them; MoveFirstChildrenUp, GetPriorPeer and the
        /// drawing loops all depend on that order.
        /// </summary>
        ChartPeople<BoxDescendantPerson> chartPeople;
        /// <summary>
        /// Next free grid row. Each new box takes the current value and its caller then increments
        /// it, so every box has a distinct row until MoveFirstChildrenUp runs.
        /// </summary>
        int row;
        /// <summary>
        /// Current grid column. It is raised by one around each set of children and lowered
        /// afterwards, so it equals the depth below the subject.
        /// </summary>
        int column;
        /// <summary>
        /// Couples whose children have already been expanded, keyed by ordered person IDs. It is
        /// filled only when duplicates are suppressed.
        /// </summary>
        Dictionary<CoupleKey, BoxDescendantPerson> couples;
        /// <summary>
        /// After AssignRowAndColumnOffsets, holds the pixel top of each row, plus a final entry
        /// with the total chart height.
        /// </summary>
        int[] rowOffsets;
        /// <summary>
        /// After AssignRowAndColumnOffsets, holds the pixel left of each column, plus a final entry
        /// with the total chart width.
        /// </summary>
        int[] colOffsets;

        public BoxDescendant(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
            : base(oc, pc, element, id)
        {
        }


        public override void EmitContent(Page page, HtmlBuilder html)
        {
            InitializeChart(page, html);
            InitializeDescendantChart();
            // Runs before AddDescendants because AddPersonToList registers a reference for every
            // box it adds.
            InitializeReferenceSource();

            // Add people and relationships into 2D list
            BoxChartSize chartSize = AddDescendants(this.subject);

            // Map items to geometry
            chartSize = AssignCoordinates(chartSize);

            // Open chart
            Size pixelSize = GetChartPixelSize(chartSize);

            HtmlBuilder savedHtml = this.Html;
            // The chart body goes into its own builder and is appended afterwards. That way the
            // top legend is output ahead of the body, yet it is produced only after every box has
            // been drawn.
            HtmlBuilder bodyHtml = new HtmlBuilder();
            try
            {
                this.Html = bodyHtml;

                ChartOpen("gs-c-grid gs-c-grid-desc", pixelSize.Height, pixelSize.Width);

                // Add complete list of connectors to 2D table
                AddConnectorsToChart();

                // Add full set of connectors to chart
                AddNavigationToChart();

                // Add completed list of people to 2D table
                AddPeopleToChart();

                // Close chart
                ChartClose();

                // Restored before the legends so they, and the buffered body, are written to the
                // caller's builder.
                this.Html = savedHtml;

                // Add legend
                AddLegend(LegendPosition.Top, this.chartPeople.Counts);
                this.Html.Append(bodyHtml);
                AddLegend(LegendPosition.Bottom, this.chartPeople.Counts);
            }
            finally
            {
                // Also restores the caller's builder if chart drawing throws partway through.
                this.Html = savedHtml;
            }
        }

        /// <summary>
        /// Draws the connector lines. A subject with children gets a horizontal line toward its
        /// first child. A first spouse gets an L-shaped line from the bottom of its sponsor's box,
        /// and a later spouse gets one from the previous spouse's middle. A first child gets a
        /// horizontal line, and a later child gets an L-shaped line from the previous child. Every
        /// line starts one pixel below a box's vertical middle.
        /// </summary>
        private void AddConnectorsToChart()
        {
            // Add relationship connectors
            int middle = this.BoxHeight / 2;
            for (int p = 0; p < this.chartPeople.Count; p++)
            {
                BoxDescendantPerson person = this.chartPeople[p];
                // colOffsets holds cumulative boundaries, so two adjacent entries differ by the
                // column's width. The extra final slot makes Column + 1 valid.
                int colWidth = this.colOffsets[person.Column + 1] - this.colOffsets[person.Column];
                switch (person.Role)
                {
                    case ChartRole.Subject:
                        if (person.Children > 0)
                        {
                            // Right connector to first child
                            int width = colWidth - person.Width - this.ConnectorWidth;
                            AddConnectorTop(person.Top + middle + 1, person.Left + person.Width, width);
                        }
                        break;
                    case ChartRole.Spouse:
                        int defaultConnectorWidth = this.ConnectorWidth;
                        // A spouse with children extends its horizontal arm across the column
                        // toward them; a childless spouse gets only a short stub.
                        if (person.Children > 0)
                        {
                            // There are children
                            defaultConnectorWidth = colWidth - this.ConnectorOffset - this.ConnectorWidth;
                        }

                        // Returns the sponsor itself when no earlier box shares that sponsor,
                        // which is how the first spouse is recognised.
                        BoxChartPerson priorPeer = GetPriorPeer(p, person.Sponsor);
                        if (priorPeer == person.Sponsor)
                        {
                            // First spouse: bottom connector to previous peer
                            int height = person.Top + middle - (person.BoxSponsor.Top + priorPeer.Height);
                            AddConnectorLeftBottom(person.BoxSponsor.Top + priorPeer.Height + 1,
                                person.Left - this.ConnectorWidth, height, defaultConnectorWidth);
                        }
                        else
                        {
                            // Subsequent spouse: left connector to previous peer
                            int height = person.Top - priorPeer.Top;
                            AddConnectorLeftBottom(priorPeer.Top + middle + 1,
                                person.Left - this.ConnectorWidth, height, defaultConnectorWidth);
                        }
                        break;
                    case ChartRole.Child:
                        // Left connector
                        int netWidth = (person.Children > 0) ? colWidth : this.ConnectorWidth;
                        // MoveFirstChildrenUp places a first child on its sponsor's row, so equal
                        // tops identify the first child.
                        if (person.BoxSponsor.Top == person.Top)
                        {
                            // First child; top connector
                            AddConnectorTop(person.Top + middle + 1, person.Left - this.ConnectorWidth, netWidth);
                        }
                        else
                        {
                            // Subsequent child: bottom connector
                            BoxChartPerson priorChild = GetPriorPeer(p);
                            int height = person.Top - priorChild.Top;
                            AddConnectorLeftBottom(priorChild.Top + middle + 1, person.Left - this.ConnectorWidth, height, netWidth);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the nearest earlier list entry whose Sponsor is the same reference; the loop
        /// does not examine index 0. If there is no match, it returns defaultValue cast to
        /// BoxChartPerson, or throws ArgumentException when no default was supplied.
        /// </summary>
        private BoxChartPerson GetPriorPeer(int currentPersonIndex, ChartPerson defaultValue = null)
        {
            // Searches backwards in the ordered set of chart people and
            // looks for a person with the same sponsor
            ChartPerson sponsor = this.chartPeople[currentPersonIndex].Sponsor;
            for (int i = currentPersonIndex - 1; i > 0; i--)
            {
                if (this.chartPeople[i].Sponsor == sponsor)
                {
                    return this.chartPeople[i];
                }
            }
            if (defaultValue != null)
            {
                return defaultValue as BoxChartPerson;
            }
            else
            {
                throw new ArgumentException("No prior peer");
            }
        }

        /// <summary>
        /// Adds Up and Down jump links between consecutive spouses, or consecutive children, whose
        /// boxes are far apart vertically. Nothing is added unless on-chart links are enabled.
        /// </summary>
        private void AddNavigationToChart()
        {
            if (!this.addOnChartLinks)
            {
                return;
            }

            // Navigation marks are centered vertically in gap between spouses
            int navLeft = this.ConnectorWidth + (this.NavigationButtonWidth / 2);

            // Add relationship links
            for (int p = 0; p < this.chartPeople.Count; p++)
            {
                BoxDescendantPerson person = this.chartPeople[p];
                switch (person.Role)
                {
                    case ChartRole.Spouse:
                        // These conditions eliminate inapplicable situations
                        BoxChartPerson priorPeer = GetPriorPeer(p, person);
                        // Links are only worth adding when the two boxes are more than
                        // kNavigationMinimumVerticalGap apart.
                        if (person.Top <= priorPeer.Top + kNavigationMinimumVerticalGap)
                        {
                            continue;
                        }

                        // The current person is after the prior person
                        int downTop = priorPeer.Top + this.BoxHeight + kNavigationVerticalSpacer;
                        AddNavigationLink(BoxChartNavigationDirection.Down, person, downTop,
                            person.Left - navLeft, "");     // title

                        int upBottom = person.Top - kNavigationVerticalSpacer - this.NavigationButtonHeight;
                        AddNavigationLink(BoxChartNavigationDirection.Up, priorPeer, upBottom,
                            person.Left - navLeft, "");     // title

                        break;
                    case ChartRole.Child:
                        // These conditions eliminate inapplicable situations
                        BoxChartPerson priorChild = GetPriorPeer(p, person);
                        if (person.Top <= priorChild.Top + kNavigationMinimumVerticalGap)
                        {
                            continue;
                        }

                        // The current person is after the prior child
                        downTop = priorChild.Top + this.BoxHeight + kNavigationVerticalSpacer;
                        AddNavigationLink(BoxChartNavigationDirection.Down, person, downTop,
                            person.Left - navLeft, "");     // title

                        upBottom = person.Top - kNavigationVerticalSpacer - this.NavigationButtonHeight;
                        AddNavigationLink(BoxChartNavigationDirection.Up, priorChild, upBottom,
                            person.Left - navLeft, "");     // title

                        break;
                }
            }
        }

        /// <summary>
        /// Boxes are emitted after connectors and navigation, so they come later in the HTML.
        /// </summary>
        private void AddPeopleToChart()
        {
            foreach (BoxDescendantPerson boxPerson in this.chartPeople)
            {
                AddPersonToChart(boxPerson, this.chartPeople.Counts);
            }
        }

        #region Descendant processing with or without spouses

        private BoxChartSize AddDescendants(Person person)
        {
            if (this.includeSpouses)
            {
                // The subject is the only entry with a null sponsor, the Subject role and
                // generation 0.
                return AddDescendantsWithSpouses(null, person, ChartRole.Subject, 0);
            }
            else
            {
                return AddDescendantsWithoutSpouses(null, person, ChartRole.Subject, 0);
            }
        }

        /// <summary>
        /// Adds the person on the current row, then recurses into their children one column to the
        /// right. Recursion stops at the generation limit: with generations = 2, the subject and
        /// children are added, and a grandchild call at generation 2 returns an empty size.
        /// </summary>
        private BoxChartSize AddDescendantsWithoutSpouses(BoxDescendantPerson sponsor, Person person, ChartRole role, int generation)
        {
            BoxChartSize thisChartSize = new BoxChartSize();
            if (generation < this.generations)
            {
                // The subject is always included; descendants must pass IncludePerson.
                if (sponsor == null || IncludePerson(person))
                {
                    // Add this person (parent or child)
                    BoxDescendantPerson boxPerson = AddPersonToList(person, role, sponsor, generation);
                    thisChartSize.AddSubject();
                    ++this.row;

                    // Recursively add children
                    if (!boxPerson.IsDuplicate)
                    {
                        // Even one child works for the recursion, assuming the frame was allocated
                        Participants children = GetChildren(person);
                        if (children.Count > 0)
                        {
                            // The column rises only when there are children, and it is restored
                            // afterwards so siblings of this person stay in its column.
                            ++this.column;
                            for (int i = 0; i < children.Count; i++)
                            {
                                Person child = children[i].Person;
                                BoxChartSize childChartSize = AddDescendantsWithoutSpouses(boxPerson, child, ChartRole.Child, generation + 1);
                                thisChartSize.AddChild(childChartSize);
                            }
                            --this.column;
                        }
                    }
                }
            }
            return thisChartSize;
        }

        /// <summary>
        /// Each family of the person becomes a partner row below them. The children of that family
        /// hang from the partner box, which becomes their sponsor, and they are placed one column
        /// to the right.
        /// </summary>
        private BoxChartSize AddDescendantsWithSpouses(BoxDescendantPerson sponsor, Person person, ChartRole role, int generation)
        {
            BoxChartSize thisChartSize = new BoxChartSize();
            if (generation < this.generations)
            {
                if (sponsor == null || IncludePerson(person))
                {
                    // Add this person (parent or child)
                    BoxDescendantPerson boxPerson = AddPersonToList(person, role, sponsor, generation);
                    thisChartSize.AddSubject();
                    ++this.row;

                    // Gather spouses of this person
                    List<Family> spouses = this.familyParticipants.GetFilteredFamiliesOfParent(boxPerson.Person);
                    for (int s = 0; s < spouses.Count; s++)
                    {
                        thisChartSize.AddPartner(AddFamilyWithSpouse(boxPerson, spouses[s], generation));
                    }
                }
            }
            return thisChartSize;
        }

        /// <summary>
        /// Skips the family entirely unless it has selected children or childless spouses are
        /// included. The partner row may be an empty box when the family has no spouse.
        /// </summary>
        private BoxChartSize AddFamilyWithSpouse(BoxDescendantPerson sponsor, Family family, int generation)
        {
            BoxChartSize thisChartSize = new BoxChartSize();
            List<Participant> children = GetSelectedChildren(family.Participants);
            if (children.Count > 0 || this.includeChildlessSpouses)
            {
                // Add this person as spouse
                BoxDescendantPerson boxPerson = AddPartnerToList(sponsor, family, generation);
                thisChartSize.AddSubject();
                ++this.row;

                // Even one child works for the recursion, assuming the frame has been allocated for it
                if (!IsDuplicateCouple(sponsor, boxPerson) && children.Count > 0)
                {
                    ++this.column;
                    for (int i = 0; i < children.Count; i++)
                    {
                        Person child = children[i].Person;
                        BoxChartSize childChartSize = AddDescendantsWithSpouses(boxPerson, child, ChartRole.Child, generation + 1);
                        thisChartSize.AddChild(childChartSize);
                    }
                    --this.column;
                }
            }
            return thisChartSize;
        }

        /// <summary>
        /// Keeps only participants accepted by ChildrenFilter, preserving their order.
        /// </summary>
        private List<Participant> GetSelectedChildren(Participants participants)
        {
            List<Participant> children = new List<Participant>();
            for (int i = 0; i < participants.Count; i++)
            {
                Participant participant = participants[i];
                if (this.ChildrenFilter(participant))
                {
                    children.Add(participant);
                }
            }
            return children;
        }

        /// <summary>
        /// Returns true for a couple seen before and registers new ones; it is always false, with
        /// nothing recorded, when duplicates are not suppressed. IDs are ordered, so persons 12 and
        /// 7 give key (7,12) whichever is the sponsor. A missing spouse counts as ID 0, so 12 with
        /// no spouse gives (0,12).
        /// </summary>
        private bool IsDuplicateCouple(BoxDescendantPerson subject, BoxDescendantPerson spouse)
        {
            if (!this.suppressDuplicates)
            {
                return false;
            }
            int x = subject.Person.ID;
            int y = (spouse.Person == null) ? 0 : spouse.Person.ID;
            CoupleKey key = new CoupleKey(Math.Min(x, y), Math.Max(x, y));
            if (this.couples.ContainsKey(key))
            {
                return true;
            }
            else
            {
                this.couples.Add(key, subject);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Adds the family's other parent as a Spouse box and copies the family's marriage onto it.
        /// </summary>
        private BoxDescendantPerson AddPartnerToList(BoxDescendantPerson sponsor, Family family, int generation)
        {
            // Optionally null partner
            Participant partner = family.Participants.GetSpouseOf(sponsor.Person);
            if (partner != null)
            {
                BoxDescendantPerson spouse = AddPersonToList(partner.Person, ChartRole.Spouse, sponsor, generation);
                spouse.Marriage = family.Marriage;
                return spouse;
            }
            else
            {
                // Return an empty wife if there's no spouse yet
                return AddPersonToList(null, ChartRole.Spouse, sponsor, generation);
            }
        }

        /// <summary>
        /// Captures the current row and column cursors, which the caller advances afterwards. The
        /// image is looked up before GetBoxDimensions so the box size can depend on it.
        /// </summary>
        private BoxDescendantPerson AddPersonToList(Person person, ChartRole chartRole, BoxDescendantPerson sponsor, int generation)
        {
            BoxDescendantPerson boxPerson = new BoxDescendantPerson(person, chartRole, sponsor, generation, this.row, this.column);
            if (IncludeImages)
            {
                boxPerson.ImageExhibit = this._oc.ExhibitsHandler.GetPrimaryImage(person);
            }
            (boxPerson.Width, boxPerson.Height) = GetBoxDimensions(boxPerson);
            this.chartPeople.Add(this, boxPerson);
            AddPersonReference(person, boxPerson.Anchor, chartRole);
            return boxPerson;
        }

        /// <summary>
        /// The final offset entries are the chart's total height and width. The HTML comment goes
        /// to the caller's builder because this runs before EmitContent swaps builders.
        /// </summary>
        private Size GetChartPixelSize(BoxChartSize chartSize)
        {
            int height = rowOffsets[chartSize.Rows];
            int width = colOffsets[chartSize.Columns];
            this.Html.Comment("rows={0}, cols={1}, height={2}, width={3}", chartSize.Rows.ToString(), chartSize.Columns.ToString(),
                height.ToString(), width.ToString());
            return new Size(width, height);
        }

        /// <summary>
        /// The row move must come first, since row offsets are built from the moved rows, and pixel
        /// conversion needs those offsets.
        /// </summary>
        private BoxChartSize AssignCoordinates(BoxChartSize chartSize)
        {
            int removed = MoveFirstChildrenUp();
            BoxChartSize newChartSize = new BoxChartSize(chartSize.Rows - removed, chartSize.Columns);
            AssignRowAndColumnOffsets(newChartSize);
            ConvertCoordinates();
            return newChartSize;
        }

        /// <summary>
        /// First pass records the largest height plus leading in each row, and the largest width
        /// plus one connector span in each column. A second pass turns these into running totals
        /// starting at Padding. For example, with Padding 8, two rows of 60 and RowLeading 10, the
        /// offsets become 8, 78, 148, and the final entry becomes 8+148-10 = 146, which is the
        /// second box's bottom at 138 plus 8 of padding.
        /// </summary>
        private void AssignRowAndColumnOffsets(BoxChartSize chartSize)
        {
            // Assemble row and column heights
            this.rowOffsets = new int[chartSize.Rows + 1];
            this.colOffsets = new int[chartSize.Columns + 1];
            foreach (BoxDescendantPerson boxPerson in this.chartPeople)
            {
                int boxHeight = boxPerson.Height + this.RowLeading;
                if (rowOffsets[boxPerson.Row] < boxHeight)
                {
                    rowOffsets[boxPerson.Row] = boxHeight;
                }
                int boxWidth = boxPerson.Width + this.ConnectorOffset + this.ConnectorWidth;
                if (boxPerson.Role == ChartRole.Spouse)
                {
                    // A spouse is drawn one connector span to the right (see ConvertCoordinates),
                    // so its column must allow for that shift.
                    boxWidth = boxWidth + this.ConnectorOffset + this.ConnectorWidth; // Allow for second connector
                }
                if (colOffsets[boxPerson.Column] < boxWidth)
                {
                    colOffsets[boxPerson.Column] = boxWidth;
                }
            }

            // Row boundaries: cumulative height down the rows
            int cellWidth = this.Padding;
            for (int r = 0; r < this.rowOffsets.Length; r++)
            {
                int cellHeight = this.rowOffsets[r];
                this.rowOffsets[r] = cellWidth;
                cellWidth = cellWidth + cellHeight;
            }
            // Removes the leading after the last row and adds bottom padding to get the total
            // height.
            this.rowOffsets[chartSize.Rows] = this.Padding + cellWidth - this.RowLeading;

            // Column boundaries: cumulative width across the columns
            cellWidth = this.Padding;
            for (int c = 0; c < this.colOffsets.Length; c++)
            {
                int cellHeight = this.colOffsets[c];
                this.colOffsets[c] = cellWidth;
                cellWidth = cellWidth + cellHeight;
            }
            // Removes the trailing connector allowance and adds right padding to get the total
            // width.
            this.colOffsets[chartSize.Columns] = this.Padding + cellWidth - (this.ConnectorOffset + this.ConnectorWidth);
        }

        /// <summary>
        /// Whenever the generation rises from one box to the next, that box is a first child, and
        /// every box from there on moves up one more row. For example, rows 0, 1, 2 for a subject
        /// and two children of generation 1 become 0, 0, 1, and the method returns 1. This relies
        /// on list order following the depth-first walk.
        /// </summary>
        private int MoveFirstChildrenUp()
        {
            const int numNextGeneration = 1;
            int currentGeneration = 0;
            int moveUp = 0;
            foreach (BoxDescendantPerson p in this.chartPeople)
            {
                if (p.Generation > currentGeneration)
                {
                    // The generation just changed
                    moveUp = moveUp + numNextGeneration;
                }
                currentGeneration = p.Generation;
                p.Row = p.Row - moveUp;
            }
            return moveUp;
        }

        private void ConvertCoordinates()
        {
            // Assign rows and columns to actual coordinates
            foreach (BoxDescendantPerson p in this.chartPeople)
            {
                // Every box in a row shares that row's top, even when the boxes differ in height.
                p.Top = this.rowOffsets[p.Row];  // Left part of table colspan=2
                if (p.Role == ChartRole.Spouse)
                {
                    p.Left = this.colOffsets[p.Column] + this.ConnectorOffset + this.ConnectorWidth; // Second connector inserted
                }
                else
                {
                    p.Left = this.colOffsets[p.Column];
                }
            }
        }

        /// <summary>
        /// Adds a style block scoped to this chart's element id that fixes box sizes, with and
        /// without images, and caps image size. Doubled braces inside the interpolated strings emit
        /// literal CSS braces.
        /// </summary>
        private void AdjustPage()
        {
            StringBuilder styles = new StringBuilder();
            styles.Append("<style>");
            styles.Append($"#c{this.HtmlID} .gs-c-box{{");
            styles.Append($"height:{this.BoxHeight}px; width:{this.BoxWidth}px;");
            styles.Append('}');

            styles.Append($"#c{this.HtmlID} .gs-c-box-img{{");
            styles.Append($"height:{this.BoxHeightWithImage}px; width:{this.BoxWidthWithImage}px;");
            styles.Append('}');

            (int maxWidth, int maxHeight) = BoxChart.GetMaximumImageDimensions();
            styles.Append($"#c{this.HtmlID} .gs-c-box-img .gs-img-{this.ImageAlignment} img{{");
            styles.Append($"max-height:{maxHeight}px; max-width:{maxWidth}px;");
            styles.Append('}');


            styles.Append("</style>");
            this.Page.ExtraHead += styles.ToString();
        }

        /// <summary>
        /// Prepares state for one chart. The people list and couple set are created afresh, and the
        /// childless-spouse option is read only when spouses are shown. AdjustPage runs last
        /// because it needs the box dimensions that InitializeGeometry loads.
        /// </summary>
        private void InitializeDescendantChart()
        {
            // Get the root person using 1-based tree-order from the input
            subject = GetPerson(this._valueElement, "chart.subject");
            title = UserItem.TitlePersonSubstitution(title, subject);

            this.chartPeople = new ChartPeople<BoxDescendantPerson>();
            this.chartPeople.SuppressDuplicates = this.suppressDuplicates;
            this.couples = new Dictionary<CoupleKey, BoxDescendantPerson>();
            if (this.includeSpouses)
            {
                this.includeChildlessSpouses = _pc.File.GetValueBoolean(_valueElement, $"chart.include-childless-spouses", false);
                // Lets the family lookup return families without children when childless spouses
                // are wanted.
                this.familyParticipants.AllSpouses = this.includeChildlessSpouses;
            }

            InitializeLabels("subject", "daughter", "son", "spouse");
            InitializeGeometry();

            AdjustPage();
        }

        /// <summary>
        /// Loads box measurements and derives row height and column width from them. Padding is
        /// fixed at 8 pixels and is used at the chart's top and left edges by
        /// AssignRowAndColumnOffsets.
        /// </summary>
        private void InitializeGeometry()
        {
            LoadBoxChartValues("item-box-geometry");
            this.RowHeight = this.BoxHeight + this.RowLeading;
            this.Padding = 8;
            this.ColumnWidth = this.ConnectorOffset + this.ConnectorWidth + this.BoxWidth;
            SetBoxWithImageDimensions();
        }
    }
}
