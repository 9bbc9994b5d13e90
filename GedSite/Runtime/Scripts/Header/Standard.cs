// The site title linking to the main page, the site subtitle when it is included, the menu bar, and the page title (not on the main page).
public void EmitHtml()
{
    Html.Append("<div class=\"gs-site-title\"><a href=\"../up/index.htm\">")
        .Append(Site.GetValue("main.site-title")).Append("</a></div>").AppendLine();
    if (Site.GetValue("main.include-subtitle") == "1")
    {
        Html.Append("<div class=\"gs-site-subtitle\">").Append(Site.GetValue("main.site-subtitle")).Append("</div>").AppendLine();
    }

    var items = Site.GetMenuItems(Page, MenuLocation.Top);
    items.AddRange(Site.GetMenuItems(Page, MenuLocation.MenuBar).Where(i => !items.Contains(i)));
    if (items.Count > 0)
    {
        Html.Append("<div id=\"gs-menubar\"><ul>");
        foreach (var item in items)
        {
            Html.Append("<li><a href=\"").Append(item.HRef).Append("\">").Append(item.Text).Append("</a></li>");
        }
        Html.Append("</ul></div>").AppendLine();
    }

    Html.Append(Page.ExtraHeader);
    if (!Page.IsMainPage && !string.IsNullOrEmpty(Page.Title))
    {
        Html.Append("<h1 class=\"gs-page-title\">").Append(Page.Title).Append("</h1>").AppendLine();
    }
}
