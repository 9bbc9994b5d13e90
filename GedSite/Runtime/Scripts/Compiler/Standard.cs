// The page's scripts, at the end of the body.
public void EmitHtml()
{
    Html.Append(Page.ExtraJavaScript).AppendLine();
}
