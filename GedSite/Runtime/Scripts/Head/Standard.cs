// The page title, the site style sheet and the extra head markup of the page.
public void EmitHtml()
{
    Html.Append("<title>").Append(Site.HtmlEncode(Page.Title)).Append("</title>").AppendLine();
    Html.Append("<link rel=\"stylesheet\" href=\"../st/gs-site.css?s=").Append(Page.BuildStamp).Append("\">").AppendLine();
    Html.Append(Page.ExtraHead).Append(Page.ExtraCss).Append(Page.ExtraHeadJavascript);
}
