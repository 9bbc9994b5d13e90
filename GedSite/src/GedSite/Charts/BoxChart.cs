using System;
using System.Text;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;

using GedSite.ExhibitHandlers;


namespace GedSite.Charts
{
	/// <summary>
	/// Base for charts drawn as absolutely positioned boxes inside one frame div: loads box
	/// geometry from configuration, sizes boxes with or without a portrait, and writes boxes,
	/// connectors, navigation links and the legend into Html.
	/// </summary>
	abstract class BoxChart : Chart
	{
		#region Constants
		
		private const int kNavigationButtonSize = 16;
		
		/// <summary>
		/// Used to centre a navigation button on a box corner; with a 16 pixel button this is 8.
		/// </summary>
		private const int kNavigationHalfButtonSize = kNavigationButtonSize / 2;
		
		/// <summary>
		/// Minimum vertical gap allowed between top attributes and the related duplicate location
		/// </summary>
		protected const int kNavigationMinimumVerticalGap = kNavigationButtonSize * 5 * 5;

		/// <summary>
		/// Vertical gap between top attributes and the related duplicate location
		/// </summary>
		protected const int kNavigationVerticalSpacer = kNavigationButtonSize / 2;

		/// <summary>
		/// Image margin top, right, bottom and left.
		/// </summary>
		protected const int kImageMargin = 4;
		
		/// <summary>
		/// Image border width.
		/// </summary>
		private const int kImageBorder = 1;
		
		/// <summary>
		/// Image maximum width; ImageContainer must be large enough to support acceptable image max width
		/// </summary>
		private const int kImageWidth = 100;

		/// <summary>
		/// Image maximum height; ImageContainer must be large enough to support acceptable image max height
		/// </summary>
		private const int kImageHeight = 125;

		/// <summary>
		/// Image container width; image container must be large enough to support acceptable image size
		/// </summary>
		private const int kImageContainerWidth = kImageBorder + kImageWidth + kImageBorder;

		/// <summary>
		/// Image container height; image container must be large enough to support acceptable image size
		/// </summary>
		private const int kImageContainerHeight = kImageBorder + kImageHeight + kImageBorder;
		
		#endregion


		#region Properties


		/// <summary>
		/// Primary image handler for subject and spouse Person objects
		/// </summary>
		protected PrimaryImage primaryImage;


		/// <summary>
		/// Box padding top, right, bottom and left.
		/// </summary>
		public CssPadding BoxPadding { get; protected set; } = null!;


		/// <summary>
		/// Box border width.
		/// </summary>
		public int BoxBorderWidth { get; protected set; }


		/// <summary>
		/// The width of a chart box.
		/// </summary>
		public int BoxWidth { get; protected set; }


		/// <summary>
		/// The width of a chart box including images.
		/// </summary>
		public int BoxWidthWithImage { get; protected set; }


		/// <summary>
		/// The height of a chart box.
		/// </summary>
		public int BoxHeight { get; protected set; }


		/// <summary>
		/// The height of a chart box including images.
		/// </summary>
		public int BoxHeightWithImage { get; protected set; }


		/// <summary>
		/// Vertical space between generations. Set once; Never changed.
		/// This value never changes once set.
		/// Used to compute ColumnWidth.
		/// </summary>
		public int RowLeading { get; protected set; }


		/// <summary>
		/// The horizontal distance from the edge of a chart box (e.g., BoxWidth) to the edge
		/// of a connector (e.g., ConnectorOffset).
		/// ConnectorWidth must be less than ConnectorOffset.
		/// This value never changes once set.
		/// Used to compute ColumnWidth.
		/// </summary>
		public int ConnectorOffset { get; protected set; }


		/// <summary>
		/// The width of a connector, the distance from its left edge until its righ edge.
		/// Note that it is assumed that connectorWidth is less than connectorOffset.
		/// This value never changes once set.
		/// Used to compute ConnectorOffset and ColumnWidth.
		/// </summary>
		public int ConnectorWidth { get; protected set; }


		/// <summary>
		/// Chart padding.
		/// </summary>
		public int Padding { get; protected set; }


		/// <summary>
		/// The width of a column is the result of the above configurable values; never changes once set
		/// Used to compute left to position chart boxes and connectors
		/// </summary>
		public int ColumnWidth { get; protected set; }


		/// <summary>
		/// Height of each row; never changed once set.
		/// Used to compute top to position chart boxes and connectors.
		/// </summary>
		public int RowHeight { get; protected set; }


		/// <summary>
		/// Indicates whether this chart will include images.
		/// </summary>
		public bool IncludeImages { get; protected set; }


		/// <summary>
		/// Indicates the position of any images on the chart.
		/// Values: left, top, right or bottom
		/// </summary>
		public string ImageAlignment { get; private set; } = null!;


		/// <summary>
		/// Height of each navigation link
		/// </summary>
		public int NavigationButtonHeight
		{
			get { return kNavigationButtonSize; }
		}
		
		
		/// <summary>
		/// Width of each navigation link
		/// </summary>
		public int NavigationButtonWidth
		{
			get { return kNavigationButtonSize; }
		}
		
		
		#endregion


		#region Constructor
		
		
		public BoxChart(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
		{
			
		}
		
		
		#endregion
		
		
		#region Add Common Element Markups


		/// <summary>
		/// Opens the chart with a div whose class is populated from any chart types (e.g., "gs-cb-us gs-cb-m")
		/// followed by any CSS defined by configuration
		/// </summary>
		/// <param name="chartTypeClass">Rooted CSS class name(s) (e.g., "gs-cb-us"), may be 'formatted' like "gs-cb {0}".</param>
		/// <param name="height">Pixel height of this div.</param>
		/// <param name="width">Pixel width of this div.</param>
		protected void ChartOpen(string chartTypeClass, int height, int width)
		{
			Html
				.TagOpenStart("div")
				.AttributeStart("id", "c")
					.Append(HtmlID)
				.AttributeEnd()
				.AttributeClass("gs-cf", chartTypeClass, cssClass)
				.AttributeStyle(GetFrameHeightAndWidth(height, width))
				.TagOpenEnd()
				.AppendLine();
		}
		
		
		/// <summary>
		/// Produces the inline style of the frame, e.g. height 300 and width 640 give
		/// "height:300px;width:640px".
		/// </summary>
		private static string GetFrameHeightAndWidth(int height, int width)
		{
			return $"height:{height}px;width:{width}px";
		}
		
		
		/// <summary>
		/// Assumes an open chart div, closes that div
		/// </summary>
		protected void ChartClose()
		{
			Html.TagClose();
		}
		

		/// <summary>
		/// Writes an empty div whose inline style holds only the dimensions that are zero or more;
		/// pass a negative value to leave top, left, height or width to the CSS class.
		/// </summary>
		protected void AddConnector(string connectorCssClass, int top, int left, int height, int width)
		{
			// The style values are appended straight to the underlying builder between
			// AttributeStart and AttributeEnd, so this order of calls must be kept.
			var sb = Html.StringBuilder;
			
			Html
				.TagOpenStart("div")
				.AttributeClass(connectorCssClass)
				.AttributeStart("style", "");

			if (top >= 0)
			{
				sb.Append("top:").Append(top).Append("px;");
			}
			
			if (left >= 0)
			{
				sb.Append("left:").Append(left).Append("px;");
			}
			
			if (height >= 0)
			{
				sb.Append("height:").Append(height).Append("px;");
			}
			
			if (width >= 0)
			{
				sb.Append("width:").Append(width).Append("px;");
			}
			
			Html
				.AttributeEnd()
				.TagOpenEnd()
				.TagClose();
		}
		
		
		protected void AddConnectorLeft(int top, int left, int height)
		{
			// A left connector is a vertical line one pixel wide.
			AddConnector("gs-c-cl", top, left, height, 1);
		}


		protected void AddConnectorLeftBottom(int top, int left, int height, int width)
		{
			AddConnector("gs-c-clb", top, left, height, width);
		}
		

		protected void AddConnectorLeftTop(int top, int left, int height, int width)
		{
			AddConnector("gs-c-ctl", top, left, height, width);
		}

		
		protected void AddConnectorRightTop(int top, int right, int height, int width)
		{
			// The caller gives the right edge, so left is derived: right 200 and width 30 place
			// the connector at left 170.
			AddConnector("gs-c-ctr", top, right - width, height, width);
		}
		
		
		/// <summary>
		/// A top connector is a horizontal line one pixel high and shares the top-right CSS class.
		/// </summary>
		protected void AddConnectorTop(int top, int left, int width)
		{
			AddConnector("gs-c-ctr", top, left, 1, width);
		}
		

		/// <summary>
		/// The href targets the id written for each box in AddPersonToChart, "a{HtmlID}-{Anchor}",
		/// so both formats must stay in step.
		/// </summary>
		protected void AddNavigationLink(BoxChartNavigationDirection direction, ChartPerson person,
		                                 int top, int left, string cssClass = "")
		{
			var style = $"top:{top}px;left:{left}px";
			string href = $"#a{HtmlID}-{person.Anchor}";
			Html
				.TagOpenStart("a")
				.AttributeStart("class", direction == BoxChartNavigationDirection.Down ? "gs-c-nav-dn" : "gs-c-nav-up")
				.AttributeEnd(cssClass, " ")
				.AttributeStyle(style)
				.AttributeTitle("")
				.Attribute("href", href)
				.TagOpenEnd()
				.TagClose();
		}


		/// <summary>
		/// Places the link centred on the top-right corner of a duplicate box, pointing to the box
		/// of the person it duplicates; requires Duplicate to be set.
		/// </summary>
		protected void AddDuplicateNavigation(BoxChartPerson chartPerson)
		{
			AddNavigationLink
			(
				BoxChartNavigationDirection.Up,
				chartPerson.Duplicate!,
				chartPerson.Top - kNavigationHalfButtonSize,
				chartPerson.Left + chartPerson.Width - kNavigationHalfButtonSize,
				"gs-c-nav-dup"
			);
		}


		/// <summary>
		/// Small marker denoting Person is original link, non-duplicate, source.
		/// </summary>
		/// <param name="chartPerson"></param>
		protected void AddOriginalMarker(BoxChartPerson chartPerson)
		{
			// Positions are relative to the box, putting the marker 2 pixels in from its
			// bottom-right corner; with height 60 and a 16 pixel button, top is 42.
			int top = chartPerson.Height - NavigationButtonHeight - 2;
			int left = chartPerson.Width - NavigationButtonWidth - 2;
			string style = $"top:{top}px;left:{left}px";
			Html
				.TagOpenStart("div")
				.AttributeClass("gs-c-original")
				.AttributeTitle("")
				.AttributeStyle(style)
				.TagOpenEnd()
				.TagClose();
		}


		/// <summary>
		/// Small marker denoting Person is original link, non-duplicate, source.
		/// </summary>
		/// <param name="chartPerson"></param>
		protected void AddOriginalMarker(BoxRelationsPerson chartPerson)
		{
			// For a relations person the marker sits at the left edge, above the partner's box
			// when there is one, otherwise 2 pixels above the box's own bottom.
			int top = chartPerson.Height - NavigationButtonHeight - 2;
			if (chartPerson.Partner != null)
			{ // Use partner Top when there is a partner.
				top = chartPerson.Partner.Top - NavigationButtonHeight - 2;
			}
			string style = $"top:{top}px;left:0px";
			Html
				.TagOpenStart("div")
				.AttributeClass("gs-c-original")
				.AttributeTitle("")
				.AttributeStyle(style)
				.TagOpenEnd()
				.TagClose();
		}


		#endregion


		/// <summary>
		/// Writes the legend only when accent or person entries were produced: they are first
		/// rendered into a scratch builder so the enclosing list, title and subject entries are
		/// skipped when both are empty.
		/// </summary>
		protected void AddLegend(LegendPosition position, ChartPeopleCounts counts)
		{
			HtmlBuilder saveHtml = Html;
		
			try
			{
				HtmlBuilder localHtml = new HtmlBuilder();
	
				// Html is swapped so the helpers write into the scratch builder; the finally block
				// restores it even if a helper throws.
				Html = localHtml;
				AddAccentLegend(position);
				AddPersonLegend(position, counts);
				if (localHtml.Length > 0)
				{
					Html = saveHtml;
					Html
						.TagOpenStart("ul")
							.AttributeStart("class", "gs-c-legend")
								.AttributeEnd(position == LegendPosition.Top ? "gs-c-legend-top" : "gs-c-legend-bottom", " ")
							.TagOpenEnd();
					LegendWriter.AddLegendBox(Html, _pc, labelLegend, "gs-c-legend-title", -1);
					LegendWriter.AddLegendBox(Html, _pc, labelSubject, "gs-c-subject", counts.CountOfSubjects);
					// Entries are appended after the title and subject, so accent and person
					// entries follow them in the legend.
					Html.Append(localHtml.StringBuilder);
					Html.TagClose();
				}
			}
			finally
			{
				Html = saveHtml;
			}
		}


		private void AddAccentLegend(LegendPosition position)
		{
			LegendWriter.AddAccentLegend(Html, _pc, position, _accentItems, accentLegend);
		}
	

		private void AddPersonLegend(LegendPosition position, ChartPeopleCounts counts)
		{
			AddPersonLegend(Html, _pc, position, personLegend, counts);
		}
	

		private void AddPersonLegend(HtmlBuilder html, PropertiesContext pc, LegendPosition position, string personLegend,
		                             ChartPeopleCounts counts)
		{
			// Nothing is written when the person legend is not shown at this position, which
			// leaves the scratch builder empty if accents are also absent.
			if (!LegendWriter.ShowLegend(position, personLegend))
			{
				return;
			}
			
			LegendWriter.AddLegendBox(html, pc, labelFemale, "gs-c-gf", counts.CountOfFemales);
			LegendWriter.AddLegendBox(html, pc, labelMale, "gs-c-gm", counts.CountOfMales);
			LegendWriter.AddLegendBox(html, pc, labelUnknown, "gs-c-gu", counts.CountOfUnknownGender);
			
			LegendWriter.AddLegendBox(html, pc, labelSpouse, "gs-c-spouse", counts.CountOfSpouses);
			LegendWriter.AddLegendBox(html, pc, labelDuplicate, "gs-c-dup", counts.CountOfDuplicates);
		}
	

		#region Box Chart Support
		
		
		/// <summary>
		/// Reads box geometry from the given configuration group and creates the image handler only
		/// when images are enabled; primaryImage stays unset otherwise, so image output depends on
		/// IncludeImages.
		/// </summary>
		protected void LoadBoxChartValues(string groupKey = "item-box-geometry")
		{
			BoxBorderWidth = _pc.File.GetValueInt("styles-chart-box.border-width");
			// Padding of 4 on each side applies when the chart box style gives none.
			var defaultCssPadding = new CssPadding(4, 4, 4, 4);
			BoxPadding = _pc.File.GetCssPadding("styles-chart-box", defaultCssPadding);
			BoxWidth = _pc.File.GetValueInt(_valueElement, groupKey, "width");
			BoxHeight = _pc.File.GetValueInt(_valueElement, groupKey, "height");
			RowLeading = _pc.File.GetValueInt(_valueElement, groupKey, "row-leading");
			ConnectorOffset = _pc.File.GetValueInt(_valueElement, groupKey, "connector-offset");
			ConnectorWidth = _pc.File.GetValueInt(_valueElement, groupKey, "connector-width");
			IncludeImages = _pc.File.GetValueBoolean(_valueElement, "chart.include-images");
			ImageAlignment = _pc.File.GetValueString(_valueElement, "chart.image-alignment");
			if (IncludeImages)
			{
				primaryImage = new PrimaryImage(_oc)
				{
					Alignment = ImageAlignment,
					CssClass = "gs-img",
					Height = kImageHeight,
					Width = kImageWidth
				};
			}
		}
		
		/// <summary>
		/// Computes BoxWidthWithImage and BoxHeightWithImage which are updated in support of images.
		/// This method is valid only after ImageAlignment has been loaded.
		/// </summary>
		protected void SetBoxWithImageDimensions()
		{
			(int imageWidth, int imageHeight) = GetImageContainerDimensions();

			// Any alignment other than top or bottom is treated as left or right.
			switch(ImageAlignment)
			{
				case "top":
				case "bottom":
					// Box width is larger of BoxWidth or image container width + padding + border
					BoxWidthWithImage = Math.Max(BoxWidth,
						imageWidth + BoxPadding.Left + BoxPadding.Right + (BoxBorderWidth * 2));
					// Image above or below the name: height grows by the container and margin.
					// With BoxHeight 60 this is 60 + 127 + 4 = 191.
					BoxHeightWithImage = BoxHeight + imageHeight + kImageMargin;
					break;
				default: // left | right
					// Image beside the name: width grows by the container and margin. With
					// BoxWidth 150 this is 150 + 102 + 4 = 256.
					BoxWidthWithImage = BoxWidth + imageWidth + kImageMargin;
					// Height must still fit the image container inside padding and border; with
					// padding 4 and border 1 this is max(BoxHeight, 127 + 8 + 2 = 137).
					BoxHeightWithImage = Math.Max(BoxHeight,
						imageHeight + BoxPadding.Top + BoxPadding.Bottom + (BoxBorderWidth * 2));
					break;
			}
		}
		
		
		/// <summary>
		/// Static dimensions of the 'img-container' div that always holds the primary image if the option is turned on.
		/// </summary>
		/// <returns>Width and height of image container</returns>
		protected static (int width, int height) GetImageContainerDimensions()
		{
			// Container sizes include a one pixel border on each side: 102 by 127.
			return (kImageContainerWidth, kImageContainerHeight);
		}
		
		
		protected static (int width, int height) GetMaximumImageDimensions()
		{
			return (kImageWidth, kImageHeight);
		}
		
		
		/// <summary>
		/// Returns the width and height of this chart person; accounting for images as necessary.
		/// </summary>
		/// <param name="cp">A ChartPerson</param>
		/// <returns>(width, height)</returns>
		protected (int width, int height) GetBoxDimensions(BoxChartPerson cp)
		{
			if (cp.HasImage)
			{
				return (BoxWidthWithImage, BoxHeightWithImage);
			}
			else
			{
				return (BoxWidth, BoxHeight);
			}
		}
		
		/// <summary>
		/// Writes one person's box: name link, optional lifespan, overlay text and image, then the
		/// original marker, then the duplicate link, which lies outside the box div so it can
		/// straddle the box corner.
		/// </summary>
		protected void AddPersonToChart(BoxChartPerson cp, ChartPeopleCounts chartPeopleCounts)
		{
			string lifespan = string.Empty;
			string tip = string.Empty;
			string title = string.Empty;
			string itemClass = string.Empty;
			string imageContent = string.Empty;
			if (cp.Person != null)
			{
				// People hidden by the chart filter keep their name and image but get no lifespan
				// or dates in the tooltip.
				if (_oc.PersonFilter.ShowPersonByArea(cp.Person, PersonFilterArea.Charts))
				{
					if (showLifespan)
					{
						// Spouses show the marriage date in the lifespan only when
						// includeMarriageDate is set; everyone else shows birth and death only.
						if ((cp.Role != ChartRole.Spouse) || !includeMarriageDate)
						{
							lifespan = lifespanFormat.Format(cp.Person.Birth, cp.Person.Death);
						}
						else
						{
							lifespan = lifespanFormat.Format(cp.Person.Birth, cp.Marriage, cp.Person.Death);
						}
					}
					tip = tipLifespanFormat.Format(cp.Person.Birth, cp.Marriage, cp.Person.Death);
				}

				title = FormatNameForTip(cp.Person.Name, tip);
				if (cp.HasImage)
				{
					itemClass = "gs-c-box-img";
					imageContent = primaryImage.GetImageHtml(cp.Person, cp.ImageExhibit);
				}
			}

			string accentClass = _accentItems.GetAccentClass(cp.Person);
			// An accented person has its gender, spouse and duplicate counts adjusted by -1, as
			// the accent legend accounts for them.
			if (accentClass.Length > 0)
			{
				chartPeopleCounts.AdjustCounts(this, cp.Person, cp.Role, -1);
			}

			Html
				.TagOpenStart("div")
					.Attribute("id", $"a{HtmlID}-{cp.Anchor}")
					.AttributeStart("class", "gs-c-box")
						.AttributeAdd(itemClass)
						.AttributeAdd(GetItemClass(cp))
						.AttributeAdd(accentClass)
					.AttributeEnd()
					.AttributeStyle(GetBoxPositionAttributes(cp))
					.AttributeTitle(title)
				.TagOpenEnd();
			
			if (cp.Person != null)
			{
				// The image goes before the name for every alignment except bottom, where it is
				// written after the overlay; the CSS handles left and right placement.
				if (!ImageAlignment.Equals("bottom"))
				{
					Html.Append(imageContent);
				}
				Html
					.Append(GetLinkedName(cp.Person, nameFormatter));

				if (!string.IsNullOrEmpty(lifespan))
				{
					Html
						.TagOpenStart("div")
							.AttributeClass("cdt")
						.TagOpenEnd()
							.Append(lifespan)
						.TagClose();
				}
				
				if (overlay != null)
				{
					string content = overlay.GetValue(cp.Person, cp.Role);
					if (!content.IsNullOrEmpty())
					{
						Html
							.TagOpenStart("div")
								.AttributeClass("cov")
							.TagOpenEnd()
								.Append(content)
							.TagClose();
					}
				}
				
				if (ImageAlignment.Equals("bottom"))
				{
					Html.Append(imageContent);
				}
			}
			else
			{
				// A box without a person shows only a question mark.
				Html.Append('?');
			}
			
			if (cp.IsOriginal)
			{
				 AddOriginalMarker(cp);
			}
			
			Html.TagClose();

			if (cp.IsDuplicate)
			{
				AddDuplicateNavigation(cp);
			}
		}

		/// <summary>
		/// Returns a string with inline CSS of a ChartPerson box position.
		/// </summary>
		/// <param name="chartPerson">ChartPerson object</param>
		/// <returns>String with inline CSS.</returns>
		private static string GetBoxPositionAttributes(BoxChartPerson chartPerson)
		{
			return $"top:{chartPerson.Top}px;left:{chartPerson.Left}px";
		}
		
		#endregion
		
		
	}
}
