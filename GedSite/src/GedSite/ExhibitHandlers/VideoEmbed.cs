/*
 * Embeds a video exhibit as a player inside two nested divs, with an optional title above it, and
 * registers the exhibit under the parent's href.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite.ExhibitHandlers;

class VideoEmbed : ExhibitHandler {
	public VideoEmbed(OutputContext outputContext, FileCopier fileCopier)
		: base(outputContext, fileCopier) {
	}

	public override void Render(HtmlBuilder html, bool isFirst, IHasExhibits parent, IHasExhibits parentForLinks) {
		html.TagOpenStart("div").AttributeClass("gs-video").TagOpenEnd();
		html.TagOpenStart("div").AttributeClass("gs-mc").TagOpenEnd();
		if (!string.IsNullOrEmpty(Exhibit.Title))
			html.TagOpenStart("div").AttributeClass("gs-video-title").TagOpenEnd().Append(Exhibit.Title).TagClose();
		// Preload is limited to metadata. The three closes that follow end the video element, the
		// gs-mc div and the gs-video div, in that order.
		html.TagOpen("video", "controls preload=\"metadata\"");
		html.Tag("source", string.Empty, HtmlUtility.GetAttribute("src", GedSitePaths.ExhibitFolderHRef + SiteFileName));
		html.TagClose();
		html.TagClose();
		html.TagClose();
		outputContext.AddExhibit(this, GetParentHRef(parentForLinks), parent);
	}
}
