using GedSite.ScriptLibrary;
using CalnoVia.Colors;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Forms;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;
using CalnoVia.Xml;
using System.Web;
using System.Xml;

namespace GedSite.Scripting
{
    /// <summary>
    /// This serves as the Data Dictionary for the script and views.
    /// </summary>
    public class ScriptSite : IScriptSite
    {
        /// <summary>
        /// True if this is XHTML, false if it is HTML.
        /// </summary>
        private readonly bool _isXHtml;

        /// <summary>
        /// List of menu items, added by LoadMenuItems.
        /// </summary>
        private readonly List<ScriptLibrary.IMenuItem> _menuItems;

        /// <summary>
        /// The current OutputContext.
        /// </summary>
        private readonly OutputContext _outputContext;

        /// <summary>
        /// Properties Context.
        /// </summary>
        private readonly PropertiesContext _pc;

        /// <summary>
        /// Initializes an instance of ScriptSite.
        /// </summary>
        /// <param name="propertiesContext">Properties context.</param>
        /// <param name="isXHtml">True if this is for XHTML, false for HTML.</param>
        /// <param name="outputContext">The output's context.</param>
        public ScriptSite(PropertiesContext propertiesContext, bool isXHtml, OutputContext outputContext)
        {
            _pc = propertiesContext;
            _isXHtml = isXHtml;
            _outputContext = outputContext;
            _menuItems = new List<ScriptLibrary.IMenuItem>();
        }

        /// <summary>
        /// Scans properties.xml for user menu items. These items are stored in a collection for retrieval later.
        /// </summary>
        /// <param name="outputContext">The OutputContext which provides access to Stylesite.</param>
        public void LoadMenuItems(OutputContext outputContext)
        {
            var factory = UserItemFactory.GetFactory();
            // Each "p" child is one user item; items with item.enabled false, or with no menu
            // location, are skipped.
            var list = _pc.File.GetValueElement(_pc.ParentElement, "user-items.user-items").GetNodeList("p");
            for (var i = 0; i < list.Count; i++)
            {
                var element = (XmlElement)list[i]!;
                if (_pc.File.GetValueBoolean(element, "item.enabled", false))
                {
                    var userItem = factory.Create(outputContext, _pc, element);
                    if (userItem.MenuLocation != MenuLocation.None)
                    {
                        _menuItems.Add(new Scripting.MenuItem(userItem));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value of a data item matching <paramref name="name"/> present in <see cref="OutputContext"/>.
        /// </summary>
        /// <param name="name">Name of the data item.</param>
        /// <returns>Returns the value of the data item.</returns>
        public string GetDataItem(string name)
        {
            return _outputContext.GetDataItem(name);
        }

        /// <summary>
        /// Returns the list of menu items in the specified location.
        /// </summary>
        /// <param name="page">The page on which the menus will be displayed.</param>
        /// <param name="location">The location (enum) where these are to be displayed.</param>
        /// <returns>Returns a list of matching menu items.</returns>
        public List<ScriptLibrary.IMenuItem> GetMenuItems(ScriptLibrary.IScriptPage page, MenuLocation location)
        {
            // Return the list of menu items in the location(s)
            var list = new List<ScriptLibrary.IMenuItem>();
            foreach (var menu in _menuItems)
            {
                // Location is used as a flag set, so one request can match items from several
                // locations, such as upper and lower side menus.
                if ((menu.Location & location) != MenuLocation.None)
                {
                    list.Add(menu);
                }
            }
            // Previous and next page links are added after the user items, so they always come
            // last in side-menu lists.
            AddPreviousAndNext(list, page, location);
            return list;
        }

        private static void AddPreviousAndNext(List<ScriptLibrary.IMenuItem> items, ScriptLibrary.IScriptPage page, MenuLocation location)
        {
            // Previous and next links only appear when a side-menu location is requested; other
            // locations never get them.
            if ((location & (MenuLocation.SideMenuUpper | MenuLocation.SideMenuLower)) != MenuLocation.None)
            {
                if (page.PreviousPageItem is not null)
                {
                    items.Add(page.PreviousPageItem);
                }
                if (page.NextPageItem is not null)
                {
                    items.Add(page.NextPageItem);
                }
            }
        }

        /// <summary>
        /// Return an img element that references the image by specified <paramref name="imageCode"/>.
        /// </summary>
        /// <param name="imageCode">The reference code, short name, to be looked up.</param>
        /// <returns>Returns a string containing an HTML/XHTML img element for the intended image.</returns>
        public string GetImage(string imageCode)
        {
            var filePath = GetImagePath(imageCode);
            if (!string.IsNullOrEmpty(filePath))
            {
                var image = new HtmlImage(filePath)
                {
                    HRef = _pc.Paths.RelativeUrl(filePath),
                };
                // The full-size link is set to the same relative URL as the image itself.
                image.FullSizeHRef = image.HRef;

                var html = new HtmlBuilder()
                {
                    IsXHtml = _isXHtml,
                };
                image.AddImageTag(html, true);
                return html.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the path for the given image code. The user's image folder and then the styles folder are searched.
        /// </summary>
        private string GetImagePath(string imageCode)
        {
            // The file will be in the user images or the styles folder.
            // Search order: User Images, then Styles.
            var filePath = ImageCode.GetFilePath(_pc.Paths.OutputFolder(GedSitePaths.UserImagesFolderName), imageCode);
            // An image in the user images folder takes priority over one with the same code in the
            // styles folder.
            if (!string.IsNullOrEmpty(filePath))
            {
                return filePath;
            }

            return ImageCode.GetFilePath(_pc.Paths.OutputFolder(GedSitePaths.StylesFolderName), imageCode);
        }

        /// <summary>
        /// Returns the plain text of a string containing HTML markup text. The HTML markup is parsed and removed and
        /// the plain text is returned.
        /// </summary>
        /// <param name="text">A string containing HTML markup.</param>
        /// <returns>Returns a string containing the plain text from the HTML markup text.</returns>
        public string GetPlainText(string text)
        {
            // Line breaks become " - " before the tags are stripped, so the text on either side of
            // a break stays apart; "<br />" with a space is not matched.
            text = text.Replace("<br>", " - ");
            text = text.Replace("<br/>", " - ");
            return text.RemoveHtmlTags();
        }

        /// <summary>
        /// Returns the string value of the key.
        /// The key references the 'strings' catalog id.
        /// </summary>
        /// <param name="key">The 'strings' catalog id.</param>
        /// <returns>Returns the string value of the key.</returns>
        public string GetString(string key)
        {
            return _pc.GetStringsValue(key);
        }

        /// <summary>
        /// Returns the String representation of the key.
        /// Properties of class 'string' are read from the 'strings' catalog; all others are read from
        /// <see cref="PropertiesContext"/>, with colors converted to CSS color values.
        /// </summary>
        public string GetValue(string key)
        {
            string value;
            var definition = _pc.Definitions.GetProperty(key);
            // Property class names are compared exactly and with case, so "String" would fall
            // through to the properties file branch.
            if (definition.Class.Equals("string", StringComparison.Ordinal))
            {
                // Look in strings catalog
                value = _pc.GetStringsValue(key);
            }
            else
            {
                value = _pc.File.GetValueString(key, true);
                if (definition.Class.Equals("color", StringComparison.Ordinal))
                {
                    // Color values are passed through CssColor.ColorValue so scripts receive a CSS
                    // color value.
                    value = CssColor.ColorValue(value);
                }
            }

            return value;
        }

        /// <summary>
        /// Returns the <see cref="int"/> representation of a key in <see cref="PropertiesContext"/>.
        /// </summary>
        public int GetValueAsInteger(string key)
        {
            // int.Parse throws FormatException when the stored value is empty or not a number, and
            // uses the current culture.
            return int.Parse(GetValue(key));
        }

        /// <summary>
        /// Returns the plain text version of a String value in <see cref="PropertiesContext"/>.
        /// </summary>
        /// <param name="key">The key to <see cref="PropertiesContext"/> which stores the value.</param>
        /// <returns>Returns the plain text rendition of the value.</returns>
        public string GetValuePlain(string key)
        {
            var s = GetValue(key);
            return GetPlainText(s);
        }

        /// <summary>
        /// HTML encode a string.
        /// </summary>
        /// <param name="s">The string to parse.</param>
        /// <returns>Returns an html encoded string.</returns>
        public string HtmlEncode(string s)
                                        => HttpUtility.HtmlEncode(s);

        /// <summary>
        /// Gets or sets the String representation of the key.
        /// <para>
        /// Getting uses <see cref="GetValue(string)"/>; setting uses <see cref="SetValue(string, string)"/>.
        /// </para>
        /// </summary>
        public string this[string key]
        {
            get => GetValue(key);
            set => SetValue(key, value);
        }

        /// <summary>
        /// Sets a value in Properties.xml.
        /// </summary>
        public void SetValue(string key, string value)
        {
            _pc.File.SetPropertyValue(key, value);
        }
    }
}
