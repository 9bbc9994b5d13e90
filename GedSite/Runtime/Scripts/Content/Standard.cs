// The page's own content, then the extra content of the page set.
public void EmitHtml()
{
    Html.Append(Page.Content.ToString());
    Html.Append(Page.ExtraContent);
}
