// The side menu: the side-menu items of the page (with previous and next page links).
public void SideMenu()
{
    var items = Site.GetMenuItems(Page, MenuLocation.SideMenu);
    items.AddRange(Site.GetMenuItems(Page, MenuLocation.SideMenuLower).Where(i => !items.Contains(i)));
    if (items.Count == 0)
    {
        return;
    }
    Html.Append("<ul class=\"gs-side-menu\">");
    foreach (var item in items)
    {
        if (string.IsNullOrEmpty(item.HRef))
        {
            Html.Append("<li>").Append(item.Text).Append("</li>");
        }
        else
        {
            Html.Append("<li><a href=\"").Append(item.HRef).Append("\">").Append(item.Text).Append("</a></li>");
        }
    }
    Html.Append("</ul>");
}
