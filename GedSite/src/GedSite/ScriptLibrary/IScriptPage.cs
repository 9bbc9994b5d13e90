using System.Text;
using CalnoVia.Html;

namespace GedSite.ScriptLibrary
{
    /// <summary>
    /// The page being written, as scripts see it.
    /// </summary>
    public interface IScriptPage
    {
        string BuildInformation { get; }
        string BuildStamp { get; }
        StringBuilder Content { get; }
        string ExtraContent { get; set; }
        string ExtraCss { get; set; }
        string ExtraDocumentReady { get; set; }
        string ExtraExtra { get; set; }
        string ExtraFooter { get; set; }
        string ExtraHead { get; set; }
        string ExtraHeader { get; set; }
        string ExtraHeadJavascript { get; set; }
        string ExtraJavaScript { get; set; }
        string ExtraSideBar { get; set; }
        string FileName { get; set; }
        IHtmlBuilder Html { get; }
        bool IsErrorPage { get; set; }
        bool IsMainPage { get; set; }
        IScriptMenu Menu { get; }
        int Number { get; set; }
        int FirstPageNumber { get; set; }
        int LastPageNumber { get; set; }
        int PreviousPageNumber { get; set; }
        int NextPageNumber { get; set; }
        IMenuItem PreviousPageItem { get; set; }
        IMenuItem NextPageItem { get; set; }
        IScriptPageSet PageSet { get; set; }
        string Title { get; set; }
        IHtmlImage Image { get; set; }
        IScriptPlace Place { get; set; }
        string Version { get; }

        string this[string name] { get; set; }

        void HeadSection();
        void HeaderSection();
        void ContentSection();
        void FooterSection();
        void Compiler();
        void SideBarSection();
        void ExtraSection();

        string GetProperty(string name);
        void SetProperty(string name, string value);
        bool GetPropertyBoolean(string name);
        void FinalizeJavascript();
    }

    /// <summary>
    /// The set of pages sharing a layout and section scripts. RenderPage is declared beside the
    /// page type.
    /// </summary>
    public partial interface IScriptPageSet
    {
        string CssClass { get; set; }
        string GroupKey { get; set; }
        string Name { get; }
        IScriptMenu Menu { get; set; }

        void HeadSection();
        void HeaderSection();
        void ContentSection();
        void FooterSection();
        void Compiler();
    }

    /// <summary>
    /// A menu item: a link shown in the menu locations it names.
    /// </summary>
    public interface IMenuItem
    {
        string Text { get; }
        string HRef { get; }
        string AccessKey { get; }
        MenuLocation Location { get; }
        /// <summary>
        /// A previous or next page link; its HRef is empty where there is no such page.
        /// </summary>
        bool IsPageLink { get; }
    }

    /// <summary>
    /// The place of a place page, as its script sees it.
    /// </summary>
    public interface IScriptPlace
    {
        LatLongPosition LatLongPosition { get; set; }
        PlaceNotePosition NotePosition { get; set; }
        /// <summary>The place's name.</summary>
        string Name { get; }
        /// <summary>The map links for the place, as HTML.</summary>
        string LinksHtml { get; }
        /// <summary>Latitude and longitude as text; empty when the place has none.</summary>
        string LatLong { get; }
        /// <summary>The place's note, as HTML.</summary>
        string Note { get; }
    }
}
