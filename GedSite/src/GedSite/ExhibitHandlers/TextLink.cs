/*
 * Renders a text exhibit as an icon link to a standalone page holding its note, generating that
 * page only when its file is missing. Generation follows the same citation save-and-restore
 * pattern as linked image pages, so the new page numbers its own citations. The page's markup mode
 * copies the calling page's XHTML setting.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Utility;

namespace GedSite.ExhibitHandlers;

class TextLink : ExhibitHandler {
	public TextLink(OutputContext outputContext, FileCopier fileCopier)
		: base(outputContext, fileCopier) { }

	public override void Render(HtmlBuilder html, bool isFirst, IHasExhibits parent, IHasExhibits parentForLinks) {
		var href = MakeTextPage(html);
		html.TagOpen("a", HtmlUtility.GetAttribute("href", href));
		// A fixed .txt file name is passed instead of the exhibit's file so the icon lookup yields
		// the text icon; the exhibit title becomes the tooltip.
		html.Tag("img", string.Empty, HtmlUtility.GetAttribute("alt", string.Empty), HtmlUtility.GetAttribute("src", GedSitePaths.StylesFolderHRef + GedIcon.GetIconFilename("dummy.txt")), HtmlUtility.GetTitleAttribute(Exhibit.Title));
		html.TagClose();
		outputContext.AddExhibit(this, href, parent);
	}

	private string MakeTextPage(HtmlBuilder parentHtml) {
		string result;
		var nameExhibit = string.Format(GedSitePaths.ExhibitPageNameFormat, Exhibit.ID);
		var pathExhibit = Path.Combine(linkedPagesFolderPath, nameExhibit);
		if (!File.Exists(pathExhibit)) {
			int saveContextId = outputContext.CitationContextId;
			var saveReferences = outputContext.CitationReferences;
			try {
				outputContext.CitationContextId = -1;
				outputContext.CitationReferences = new(outputContext.CitationRepositories);
				outputContext.SubjectPush(null);

				log.Info(kCreatingExhibitPageFormat, nameExhibit);
				Page page = new(outputContext) {
					PageSet = outputContext.PageSets["pageset-userpage"],
					Title = Exhibit.Title,
					FileName = nameExhibit,
				};
				page.Html.IsXHtml = parentHtml.IsXHtml;
				page.ExtraHead += outputContext.CanonicalUrl.GetLink(GedSitePaths.ExhibitPagesFolderName,page.FileName);

				// The note is built in its own builder with the same XHTML setting, then appended
				// to the page content before citations are emitted and the page set renders it.
				HtmlBuilder content = new() { IsXHtml = parentHtml.IsXHtml };
				content.TagOpenStart("div").AttributeClass("gs-exh-text", "gs-exh-text-link", "gs-exh-text-" + Parent.GetName().ToLower()).TagOpenEnd();
				content.Append(PrepareExhibitText(Exhibit.Note));
				content.TagClose();

				page.Content.Append(content.StringBuilder);
				UserItemPage.EmitCitationList(outputContext, page);
				page.PageSet.RenderPage(page);
				FileUtility.WriteAllText(pathExhibit, page.Html.StringBuilder!);
			} finally {
				outputContext.CitationContextId = saveContextId;
				outputContext.CitationReferences = saveReferences;
				outputContext.SubjectPop();
			}
		} else {
			log.Debug(kExhibitPageExistsFormat, nameExhibit);
		}

		result = GedSitePaths.ExhibitPagesFolderHRef + nameExhibit;

		return result;
	}
}
