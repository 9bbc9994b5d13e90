/*
 * Renders the enabled user pages defined under the user-items property tree and writes each one as
 * a file, reporting progress and honoring cancellation. GetUserItemPages collects the pages depth
 * first. DoWork then renders and saves each page that should be made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Windows;
using CalnoVia.Xml;

namespace GedSite
{
    using BackgroundWorker = System.ComponentModel.BackgroundWorker;
    using DoWorkEventArgs = System.ComponentModel.DoWorkEventArgs;

    internal sealed class UserPagesMakerAsync
    {
        private static readonly CalnoVia.Utility.ILogger log = CalnoVia.Utility.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod());

        public UserPagesMakerAsync(OutputContext outputContext)
        {
            this._outputContext = outputContext;
            this._pc = outputContext.PropertiesContext;
            this._pageSets = outputContext.PageSets;
        }

        public void DoWork(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // The progress form arrives as the worker argument and shows each page's title.
            FormProgress formProgress = e.Argument as FormProgress;

            string userPagesMessage = _pc.GetName("ui.making-user-pages") + " ";
            string userPagesFolder = _pc.Paths.OutputFolder(GedSitePaths.UserPagesFolderName);

            XmlElement parentElement = this._pc.File.GetValueElement(this._pc.ParentElement, "user-items.user-items");
            List<UserItemPage> pages = this.GetUserItemPages(parentElement);
            string outputFolderPath = this._pc.Paths.OutputFolder();

            double progress = 0.0;
            // Each page that is made adds an equal share: with 8 pages the reports are 12, 25, 37,
            // 50 and so on up to 100. Skipped pages add nothing, so the bar can stop short of 100.
            double progressStep = 100.0 / pages.Count;

            worker.ReportProgress(0);

            StringBuilder sb = new StringBuilder(128000);

            foreach (UserItemPage uip in pages)
            {
                // One builder is reused for every page. InitializePage receives it and the
                // rendered page text ends up there, so it is cleared before each page.
                sb.Clear();

                Page page = uip.InitializePage(this._pageSets, sb);

                // When MakeUserPages is false, only the main page is made.
                if (this._outputContext.MakeUserPages || page.IsMainPage)
                {
                    log.Info($"Making page \"{page.Title}\" (\"{page.FileName}\")");
                    formProgress.Message = userPagesMessage + page.Title;

                    uip.EmitContent(page, (CalnoVia.Html.HtmlBuilder)page.Html);

                    (page.PageSet as PageSet).RenderPage(page);

                    string saveFilePath = Path.Combine(userPagesFolder, page.FileName);
                    if (page.IsErrorPage) // File is in the root folder
                    {
                        saveFilePath = Path.Combine(outputFolderPath, page.FileName);
                    }

                    FileUtility.WriteAllText(saveFilePath, sb, true, false);

                    // Update the progress
                    worker.ReportProgress((int)Math.Truncate(progress += progressStep));

                    // Checked after each written page, so cancelling stops before the next page
                    // and leaves the files already written.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        private List<UserItemPage> GetUserItemPages(XmlElement parentElement)
        {
            List<UserItemPage> userPages = new List<UserItemPage>();

            // Set up the factory
            UserItemFactory factory = UserItemFactory.GetFactory();

            // Build list
            GetUserItemPages(userPages, factory, parentElement);

            return userPages;
        }

        /// <summary>
        /// Visits every item-page child and adds it only when item.enabled is true. It always
        /// descends into the child, so an enabled page beneath a disabled one is still made.
        /// Parents come before their children in the list.
        /// </summary>
        private void GetUserItemPages(List<UserItemPage> userPages, UserItemFactory factory, XmlElement parentElement)
        {
            foreach (XmlElement userItemElement in parentElement.GetNodeList("p[@k='item-page']"))
            {
                if (_pc.File.GetValueBoolean(userItemElement, "item.enabled", false))
                {
                    UserItemPage uip = factory.Create(_outputContext, _pc, userItemElement) as UserItemPage;
                    userPages.Add(uip);
                }
                GetUserItemPages(userPages, factory, userItemElement);
            }
        }

        private readonly OutputContext _outputContext;
        private readonly PropertiesContext _pc;
        private readonly PageSets _pageSets;
    }

}
