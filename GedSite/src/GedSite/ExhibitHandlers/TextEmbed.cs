/*
 * Writes a text exhibit's note inline in a div whose classes mark it as exhibit text for the
 * lowered parent kind name.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite.ExhibitHandlers;

class TextEmbed : ExhibitHandler {
	public TextEmbed(OutputContext outputContext, FileCopier fileCopier)
		: base(outputContext, fileCopier) { }

	public override void Render(HtmlBuilder html, bool isFirst, IHasExhibits parent, IHasExhibits parentForLinks) {
		html.TagOpenStart("div").AttributeClass("gs-exh-text", "gs-exh-text-" + Parent.GetName().ToLower()).TagOpenEnd();
		html.Append(PrepareExhibitText(Exhibit.Note));
		html.TagClose();
	}
}
