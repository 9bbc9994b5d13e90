namespace GedSite.ScriptLibrary
{
    public partial interface IScriptPageSet
    {
        /// <summary>
        /// Writes the page through the page set's layout.
        /// </summary>
        void RenderPage(Page page);
    }
}
