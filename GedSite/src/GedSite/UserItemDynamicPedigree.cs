/*
 * Builds a standalone interactive pedigree page in the user pages folder, and lets other code look
 * up that page's file name from the settings. MakePage runs fixed steps in order. InitializePage
 * creates the Page. CopyCssFile attaches the stylesheet. AdjustPage adds a script that configures
 * a client-side DP_Controller from the item's settings. SetContent writes the introduction and a
 * generation picker. RenderPage renders the page through its page set and writes the file. A
 * "HasSiteSearch" flag on the output context means the search data file is written at most once
 * per output context. GetFileName works from the properties alone, with no instance needed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Xml;
using GedSite.Common;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Web;
using JetBrains.Annotations;

namespace GedSite
{
	/// <summary>
	/// EmitContent writes nothing, so this item's output comes only from MakePage.
	/// </summary>
	public sealed class UserItemDynamicPedigree : UserItem, IPageItem
	{
		private const string kHtmlFileExtension = ".htm";
		/// <summary>
		/// For example, a folder F and a file "tree.htm" give "../F/tree.htm", a path one folder up
		/// and then into F.
		/// </summary>
		private const string kUrlRelativePathFormat = @"../{0}/{1}";
		/// <summary>
		/// Used as a property key on both the Page and the OutputContext, so the stylesheet is
		/// tracked per page and per output run.
		/// </summary>
		private const string kCssFileCopied = "HasDynamicPedigreeCss";
		private const string kCssFileName = "dynamic-pedigree.css";

		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

		/// <summary>
		///   Initializes a new instance of the <see cref="UserItemDynamicPedigree" /> class.
		/// </summary>
		/// <param name = "oc">The Output Context.</param>
		/// <param name = "pc">The Property Info Context.</param>
		/// <param name = "element">The XML element.</param>
		/// <param name = "id">The unique ID for this item.</param>
		public UserItemDynamicPedigree(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
			: base(oc, pc, element, id)
		{
			ListItem = true;
			PageItem = true;
		}

		/// <summary>
		///   Emits the content for this item type
		/// </summary>
		/// <param name = "page">The Output page.</param>
		/// <param name = "html">The Output Html.</param>
		public override void EmitContent(Page page, HtmlBuilder html)
		{
		}

		/// <summary>
		///   Gets the url.
		/// </summary>
		/// <returns>Item's Url.</returns>
		public override string GetUrl()
		{
			return string.Format(kUrlRelativePathFormat, GedSitePaths.UserPagesFolderName, GetFileNameAndExtension());
		}

		private string GetFileNameAndExtension()
		{
			// The configured extension is dropped and ".htm" is appended, so "tree.html" and
			// "tree" both become "tree.htm".
			return Path.GetFileNameWithoutExtension(_pc.File.GetValueString(_valueElement, "item.filename")) + kHtmlFileExtension;
		}

		/// <summary>
		///   Makes this pedigree page.
		/// </summary>
		public void MakePage([NotNull] BackgroundWorker worker, [NotNull] DoWorkEventArgs e)
		{
			Page page = InitializePage();
			log.Info(@"Making Interactive Pedigree ""{0}"" (""{1}"")", GetTitle(), page.FileName);

			// RenderPage runs last, so the CSS, script and content added by the earlier steps are
			// in place before the page is rendered and written.
			CopyCssFile(_oc, page);
			AdjustPage(page);
			SetContent(page);
			RenderPage(page);

			// Because the flag lives on the shared output context, later items skip rebuilding
			// sssearch_data.js, which AdjustPage always references.
			if (!_oc.GetPropertyBoolean("HasSiteSearch"))
			{
				SiteSearch siteSearch = new SiteSearch(_oc, SiteSearchMode.Index);
				siteSearch.CreateSearchIndex(Path.Combine(_pc.Paths.OutputFolder(GedSitePaths.JavascriptFolderName), "sssearch_data.js"));
				_oc.SetProperty("HasSiteSearch", true);
			}
		}

		private void SetContent(Page page)
		{
			string introduction = _pc.File.GetValueString(_valueElement, "item-dyn-ped.introduction");
			HtmlBuilder builder = new HtmlBuilder();
			builder.Append(introduction);

			builder.TagOpenStart("form").AttributeClass("gs-dpf").TagOpenEnd();
			builder.TagOpen("select", HtmlUtility.GetIdAttribute("generations"), HtmlUtility.GetClassAttribute("gs-dps"));
			// The loop bound is exclusive, so the options are 3, 4 and 5 generations, with 3
			// preselected.
			for (int idx = 3; idx < 6; ++idx)
				builder.Append(GetGenOption(idx, 3));
			// The first TagClose ends the select and the second ends the form.
			builder.TagClose();
			builder.TagClose();

			// An empty placeholder with id "dp"; no server-side code fills it.
			builder.Append(@"<div id=""dp"" class=""gs-cf gs-c-grid""></div>");

			page.Content.Append(builder.StringBuilder);
		}

		private string GetGenOption(int generation, int selected)
		{
			string label = GetGenerationLabel(_pc.GetStringsValue("strings-generations.choice"), generation);
			return $@"<option value=""{generation}""{(generation == selected ? " selected" : "")}>{label}</option>";
		}

		private static string GetGenerationLabel(string formats, int value)
		{
			// The format string is split on "||" and a part is picked by the absolute value,
			// capped at 2. For example, 1 uses part 1, while 4 uses part 2 with {0} set to "4". If
			// there are too few parts, the label is empty.
			string[] options = formats.Split(new[] { "||" }, StringSplitOptions.None);
			int index = Math.Min(Math.Abs(value), 2);
			if (options.Length > index)
				return string.Format(options[index], value.ToString());
			return string.Empty;
		}

		private Page InitializePage()
		{
			var pageSetName = _pc.File.GetValueString(_valueElement, "item.pageset");
			PageSet pageSet = _oc.PageSets[pageSetName];
			// The content buffer starts with room for 32,000 characters.
			StringBuilder content = new StringBuilder(32 * 1000);
			Page page = new Page(_oc, content)
			{
				Title = _pc.File.GetValueString(_valueElement, "item.title"),
				FileName = GetFileNameAndExtension(),
				PageSet = pageSet,
				Number = 0,
			};
			// A canonical link for the page's location in the user pages folder is added to the
			// head.
			page.ExtraHead = page.ExtraHead + _oc.CanonicalUrl.GetLink(GedSitePaths.UserPagesFolderName, page.FileName);
			return page;
		}

		private void AdjustPage(Page page)
		{
			int initialSubject = _pc.File.GetValueInt(_valueElement, "item.id");
			// A zero or negative id is sent to the script as -1 and skips validation. A positive
			// id must name an included person, or ValidateSubject throws.
			if (initialSubject <= 0)
				initialSubject = -1;
			else
				ValidateSubject(initialSubject);

			StringBuilder builder = new StringBuilder();
			builder.Append("<script>$(function () {");
			builder.Append("var options = {");
			builder.Append("initialSubject:");
			builder.Append(initialSubject.ToString() + ",");
			builder.Append("boxHeight:");
			// Box sizes and the generation count are written without quotes, so the stored values
			// must already read as JavaScript literals.
			builder.Append(_pc.File.GetValueString(_valueElement, "item-dyn-ped.box-height") + ",");
			builder.Append("boxWidth:");
			builder.Append(_pc.File.GetValueString(_valueElement, "item-dyn-ped.box-width") + ",");
			builder.Append("labelChildren:'");
			// The labels are escaped with JavaScriptStringEncode because they sit inside
			// single-quoted JavaScript strings.
			builder.Append(HttpUtility.JavaScriptStringEncode(_pc.GetStringsValue("strings-family-explorer.partners-and-children-heading")) + "',");
			builder.Append("labelSiblings:'");
			builder.Append(HttpUtility.JavaScriptStringEncode(_pc.GetStringsValue("strings-family-explorer.sibling-heading")) + "',");
			builder.Append("generations:");
			builder.Append(_pc.File.GetValueString(_valueElement, "item.dyn-ped-generations") + ",");
			builder.Append("useInitials:");
			// The boolean is written as 1 or 0.
			builder.Append((_pc.File.GetValueBoolean(_valueElement, "chart.use-initials", false) ? "1" : "0") + ",");
			builder.Append("groupPrefix:'../',");

			// This is the last property, so it has no trailing comma.
			builder.Append("filetype:'htm'");
			builder.Append("};");
			builder.Append("(new DP_Controller(options));");
			builder.Append("});</script>");

			// The build stamp query string gives the script URL a different value from one build
			// to the next.
			builder.Append(HtmlUtility.GetScriptTag($"{GedSitePaths.JavascriptFolderHRef}dynamic-pedigree.min.js?s={_oc.BuildStamp}"));
			builder.Append(HtmlUtility.GetScriptTag($"{GedSitePaths.JavascriptFolderHRef}sssearch_data.js?s={_oc.BuildStamp}"));

			page.ExtraJavaScript = page.ExtraJavaScript + builder;
		}

		private void ValidateSubject(int personId)
		{
			// Only a person who exists and whose Included value is Normal passes. Anything else
			// throws ArgumentException with a localized message built from the id and the item
			// title.
			if (Database.People.TryGetItem(personId, out Person person) && person.Included == PersonIncluded.Normal)
				return;

			string title = _pc.File.GetValueString(_valueElement, "item.title");
			throw new ArgumentException(string.Format(_pc.GetName("ui.error-person-missing"), personId.ToString(), title));
		}

		private void RenderPage(Page page)
		{
			((PageSet)page.PageSet).RenderPage(page);
			// The rendered HTML is written under the user pages output folder using the page's
			// file name.
			FileUtility.WriteAllText(Path.Combine(_pc.Paths.OutputFolder(GedSitePaths.UserPagesFolderName), page.FileName), page.Html.StringBuilder);
		}

		/// <summary>
		///   Copies the CSS file.
		/// </summary>
		/// <param name = "outputContext">The output context.</param>
		/// <param name="page">The current page.</param>
		public static void CopyCssFile([NotNull] OutputContext outputContext, [NotNull] Page page)
		{
			// The page flag stops the style tag from being added twice to the same page.
			if (page.GetPropertyBoolean(kCssFileCopied))
				return;

			page.SetProperty(kCssFileCopied, "1");

			// The first call in a run passes overwrite as false. Every later call sees the flag
			// set by an earlier call and passes true.
			bool overwrite = outputContext.GetPropertyBoolean(kCssFileCopied);
			outputContext.SetProperty(kCssFileCopied, "1");

			FileCopier fileCopier = new FileCopier(outputContext.PropertiesContext);
			string relativePath = fileCopier.CopyAndReturnRelativePath(Path.Combine(ApplicationInformation.RtPath.BaseDirectory,
				GedSitePaths.CSSFolderName,
				kCssFileName),
				GedSitePaths.StylesFolderName, true, overwrite);

			page.ExtraCss += HtmlUtility.GetStyleTag(relativePath);
		}

		/// <summary>
		///   Returns the html file name if the dynamic pedigree setting is enabled, empty
		///   string otherwise.
		/// </summary>
		/// <param name = "propertiesContext">The properties context.</param>
		/// <returns>The html file name</returns>
		public static string GetFileName([NotNull] PropertiesContext propertiesContext)
		{
			// The leading "//" makes the XPath search the whole owning document, not just
			// itemsElement. SelectSingleNode returns only the first match.
			XmlElement itemsElement = (XmlElement)propertiesContext.File.GetValueElement("user-items.user-items");
			if (itemsElement.SelectSingleNode("//p[@k='item-dyn-ped']") is XmlElement itemElement)
			{
				// A missing item or a disabled one yields an empty string.
				if (propertiesContext.File.GetValueBoolean(itemElement, "item.enabled", false))
					return Path.GetFileNameWithoutExtension(propertiesContext.File.GetValueString(itemElement, "item.filename")) + kHtmlFileExtension;
			}

			return string.Empty;
		}
	}
}
