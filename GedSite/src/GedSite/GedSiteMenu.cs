/*
 * Supplies the menu theme's file locations to the base CSS property set: the properties folder is
 * the subfolder of "Menus" named by the "theme.menu" value, and the CSS, script and graphics
 * locations come from the base class's propertiesFolder field with fixed file names.
 */
using CalnoVia.Properties;

namespace GedSite
{
    internal sealed class GedSiteMenu : CssPropertySet
    {
        private const string kSetType = "Menu";
        private const string kCssFileName = "menu.css";
        private const string kScriptFileName = "menu.cs";
        private const string kPropertiesFileName = "menu.xml";
        private const string kSubFolder = "Menus";

        public GedSiteMenu(PropertiesContext context) : base(context, kSetType)
        {
            propertiesFileName = kPropertiesFileName;
            propertiesProperty = "theme.menu";
        }

        protected override string GetPropertiesFolder()
        {
            var name = _pc.File.GetValueString("theme.menu", false);
            return _pc.FolderSet.GetSubFolder(kSubFolder, name);
        }

        protected override string GetCssFilePath() => Path.Combine(propertiesFolder, kCssFileName);

        protected override string GetScriptPath() => Path.Combine(propertiesFolder, kScriptFileName);

        /// <summary>
        /// Menu graphics come only from the menu's own properties folder.
        /// </summary>
        protected override List<string> GetGraphicFolders() => [propertiesFolder];
    }
}
