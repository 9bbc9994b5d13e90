namespace GedSite.ScriptLibrary
{
    /// <summary>
    /// The site as scripts see it: settings, strings, menus and images.
    /// </summary>
    public interface IScriptSite
    {
        string this[string key] { get; set; }

        string GetDataItem(string name);

        List<IMenuItem> GetMenuItems(IScriptPage page, MenuLocation location);

        string GetImage(string imageCode);

        string GetPlainText(string text);

        string GetString(string key);

        string GetValue(string key);

        int GetValueAsInteger(string key);

        string GetValuePlain(string key);

        string HtmlEncode(string s);

        void SetValue(string key, string value);
    }
}
