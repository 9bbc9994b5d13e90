using GedSite.ScriptLibrary;

namespace GedSite.Scripting
{
    /// <summary>
    /// A menu link: a user item shown in a menu, or a previous/next page link.
    /// </summary>
    public partial class MenuItem : IMenuItem
    {
        /// <param name="isPageLink">A previous or next page link; its href is empty where there is no such page.</param>
        public MenuItem(string text, string href, MenuLocation location, bool isPageLink)
        {
            Text = text;
            HRef = href;
            Location = location;
            IsPageLink = isPageLink;
            AccessKey = string.Empty;
        }

        public string Text { get; }

        public string HRef { get; }

        public string AccessKey { get; }

        public MenuLocation Location { get; }

        public bool IsPageLink { get; }
    }
}
