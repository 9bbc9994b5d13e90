// A place information page: the place's links, its position and its note, then the page content.
public void EmitHtml()
{
    var place = Page.Place;
    if (place != null)
    {
        Html.Append("<div class=\"gs-place\">");
        if (!string.IsNullOrEmpty(place.LinksHtml))
        {
            Html.Append("<div class=\"gs-place-links\">").Append(place.LinksHtml).Append("</div>");
        }
        if (!string.IsNullOrEmpty(place.LatLong))
        {
            Html.Append("<div class=\"gs-place-latlong\">").Append(place.LatLong).Append("</div>");
        }
        if (!string.IsNullOrEmpty(place.Note))
        {
            Html.Append("<div class=\"gs-place-note\">").Append(place.Note).Append("</div>");
        }
        Html.Append("</div>");
    }
    Html.Append(Page.Content.ToString());
}
