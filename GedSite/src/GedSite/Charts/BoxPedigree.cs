/*
 * Lays out and renders a boxed pedigree chart of a subject's ancestors as HTML. EmitContent runs
 * the steps in a fixed order: read settings and create the people list, walk the father and mother
 * lines recursively up to the generation limit, equalise box widths and write scoped CSS. It then
 * sorts the boxes and computes grid rows, columns and pixel offsets. connectorsOnRight picks one
 * of two layouts: a narrow one with one box per row, or a wide one where a box shares its father's
 * row and rows grow to fit tall boxes. The layout step fills rowOffsets and colOffsets, and
 * coordinate conversion and chart sizing read them.
 */
using GedSite.Properties;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Forms;
using CalnoVia.Html;
using CalnoVia.Support;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Xml;

namespace GedSite.Charts
{
    [SuppressMessage("Style", "IDE0290:Use primary constructor", Justification = "Refactor later if desired")]
    internal sealed class BoxPedigree : BoxChart
    {
        /// <summary>
        /// Every box added for this chart, reordered by sort key before layout.
        /// InitializePedigreeChart creates it, so AddPerson cannot run before that.
        /// </summary>
        private ChartPeople<BoxPedigreePerson> chartPeople;
        /// <summary>
        /// True only when the connector style value is exactly "right". It selects the wide layout
        /// and the wide connector drawing.
        /// </summary>
        private bool connectorsOnRight;
        /// <summary>
        /// Top pixel of each row, plus one trailing entry that holds the chart's total height. Null
        /// until AssignCoordinates runs.
        /// </summary>
        private int[]? rowOffsets;
        /// <summary>
        /// Left pixel of each column, plus one trailing entry that holds the chart's total width.
        /// </summary>
        private int[]? colOffsets;

        public BoxPedigree(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
            : base(oc, pc, element, id)
        {
        }

        public override void EmitContent(Page page, HtmlBuilder html)
        {
            InitializeChart(page, html);
            InitializePedigreeChart();
            InitializeReferenceSource();
            AddPerson(null, subject, ChartRole.Subject, 0, string.Empty);
            // Runs before AdjustPage so that the CSS box width written there reflects any widening
            // done here.
            AdjustBoxSizes();
            AdjustPage();

            var chartSize = AssignCoordinates();
            var chartPixelSize = GetChartPixelSize(chartSize);
            // The drawing helpers write to Html, so Html is pointed at a separate builder while
            // the chart body is drawn. The finished body can then be placed between the top and
            // bottom legends.
            var savedHtml = Html;
            var chartHtml = new HtmlBuilder();
            try
            {
                Html = chartHtml;
                ChartOpen("gs-c-grid gs-c-grid-ped", chartPixelSize.Height, chartPixelSize.Width);
                AddConnectorsToChart();
                AddNavigationToChart();
                AddPeopleToChart();
                ChartClose();
                Html = savedHtml;
                AddLegend(LegendPosition.Top, chartPeople.Counts);
                Html.Append(chartHtml);
                AddLegend(LegendPosition.Bottom, chartPeople.Counts);
            }
            finally
            {
                // Restores the outer builder even if rendering throws; on success it was already
                // restored above.
                Html = savedHtml;
            }
        }

        private void AddConnectorsToChart()
        {
            if (connectorsOnRight)
            {
                AddConnectorsToChartWide();
            }
            else
            {
                AddConnectorsToChartNarrow();
            }
        }

        /// <summary>
        /// Draws the wide-layout connectors. Fathers and mothers each get a line that joins their
        /// middle to their child's middle. A child with parents also gets a short stub out of its
        /// right edge.
        /// </summary>
        private void AddConnectorsToChartWide()
        {
            for (int i = 0; i < chartPeople.Count; i++)
            {
                var box = chartPeople[i];
                var midheight = box.Height / 2;
                var connectorLength = ConnectorWidth;
                if (box.HasAncestors)
                {
                    // Boxes that have parents get a connector lengthened by one box width plus
                    // ConnectorOffset.
                    connectorLength += BoxWidth + ConnectorOffset;
                }
                switch (box.Role)
                {
                    case ChartRole.Father:
                        {
                            // Vertical distance from the father's middle down to his child's
                            // middle. The line starts ConnectorWidth left of the father's box.
                            var top = box.BoxSponsor!.Top + box.BoxSponsor.Height / 2 - (box.Top + midheight);
                            AddConnectorLeftTop(box.Top + midheight, box.Left - ConnectorWidth, top, connectorLength);
                        }
                        break;
                    case ChartRole.Mother:
                        {
                            var sponsorMidHeight = box.BoxSponsor!.Height / 2;
                            // The mother sits below her child, so the line runs from the child's
                            // middle down to the mother's middle.
                            var bottom = box.Top + midheight - (box.BoxSponsor.Top + sponsorMidHeight);
                            AddConnectorLeftBottom(box.BoxSponsor.Top + sponsorMidHeight, box.Left - ConnectorWidth, bottom, connectorLength);
                        }
                        break;
                    default:
                        {
                            if (box.HasAncestors)
                            {
                                // Only a box with parents gets this stub, ConnectorOffset long, at
                                // mid-height on its right edge.
                                AddConnectorTop(box.Top + midheight, box.Left + BoxWidth, ConnectorOffset);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the fixed BoxHeight for the midpoint rather than each box's own height. Father
        /// lines run from the father's middle down to the top of the child box. Mother lines run
        /// from the child's bottom down to the mother's middle. Other roles get no connector.
        /// </summary>
        private void AddConnectorsToChartNarrow()
        {
            var midheight = BoxHeight / 2;
            for (int i = 0; i < chartPeople.Count; i++)
            {
                var box = chartPeople[i];
                switch (box.Role)
                {
                    case ChartRole.Father:
                        {
                            var top = box.BoxSponsor!.Top - box.Top - midheight;
                            AddConnectorLeftTop(box.Top + midheight, box.Left - ConnectorWidth, top, ConnectorWidth);
                        }
                        break;
                    case ChartRole.Mother:
                        {
                            var bottom = box.Top + midheight - (box.BoxSponsor!.Top + box.BoxSponsor.Height);
                            AddConnectorLeftBottom(box.BoxSponsor.Top + box.BoxSponsor.Height, box.Left - ConnectorWidth, bottom, ConnectorWidth);
                            break;
                        }
                }
            }
        }

        private void AddNavigationToChart()
        {
            if (!addOnChartLinks)
            {
                return;
            }
            // The vertical connector lies ConnectorWidth left of the box, so subtracting half a
            // button width as well centres the buttons on that line.
            var left = ConnectorWidth + NavigationButtonWidth / 2;
            for (int i = 0; i < chartPeople.Count; i++)
            {
                var box = chartPeople[i];
                switch (box.Role)
                {
                    case ChartRole.Father:
                        {
                            // Skip when the child box starts within the minimum gap below the
                            // father, since there is no room for buttons.
                            if (box.BoxSponsor!.Top <= box.Top + kNavigationMinimumVerticalGap)
                            {
                                break;
                            }
                            // The Down button sits just under the father box and targets the
                            // child. The Up button sits just above the child and targets the
                            // father.
                            AddNavigationLink(BoxChartNavigationDirection.Down, box.BoxSponsor, box.Top + box.Height + kNavigationVerticalSpacer, box.Left - left, "");
                            AddNavigationLink(BoxChartNavigationDirection.Up, box, box.BoxSponsor.Top - kNavigationVerticalSpacer - NavigationButtonHeight, box.Left - left, "");
                        }
                        break;
                    case ChartRole.Mother:
                        {
                            // Mirror of the father case: the mother lies below the child, so the
                            // gap is measured from the child's top.
                            if (box.Top <= box.BoxSponsor!.Top + kNavigationMinimumVerticalGap)
                            {
                                break;
                            }
                            AddNavigationLink(BoxChartNavigationDirection.Up, box.BoxSponsor, box.Top - kNavigationVerticalSpacer - NavigationButtonHeight, box.Left - left, "");
                            AddNavigationLink(BoxChartNavigationDirection.Down, box, box.BoxSponsor.Top + box.BoxSponsor.Height + kNavigationVerticalSpacer, box.Left - left, "");
                        }
                        break;
                }
            }
        }

        private void AddPeopleToChart()
        {
            foreach (var box in chartPeople)
            {
                AddPersonToChart(box, chartPeople.Counts);
            }
        }

        /// <summary>
        /// Recursive walk of the subject's ancestry. The key gains "0" on a father branch and "2"
        /// on a mother branch, and each stored key ends in "1". Sorting therefore places the
        /// father's line above the person and the mother's line below. Example: subject "1", father
        /// "01", father's father "001", father's mother "021", mother "21"; sorted order is 001,
        /// 01, 021, 1, 21.
        /// </summary>
        private void AddPerson(BoxPedigreePerson? sponsor, Person person, ChartRole role, int generation, string sortKey)
        {
            // The subject is generation 0, so a limit of 3 yields the subject, parents and
            // grandparents.
            if (generation >= generations)
            {
                return;
            }
            var sponsoredPerson = AddPersonToList(person, role, sponsor, generation, sortKey + "1");
            // Links the new box to its child's box so that layout, centring and connectors can
            // find the parents.
            if (sponsor != null)
            {
                if (role == ChartRole.Father)
                {
                    sponsor.FatherBox = sponsoredPerson;
                }
                else if (role == ChartRole.Mother)
                {
                    sponsor.MotherBox = sponsoredPerson;
                }
            }
            // Don't duplicate ancestors
            if (sponsoredPerson.IsDuplicate)
            {
                return;
            }
            var father = familyParticipants.GetParent(person.Father);
            if (IncludePerson(father))
            {
                AddPerson(sponsoredPerson, father!, ChartRole.Father, generation + 1, sortKey + "0");
            }
            var mother = familyParticipants.GetParent(person.Mother);
            if (IncludePerson(mother))
            {
                AddPerson(sponsoredPerson, mother!, ChartRole.Mother, generation + 1, sortKey + "2");
            }
        }

        /// <summary>
        /// The initial row is the insertion index and the column is the generation;
        /// AssignCoordinates replaces both. The image is attached before GetBoxDimensions so the
        /// size can account for it.
        /// </summary>
        private BoxPedigreePerson AddPersonToList(Person person, ChartRole chartRole, BoxPedigreePerson? sponsor, int generation, string sortKey)
        {
            var pedigreePerson = new BoxPedigreePerson(person, chartRole, sponsor, generation, chartPeople.Count, generation, sortKey);
            if (IncludeImages)
            {
                pedigreePerson.ImageExhibit = _oc.ExhibitsHandler.GetPrimaryImage(person);
            }
            (pedigreePerson.Width, pedigreePerson.Height) = GetBoxDimensions(pedigreePerson);
            chartPeople.Add(this, pedigreePerson);
            AddPersonReference(person, pedigreePerson.Anchor, chartRole);
            return pedigreePerson;
        }

        /// <summary>
        /// Reads the trailing entries one past the last row and column, which hold the total height
        /// and width including padding. Also writes those figures as an HTML comment into the
        /// current Html builder.
        /// </summary>
        private Size GetChartPixelSize(BoxChartSize chartSize)
        {
            var height = rowOffsets![chartSize.Rows];
            var width = colOffsets![chartSize.Columns];
            Html.Comment("rows={0}, cols={1}, height={2}, width={3}"
                , chartSize.Rows.ToString(), chartSize.Columns.ToString()
                , height.ToString(), width.ToString());
            return new Size(width, height);
        }

        /// <summary>
        /// The first box with an image sets BoxWidth, and then every box gets that width so that
        /// columns line up. Without any images, the computed widths stay as they are.
        /// </summary>
        private void AdjustBoxSizes()
        {
            bool foundWideBox = false;
            foreach (BoxPedigreePerson bpcp in chartPeople)
            {
                if (bpcp.HasImage)
                {
                    foundWideBox = true;
                    BoxWidth = bpcp.Width;
                    break;
                }
            }
            if (foundWideBox)
            {
                foreach (BoxPedigreePerson bpcp in chartPeople)
                {
                    bpcp.Width = BoxWidth;
                }
            }
        }

        /// <summary>
        /// Sorting must come first, because both layouts assign rows in list order and the wide one
        /// copies rows from boxes earlier in the list.
        /// </summary>
        private BoxChartSize AssignCoordinates()
        {
            chartPeople.Sort(PedigreeSort);
            BoxChartSize chartSize;
            if (connectorsOnRight)
            {
                chartSize = AssignRowAndColumnWide();
                AssignRowAndColumnOffsetsWide(chartSize);
            }
            else
            {
                chartSize = AssignRowAndColumnNarrow();
                AssignRowAndColumnOffsetsNarrow(chartSize);
            }
            return chartSize;
        }

        /// <summary>
        /// Starts with uniform row heights. It then sweeps the columns right to left and grows any
        /// row whose box would run into the next occupied row in its column. Boxes are then placed
        /// from the offsets, and each child is re-centred against its parents.
        /// </summary>
        private void AssignRowAndColumnOffsetsWide(BoxChartSize chartSize)
        {
            var personGrid = GetPersonGrid(chartSize);
            var rowHeights = GetDefaultRowHeights(chartSize);
            rowOffsets = new int[chartSize.Rows + 1];
            UpdateRowOffsets(rowHeights);
            colOffsets = new int[chartSize.Columns + 1];
            SetColumnOffsets(chartSize);
            // Work right to left
            for (int col = chartSize.Columns - 1; col >= 0; col--)
            {
                AdjustRowHeights(personGrid, rowHeights, col);
            }
            ConvertCoordinates();
            CenterChildBoxes(chartSize, personGrid);
        }

        /// <summary>
        /// Checks each box in one column against the top of the next occupied row below it, or
        /// against the chart bottom. Example: offset 8, Height 90 and RowLeading 10 give a bottom
        /// of 108. If the next top is 68, delta is -40, so that row grows by 40. All offsets are
        /// recomputed at once, so later checks see the shift.
        /// </summary>
        private void AdjustRowHeights(BoxPedigreePerson[,] grid, int[] rowHeights, int columnIndex)
        {
            for (int rows = rowHeights.Length - 1, row = 0; row < rows; row++)
            {
                var person = grid[row, columnIndex];
                if (person == null)
                {
                    continue;
                }
                var boxBottom = rowOffsets![row] + person.Height + RowLeading;
                var nextTop = GetNextTop(grid, columnIndex, rows, row + 1);
                var delta = nextTop - boxBottom;
                if (delta < 0)
                {
                    rowHeights[row] += Math.Abs(delta);
                    UpdateRowOffsets(rowHeights);
                }
            }
        }

        /// <summary>
        /// Returns the top of the first occupied row at or after nextRow in this column. If none is
        /// found, it falls back to the trailing entry, which is the chart bottom.
        /// </summary>
        private int GetNextTop(BoxPedigreePerson[,] grid, int column, int rows, int nextRow)
        {
            for (int row = nextRow; row < rows; row++)
            {
                if (grid[row, column] != null)
                {
                    return rowOffsets![row];
                }
            }
            return rowOffsets![rows];
        }

        /// <summary>
        /// Cells without a box stay null, and the sweeps skip them.
        /// </summary>
        private BoxPedigreePerson[,] GetPersonGrid(BoxChartSize chartSize)
        {
            var grid = new BoxPedigreePerson[chartSize.Rows, chartSize.Columns];
            foreach (var box in chartPeople)
            {
                grid[box.Row, box.Column] = box;
            }
            return grid;
        }

        /// <summary>
        /// Has one extra entry so that the trailing offset, the chart bottom, is computed too.
        /// </summary>
        private int[] GetDefaultRowHeights(BoxChartSize chartSize)
        {
            var rowHeights = new int[chartSize.Rows + 1];
            for (int r = 0; r < chartSize.Rows + 1; r++)
            {
                rowHeights[r] = RowHeight;
            }
            return rowHeights;
        }

        /// <summary>
        /// Running sum starting at Padding. The trailing entry then gets Padding minus RowLeading
        /// added, which replaces the last row's leading with bottom padding. Example: Padding 8,
        /// three heights of 60 and RowLeading 10 give offsets 8, 68 and 128+8-10=126.
        /// </summary>
        private void UpdateRowOffsets(int[] rowHeights)
        {
            var top = Padding;
            for (int r = 0; r < rowHeights.Length; r++)
            {
                rowOffsets![r] = top;
                top += rowHeights[r];
            }
            rowOffsets![rowHeights.Length - 1] += Padding - RowLeading;
        }

        /// <summary>
        /// Each column's step is the widest box in that column plus ConnectorOffset and
        /// ConnectorWidth. The last entry is overwritten so the chart ends at the last column's
        /// right edge plus Padding, instead of adding a further connector gap.
        /// </summary>
        private void SetColumnOffsets(BoxChartSize chartSize)
        {
            var colWidths = new int[chartSize.Columns + 1];
            foreach (var box in chartPeople)
            {
                if (box.Width > colWidths[box.Column])
                {
                    colWidths[box.Column] = box.Width;
                }
            }
            colOffsets = new int[chartSize.Columns + 1];
            var left = Padding;
            for (int c = 0; c < colOffsets.Length; c++)
            {
                colOffsets[c] = left;
                left += (ConnectorOffset + ConnectorWidth + colWidths[c]);
            }
            colOffsets[chartSize.Columns] = colOffsets[chartSize.Columns - 1] + colWidths[chartSize.Columns - 1] + Padding;
        }

        /// <summary>
        /// Walks the boxes in sort order, so a father's row is always set before the row of anyone
        /// who copies it. A person whose father is drawn shares that father's row. A mother without
        /// a drawn father shares her child's row only when the child has no drawn father. Everyone
        /// else takes a new row. Example with three generations: father's father, father and
        /// subject share row 0; father's mother gets row 1; mother's father and mother share row 2;
        /// mother's mother gets row 3.
        /// </summary>
        private BoxChartSize AssignRowAndColumnWide()
        {
            int maxCol = 0;
            int row = 0;
            for (int i = 0; i < chartPeople.Count; i++)
            {
                var box = chartPeople[i];
                box.Column = box.Generation;
                if (box.Generation > maxCol)
                {
                    maxCol = box.Generation;
                }
                if (box.Role == ChartRole.Father && box.FatherBox != null)
                {
                    // Setting mother box to use father's starting y is not necessary, but it helps with debugging
                    box.Row = box.FatherBox.Row;
                }
                else if (box.Role == ChartRole.Mother && box.FatherBox != null)
                {
                    box.Row = box.FatherBox.Row;
                }
                else if (box.Role == ChartRole.Mother && (box.BoxSponsor as BoxPedigreePerson)!.FatherBox == null)
                {
                    // No height increase to apply
                    box.Row = box.BoxSponsor.Row;
                }
                else if (box.Role == ChartRole.Subject && box.FatherBox != null)
                {
                    box.Row = box.FatherBox.Row;
                }
                else
                {
                    box.Row = row++;
                }
            }
            // Rows is the number of new rows handed out; columns is the deepest generation plus
            // one.
            return new BoxChartSize(row, maxCol + 1);
        }

        /// <summary>
        /// Runs right to left, so the parents, which are further right, already have their final
        /// Top when their child is centred. With both parents, the child is centred on the span
        /// from the father's top to the mother's bottom. Example: father Top 8 and mother Top 140
        /// with Height 50 give a span of 182, so a child of Height 50 gets Top 8 + 66 = 74.
        /// </summary>
        private static void CenterChildBoxes(BoxChartSize chartSize, BoxPedigreePerson[,] grid)
        {
            for (int col = chartSize.Columns - 1; col >= 0; col--)
            {
                for (int row = 0; row < chartSize.Rows; row++)
                {
                    var person = grid[row, col];
                    if (person == null)
                    {
                        continue;
                    }
                    if (person.FatherBox != null && person.MotherBox != null)
                    {
                        // Center - looking for overlap
                        int totalHeight = person.MotherBox.Top + person.MotherBox.Height - person.FatherBox.Top;
                        if (totalHeight >= person.Height)
                        {
                            int distance = (totalHeight - person.Height) / 2;
                            person.Top = person.FatherBox.Top + distance;
                        }
                        else
                        {
                            // A child taller than the span is shifted up by half the excess, so it
                            // still straddles the span.
                            int distance = (person.Height - totalHeight) / 2;
                            person.Top = person.FatherBox.Top - distance;
                        }
                    }
                    else if (person.FatherBox != null)
                    {
                        // Center
                        int totalHeight = person.FatherBox.Height;
                        if (totalHeight >= person.Height)
                        {
                            int distance = (totalHeight - person.Height) / 2;
                            person.Top = person.FatherBox.Top + distance;
                        }
                        else
                        {
                            int distance = (person.Height - totalHeight) / 2;
                            person.Top = person.FatherBox.Top - distance;
                        }
                    }
                    else if (person.MotherBox != null)
                    {
                        // Center
                        int totalHeight = person.MotherBox.Height;
                        if (totalHeight >= person.Height)
                        {
                            int distance = (totalHeight - person.Height) / 2;
                            person.Top = person.MotherBox.Top + distance;
                        }
                        else
                        {
                            int distance = (person.Height - totalHeight) / 2;
                            person.Top = person.MotherBox.Top - distance;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each array first holds a size per index and is then turned into running offsets. Each
        /// row holds one box, so its size is that box's height plus RowLeading. Columns advance
        /// only by ConnectorOffset plus ConnectorWidth, so each generation is indented under the
        /// previous one rather than placed beside it.
        /// </summary>
        private void AssignRowAndColumnOffsetsNarrow(BoxChartSize chartSize)
        {
            rowOffsets = new int[chartSize.Rows + 1];
            colOffsets = new int[chartSize.Columns + 1];
            foreach (var box in chartPeople)
            {
                rowOffsets[box.Row] = box.Height + RowLeading;
                if (box.Width > colOffsets[box.Column])
                {
                    colOffsets[box.Column] = box.Width;
                }
            }
            var top = Padding;
            for (int r = 0; r < rowOffsets.Length; r++)
            {
                var heightRow = rowOffsets[r];
                rowOffsets[r] = top;
                top += heightRow;
            }
            // top already includes every row, so the trailing entry becomes bottom padding in
            // place of the last row's leading.
            rowOffsets[chartSize.Rows] = Padding + top - RowLeading;
            // Width of the widest box in the last column, read before the array is overwritten
            // with offsets. It sets the chart's total width.
            var colWidth = colOffsets[chartSize.Columns - 1];
            var left = Padding;
            for (int c = 0; c < colOffsets.Length; c++)
            {
                colOffsets[c] = left;
                left += (ConnectorOffset + ConnectorWidth);
            }
            colOffsets[chartSize.Columns] = colOffsets[chartSize.Columns - 1] + colWidth + Padding;
            ConvertCoordinates();
        }

        /// <summary>
        /// Every box gets its own row in sort order, so the row count equals the box count.
        /// </summary>
        private BoxChartSize AssignRowAndColumnNarrow()
        {
            int maxCol = 0;
            for (int i = 0; i < chartPeople.Count; i++)
            {
                var box = chartPeople[i];
                box.Row = i;
                box.Column = box.Generation;
                if (box.Generation > maxCol)
                {
                    maxCol = box.Generation;
                }
            }
            return new BoxChartSize(chartPeople.Count, maxCol + 1);
        }

        /// <summary>
        /// Orders boxes by the keys built in AddPerson.
        /// </summary>
        private int PedigreeSort(BoxPedigreePerson x, BoxPedigreePerson y)
        {
            return x.SortKey.CompareTo(y.SortKey);
        }

        /// <summary>
        /// Must run after the offset arrays are final. In the wide layout, CenterChildBoxes then
        /// moves Top again.
        /// </summary>
        private void ConvertCoordinates()
        {
            foreach (var person in chartPeople)
            {
                person.Top = rowOffsets![person.Row];
                person.Left = colOffsets![person.Column];
            }
        }

        /// <summary>
        /// Writes a style block scoped to this chart's element id, so the box and image sizes apply
        /// only inside this chart. It uses BoxWidth after AdjustBoxSizes and is appended to the
        /// page head.
        /// </summary>
        private void AdjustPage()
        {
            var inline = new StringBuilder();
            inline.Append("<style>");
            inline.Append($"#c{HtmlID} .{"gs-c-box"}{{");
            inline.Append($"height:{BoxHeight}px; width:{BoxWidth}px;");
            inline.Append('}');
            inline.Append($"#c{HtmlID} .{"gs-c-box"}-img{{");
            inline.Append($"height:{BoxHeightWithImage}px; width:{BoxWidthWithImage}px;");
            inline.Append('}');
            (int maxWidth, int maxHeight) = GetMaximumImageDimensions();
            inline.Append($"#c{HtmlID} .{"gs-c-box"}-img .gs-img-{ImageAlignment} img{{");
            inline.Append($"max-height:{maxHeight}px; max-width:{maxWidth}px;");
            inline.Append('}');
            inline.Append("</style>");
            Page.ExtraHead += inline.ToString();
        }

        /// <summary>
        /// Must run before AddPerson, because it picks the subject and creates the people list. Any
        /// connector-style value other than "right" selects the narrow layout.
        /// </summary>
        private void InitializePedigreeChart()
        {
            subject = GetPerson(_valueElement, "chart.subject");
            title = UserItem.TitlePersonSubstitution(title, subject);
            chartPeople = new ChartPeople<BoxPedigreePerson>
            {
                SuppressDuplicates = suppressDuplicates
            };
            connectorsOnRight = _pc.File.GetValueString(_valueElement, "item-box-ped-chart.connector-style").Equals("right");
            InitializeGeometry();
        }

        /// <summary>
        /// RowHeight and ColumnWidth are derived from the loaded geometry, so LoadBoxChartValues
        /// must come first.
        /// </summary>
        private void InitializeGeometry()
        {
            InitializeLabels("subject", "mother", "father", "spouse");
            LoadBoxChartValues("item-box-geometry");
            RowHeight = BoxHeight + RowLeading;
            Padding = 8;
            ColumnWidth = ConnectorOffset + ConnectorWidth + BoxWidth;
            SetBoxWithImageDimensions();
        }
    }
}
