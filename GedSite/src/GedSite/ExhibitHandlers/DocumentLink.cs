/*
 * Renders a document, or an audio or video exhibit that is not embedded, as an icon link. A URL
 * takes priority. Otherwise an exhibit that is not external is logged as an error and nothing is
 * written. An external file gets a link to its copied file and is registered with the output
 * context.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Text;

namespace GedSite.ExhibitHandlers;

internal class DocumentLink : ExhibitHandler
{
    public DocumentLink(OutputContext outputContext, FileCopier fileCopier)
        : base(outputContext, fileCopier)
    {
    }

    public override void Render(HtmlBuilder html, bool isFirst, IHasExhibits? parent, IHasExhibits? parentForLinks)
    {
        if (!Exhibit!.Url.IsNullOrEmpty())
        {
            LinkToUrl(html);
        }
        else if (!Exhibit.IsExternal)
        {
            log.Error(kNoExternalFile, Exhibit.ToString());
        }
        else
        {
            string href = LinkToDocument(html);
            outputContext.AddExhibit(this, href, parent);
        }
    }
}
