/*
 * Renders an audio exhibit as an embedded player: two wrapper divs, an optional title, and an
 * audio element with controls that loads nothing until played, its source pointing at the copied
 * file in the exhibit folder. After the markup is written, the exhibit is registered with the
 * output context, linked back to its parent's page.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite.ExhibitHandlers;

internal class AudioEmbed : ExhibitHandler
{
    public AudioEmbed(OutputContext outputContext, FileCopier fileCopier)
        : base(outputContext, fileCopier)
    {
    }

    public override void Render(HtmlBuilder html, bool isFirst, IHasExhibits? parent, IHasExhibits? parentForLinks)
    {
        html.TagOpenStart("div").AttributeClass("gs-audio".AsSpan()).TagOpenEnd();
        html.TagOpenStart("div").AttributeClass("gs-mc".AsSpan()).TagOpenEnd();
        if (!string.IsNullOrEmpty(Exhibit!.Title))
        {
            html.TagOpenStart("div").AttributeClass("gs-audio-title".AsSpan()).TagOpenEnd().Append(Exhibit.Title).TagClose();
        }
        html.TagOpen("audio", "controls preload=\"none\"");
        html.Tag("source", string.Empty, HtmlUtility.GetAttribute("src", GedSitePaths.ExhibitFolderHRef + SiteFileName));
        // These three closes match, innermost first, the audio element and the two wrapper divs
        // opened above.
        html.TagClose();
        html.TagClose();
        html.TagClose();

        outputContext.AddExhibit(this, GetParentHRef(parentForLinks), parent);
    }
}
