// The bottom and footer menu items, then the extra footer markup.
public void EmitHtml()
{
    var items = Site.GetMenuItems(Page, MenuLocation.Bottom);
    items.AddRange(Site.GetMenuItems(Page, MenuLocation.Footer).Where(i => !items.Contains(i)));
    if (items.Count > 0)
    {
        Html.Append("<div class=\"gs-footer-menu\">");
        foreach (var item in items)
        {
            Html.Append("<a href=\"").Append(item.HRef).Append("\">").Append(item.Text).Append("</a> ");
        }
        Html.Append("</div>").AppendLine();
    }
    Html.Append(Page.ExtraFooter);
}
