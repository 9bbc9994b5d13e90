namespace GedSite.ScriptLibrary
{
    /// <summary>
    /// A script that writes HTML: an inline item, a page section or the place page.
    /// </summary>
    public interface IScriptText
    {
        void EmitHtml();
    }

    /// <summary>
    /// A menu script.
    /// </summary>
    public interface IScriptMenu
    {
        void SideMenu();
    }

    /// <summary>
    /// A layout's CSS script.
    /// </summary>
    public interface IScriptLayout
    {
        /// <summary>
        /// The CSS class of the page set's body.
        /// </summary>
        string CssClass { set; }

        void EmitCss();
    }

    /// <summary>
    /// Where a menu item is shown; a request may name several places.
    /// </summary>
    [Flags]
    public enum MenuLocation
    {
        None = 0,
        Top = 1,
        MenuBar = 2,
        SideMenuUpper = 4,
        /// <summary>Same as SideMenuUpper.</summary>
        SideMenu = SideMenuUpper,
        SideMenuLower = 8,
        Bottom = 16,
        Footer = 32,
        FileName = 64,
        Inline = 128,
    }

    /// <summary>
    /// Where a place's note is shown on the place page.
    /// </summary>
    public enum PlaceNotePosition
    {
        BelowIndividual,
        NextToExhibits,
        BelowExhibits,
    }

    /// <summary>
    /// Where a place's latitude and longitude are shown on the place page.
    /// </summary>
    public enum LatLongPosition
    {
        AtBottom,
        AtRight,
    }
}
