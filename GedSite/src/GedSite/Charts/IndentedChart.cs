/*
 * Draws a chart as nested HTML lists that the descendView jQuery script turns into a collapsible
 * tree, with optional colored boxes and a legend. Output is built with ChartOpen, then PersonOpen
 * and PersonClose around each person, AppendSublist for nested levels, and finally ChartClose.
 * AdjustPage adds the page-level script, styles and files, and AddLegend can place a legend at the
 * top or bottom. PersonOpen also numbers anchors, records person references and feeds Counts,
 * which the legend reads.
 */
using System.IO;
using System.Text;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;

namespace GedSite.Charts
	{
	internal abstract class IndentedChart : Chart
		{
		/// <summary>
		/// Page property set by the first indented chart on a page, so later charts on that page
		/// skip the one-time setup in AdjustPage.
		/// </summary>
		public const string kHasDescendViewItem = "HasDescendView";
		/// <summary>
		/// Used both as a page property and as an output-context property. The page property limits
		/// the style and script tags to one copy per page, and the output property records that the
		/// stylesheet file has already been copied.
		/// </summary>
		protected const string kHasDescendViewCss = "HasDescendViewCss";

		/// <summary>
		/// Next anchor number. PersonOpen uses it for the list item id and the person reference and
		/// then increments it, even for empty boxes.
		/// </summary>
		protected int nextAnchor;
		protected bool _useChartColors = false;

		private readonly string _stringCollapse;
		private string _stringExpand;

		/// <summary>
		/// Indexed by generation % 2, so nested levels alternate between even and odd styling.
		/// </summary>
		protected string[] oddEvenClasses = new string[] { "iceven", "icodd" };

		public IndentedChart(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
			{
			// This set of counts is separate from any ChartPeople; PersonOpen fills it and the
			// legend reads it.
			Counts = new ChartPeopleCounts();

			_stringCollapse = pc.GetStringsValue("strings-chart.collapse");
			_stringExpand = pc.GetStringsValue("strings-chart.expand");
			}

		public ChartPeopleCounts Counts
			{
			get;
			}

		/// <summary>
		/// After the base reads its options, the legend placements are replaced with the values
		/// under the "-off" keys.
		/// </summary>
		protected override void InitializeChart(Page page, HtmlBuilder html)
			{
			base.InitializeChart(page, html);

			_useChartColors = _pc.File.GetValueBoolean(_valueElement, "chart.use-chart-colors", false);

			personLegend = _pc.File.GetValueString(_valueElement, "chart.person-legend-off");
			accentLegend = _pc.File.GetValueString(_valueElement, "chart.accent-legend-off");
			}

		/// <summary>
		/// For the first indented chart on a page, this hides .icroot through a head script,
		/// attaches the descendView files, and makes the ready script show the root again. Each
		/// chart then adds its own initializer. For HtmlID 5 with openCollapsed, the script reads
		/// "$('#t5').descendView({animated:'fast',collapse:true,control:'#tc5'});". The flag is set
		/// only after the script is built, so both checks see the same value.
		/// </summary>
		protected void AdjustPage()
			{
			StringBuilder script = new StringBuilder();

			if (!Page.GetPropertyBoolean(kHasDescendViewItem))
				{
				AddHideShowCssStyle(Page, ".icroot");
				CopyDescendViewFiles(Page);
				script.Append("$('.icroot').show();");
				}

			script.Append($"$('#t{HtmlID}').descendView({{");
			script.Append("animated:'fast',");

			if (openCollapsed)
				{
				script.Append("collapse:true,");
				}

			script.Append($"control:'#tc{HtmlID}'}});");

			if (!Page.GetPropertyBoolean(kHasDescendViewItem))
				{
				Page.SetProperty(kHasDescendViewItem, "1");
				}

			Page.ExtraDocumentReady += script.ToString();
			}

		/// <summary>
		/// The hiding style is created by script, so the tree stays visible in browsers without
		/// JavaScript and is otherwise hidden until the ready script shows it. The styleSheet
		/// branch handles style elements that expose a styleSheet property.
		/// </summary>
		static private void AddHideShowCssStyle(Page page, string selector)
			{
			StringBuilder sb = new StringBuilder();

			sb.Append("<script>");
			sb.Append("var style=document.createElement('style');");
			sb.Append("style.type='text/css';");
			sb.Append("var css='" + selector + "{display:none;}';");
			sb.Append("if(style.styleSheet){");
			sb.Append("style.styleSheet.cssText=css;");
			sb.Append("}else{");
			sb.Append("style.appendChild(document.createTextNode(css));");
			sb.Append("};");
			sb.Append("document.head.appendChild(style);");
			sb.AppendLine("</script>");

			page.ExtraHead += sb.ToString();
			}

		/// <summary>
		/// Runs at most once per page. The copier is told whether the stylesheet was already copied
		/// for the whole output, and the output flag is set after the first copy. The script URL
		/// carries the build stamp as a query string.
		/// </summary>
		protected void CopyDescendViewFiles(Page page)
			{
			if (page.GetPropertyBoolean(kHasDescendViewCss))
				return;

			page.SetProperty(kHasDescendViewCss, "1");

			bool HasCopiedDescendViewCss = _oc.GetPropertyBoolean(kHasDescendViewCss);

			FileCopier copier = new FileCopier(_pc);

			string css = copier.CopyAndReturnRelativePath
				(Path.Combine(ApplicationInformation.RtPath.BaseDirectory, GedSitePaths.CSSFolderName, "descendview.css"),
				GedSitePaths.StylesFolderName, false, HasCopiedDescendViewCss);

			if (!HasCopiedDescendViewCss)
				{
				_oc.SetProperty(kHasDescendViewCss, "1");
				}

			page.ExtraCss += HtmlUtility.GetStyleTag(css);
			page.ExtraJavaScript +=
				HtmlUtility.GetScriptTag(GedSitePaths.JavascriptFolderHRef + "jquery.descendview.min.js?s=" + _oc.BuildStamp);
			}

		/// <summary>
		/// Generation 0 also gets the id t{HtmlID} that AdjustPage's script targets. Generation 1
		/// gives "icodd" and 2 gives "iceven" again. Generation must not be negative, or the class
		/// index falls outside the array.
		/// </summary>
		protected void AppendSublist(int generation)
			{
			if (generation > 0)
				{
				Html.Append("<ul class=\"" + oddEvenClasses[generation % 2] + "\">");
				}
			else
				{
				Html.Append($"<ul id=\"t{HtmlID}\" class=\"{oddEvenClasses[generation % 2]}\">");
				}
			}

		/// <summary>
		/// Sets the ids AdjustPage relies on: tc{HtmlID} holds the collapse and expand buttons and
		/// is named as the control, and the root list r{HtmlID} carries icroot. The iccolored class
		/// is added only when chart colors are on.
		/// </summary>
		protected void ChartOpen(string chartTypeClass)
			{
			Html.AppendLine($"<div id=\"c{HtmlID}\" " +
				HtmlUtility.GetClassAttribute("gs-cf", chartTypeClass, _useChartColors ? "iccolored" : "", cssClass) + ">");

			Html.Append("<div id=\"tc" + HtmlID + "\" class=\"iccontrols iccontrols-top\">");
			Html.Append("<button class=\"iccollapse\">" + _stringCollapse + "</button>");
			Html.Append("<button class=\"icexpand\">" + _stringExpand + "</button>");
			Html.AppendLine("</div>");

			Html.Append("<ul id=\"r" + HtmlID + "\" class=\"icroot\">");
			}

		/// <summary>
		/// Closes the root list and the outer div opened by ChartOpen.
		/// </summary>
		protected void ChartClose()
			{
			Html.AppendLine("</ul></div>");
			}

		/// <summary>
		/// Opens the list item and the person's box, then closes the box but leaves the item open
		/// so children can nest inside until PersonClose. The same anchor goes into the item id and
		/// the reference. An empty person shows "?" and is not counted, but still uses up an
		/// anchor.
		/// </summary>
		protected void PersonOpen(Person person, Family family, ChartRole chartRole)
			{
			Html.TagOpen("li", $"id=\"a{HtmlID}-{nextAnchor}\"");

			AddPersonReference(person, nextAnchor, chartRole);

			string accentClass = _accentItems.GetAccentClass(person);

			Html.TagOpen("span", HtmlUtility.GetClassAttribute("icbase", GetItemClass(person, chartRole), accentClass));

			if (person != null)
				{
				// The person is counted and then uncounted when an accent applies, so accented
				// people are left out of the role and gender tallies.
				Counts.AdjustCounts(this, person, chartRole, 1);

				if (accentClass.Length > 0)
					{
					Counts.AdjustCounts(this, person, chartRole, -1);
					}

				Html.Append(GetLinkedName(person));

				// Dates appear only when the person filter allows them on charts and lifespans are
				// on. When marriage dates are enabled, a spouse's family marriage date is passed
				// along with birth and death, which needs family to be non-null.
				if (_oc.PersonFilter.ShowPersonByArea(person, PersonFilterArea.Charts) && showLifespan)
					{
					Html.Append(' ');
					Html.TagOpenStart("span").AttributeClass("cdt").TagOpenEnd();

					if ((chartRole != ChartRole.Spouse) || !includeMarriageDate)
						{
						Html.Append(_oc.DateFormats.ChartLifespan.Format(person.Birth, person.Death));
						}
					else
						{
						Html.Append(_oc.DateFormats.ChartLifespan.Format(person.Birth, family.Marriage, person.Death));
						}

					Html.TagClose();
					}
				}
			else
				{
				Html.Append('?');
				}

			Html.TagClose();
			nextAnchor++;
			}

		protected void PersonClose()
			{
			Html.TagClose();
			}

		/// <summary>
		/// Legend entries go into a scratch builder first, so the wrapper list, title and subject
		/// box appear only when at least one entry was produced. The finally block restores the
		/// real builder even if an entry throws. Order: title, subject when chart colors are on,
		/// accents, then person boxes.
		/// </summary>
		protected void AddLegend(LegendPosition position)
			{
			HtmlBuilder actual = Html;
			try
				{
				HtmlBuilder htmlBuilder = new HtmlBuilder();
				Html = htmlBuilder;

				AddAccentLegend(position);

				if (_useChartColors)
					{
					AddPersonLegend(position);
					}

				if (htmlBuilder.Length > 0)
					{
					// Change back to actual
					Html = actual;
					Html.TagOpenStart("ul").AttributeStart("class", "gs-c-legend").AttributeEnd
						(position == LegendPosition.Top ? "gs-c-legend-top" : "gs-c-legend-bottom", " ").TagOpenEnd();

					AddLegendBox(labelLegend, "gs-c-legend-title");

					if (_useChartColors)
						{
						AddLegendBox(labelSubject, "gs-c-subject", Counts.CountOfSubjects);
						}

					Html.Append(htmlBuilder.StringBuilder);
					Html.TagClose();
					}
				}
			finally
				{
				Html = actual;
				}
			}

		private void AddAccentLegend(LegendPosition position)
			{
			if (!ShowLegend(position, this.accentLegend))
				{
				return;
				}

			if (_accentItems.Count == 0)
				{
				return;
				}

			foreach (var accent in _accentItems.Accents)
				{
				AddLegendBox(accent.Title, "gs-ac" + accent.Number, accent.Count);
				}
			}

		private void AddPersonLegend(LegendPosition position)
			{
			if (!ShowLegend(position, this.personLegend))
				{
				return;
				}

			AddLegendBox(labelFemale, "gs-c-gf", Counts.CountOfFemales);
			AddLegendBox(labelMale, "gs-c-gm", Counts.CountOfMales);
			AddLegendBox(labelUnknown, "gs-c-gu", Counts.CountOfUnknownGender);
			AddLegendBox(labelSpouse, "gs-c-spouse", Counts.CountOfSpouses);
			AddLegendBox(labelDuplicate, "gs-c-dup", Counts.CountOfDuplicates);
			}

		/// <summary>
		/// A count of 0 hides the box, so empty categories disappear. The default of -1 means no
		/// count and gives an empty title. The label is looked up again as a strings key.
		/// </summary>
		private void AddLegendBox(string label, string cssClass, int count = -1)
			{
			if ((count == 0) || string.IsNullOrEmpty(label))
				{
				return;
				}

			Html.TagOpenStart("li").AttributeTitle(count == -1 ? "" : count.ToString())
				.AttributeStart("class", "gs-c-iclegend-base").AttributeAdd("icbase", " ")
				.AttributeEnd(cssClass, " ").TagOpenEnd();

			Html.Append(_pc.GetStringsValue(label));

			Html.TagClose();
			}

		/// <summary>
		/// Matches by substring, so a setting containing both "top" and "bottom" shows the legend
		/// in both places. The parameter receives either legend setting.
		/// </summary>
		private static bool ShowLegend(LegendPosition position, string accentLegend)
			{
			if (position == LegendPosition.Top && accentLegend.IndexOf("top") != -1)
				{
				return true;
				}

			if (position == LegendPosition.Bottom && accentLegend.IndexOf("bottom") != -1)
				{
				return true;
				}

			return false;
			}
		}
	}
