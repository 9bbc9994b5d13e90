/*
 * Locates the active theme's files: the theme named by the theme.theme property is found as a
 * folder under the Themes subfolder of the folder set, and its properties, CSS and script files
 * are read from that folder. It also lists the folders holding theme graphics and can reset
 * properties that the theme does not set.
 */
using System.Collections.Generic;
using System.IO;
using CalnoVia.Properties;


namespace GedSite
{
    internal sealed class GedSiteTheme
        :
            CssPropertySet
    {
        const string kSetType = "Theme";

        const string kCssFileName = "theme.css";

        const string kScriptFileName = "theme.cs";

        const string kPropertiesFileName = "theme.xml";

        const string kSubFolder = "Themes";

        public GedSiteTheme(PropertiesContext context)
            :
            base(context, kSetType)
        {
            propertiesFileName = kPropertiesFileName;
            // With set type "Theme" this yields "theme.theme", the property that names the
            // selected theme.
            propertiesProperty = $"theme.{kSetType.ToLower()}";
        }

        public string ThemePath
        {
            get
            {
                return Path.Combine(propertiesFolder, kPropertiesFileName);
            }
        }

        protected override string GetPropertiesFolder()
        {
            var folder = _pc.File.GetValueString("theme.theme", false);

            return _pc.FolderSet.GetSubFolder(kSubFolder, folder);

        }

        protected override string GetCssFilePath()
        {
            return Path.Combine(propertiesFolder, kCssFileName);
        }

        protected override string GetScriptPath()
        {
            return Path.Combine(propertiesFolder, kScriptFileName);
        }

        protected override List<string> GetGraphicFolders()
        {
            var list = new List<string>();

            foreach (string folder
                     in
                     _pc.FolderSet.NewFolderSetForSubFolder(kSubFolder, false).Folders)
            {
                list.Add(folder);
            }

            // The folder set's Themes folders are reversed and the selected theme's own folder is
            // appended, so it always ends the list.
            list.Reverse();
            list.Add(propertiesFolder);

            return list;
        }

        /// <summary>
        ///     Resets the properties that are currently in use that are not
        ///     part of a theme back to their default values.
        /// </summary>
        public void ResetNonThemeProperties()
        {
            // Uses the theme.xml path set in the constructor and passes the prefix "theme-", built
            // from the lower-cased set type.
            string themePath = Path.Combine(propertiesFolder, propertiesFileName);
            var theme = new Theme(kSetType);
            theme.ResetNonThemeProperties(_pc, themePath, $"{kSetType.ToLower()}-");
        }
    }
}
