namespace GedSite.Scripting
{
    public partial class MenuItem
    {
        /// <summary>
        /// The menu link of a user item: its title, its address, its access key and where it shows.
        /// </summary>
        public MenuItem(UserItem userItem)
        {
            Text = userItem.GetTitle();
            HRef = userItem.GetUrl();
            AccessKey = userItem.AccessKey;
            Location = userItem.MenuLocation;
        }
    }
}
