/*
 * Builds the enabled dynamic pedigree and exhibit gallery user items and has each one make its
 * page on a background worker, while reporting progress to a progress form. DoWork first collects
 * the items from the enabled "p" elements. It then creates the user-pages and thumbnail output
 * folders and calls MakePage on each item in turn. Before each item it puts the item type and
 * title on the form, and after each item it reports the running percent and checks for
 * cancellation.
 */
using System.ComponentModel;
using System.Xml;

using CalnoVia.Extensions;
using CalnoVia.Properties;
using CalnoVia.Windows;
using CalnoVia.Xml;

namespace GedSite
{
    internal sealed class PageItemMakerAsync
    {
        private readonly OutputContext _oc;
        private readonly PropertiesContext _pc;
        private readonly FormProgress _progressForm;

        public PageItemMakerAsync(OutputContext outputContext, FormProgress progressForm)
        {
            _oc = outputContext;
            _pc = outputContext.PropertiesContext;
            _progressForm = progressForm;
        }

        public void DoWork(BackgroundWorker worker, DoWorkEventArgs e)
        {
            XmlElement parentElement = _pc.File.GetValueElement(_pc.ParentElement, "user-items.user-items");

            // Create the page items
            List<IPageItem> pageItems = GetPageItems(parentElement);

            double count = 0.0;
            // Each finished item adds an equal share of 100; with 4 items the reports are 25, 50,
            // 75 and 100. With no items the division gives infinity, but the loop never runs, so
            // it is never reported.
            double incrementProgress = 100.0 / pageItems.Count;

            // Initialise the BackgroundWorker progress and percent.
            worker.ReportProgress(0);

            System.IO.Directory.CreateDirectory(_pc.Paths.OutputFolder(GedSitePaths.UserPagesFolderName));
            System.IO.Directory.CreateDirectory(_pc.Paths.OutputFolder(GedSitePaths.ThumbFolderName));

            foreach (IPageItem pageItem in pageItems)
            {
                // Display the progress.
                if (pageItem is UserItem userItem)
                {
                    // The format text receives the item type's display name, looked up by its key,
                    // as {0} and the item's title as {1}.
                    string message = _pc.GetName("ui.making-generic-item");
                    string key = userItem.ItemKey;
                    string item = _pc.GetName(key);
                    _progressForm.Message = string.Format(message, item, userItem.GetTitle());
                }

                pageItem.MakePage(worker, e);

                worker.ReportProgress((int)Math.Truncate(count += incrementProgress));

                // Cancellation is only checked after MakePage returns, so the current item always
                // finishes before the loop stops.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private List<IPageItem> GetPageItems(XmlElement parentElement)
        {
            // Find User Items

            List<IPageItem> pageItems = new List<IPageItem>();

            UserItemFactory factory = UserItemFactory.GetFactory();

            foreach (XmlElement element in parentElement.GetNodeList("//p"))
            {
                string key = element.GetAttribute("k");
                // Only these two keys become page items, and only when item.enabled is true; every
                // other "p" element is ignored.
                if (key == "item-dyn-ped" || key == "item-exhibit-gallery")
                {
                    bool enabled = _pc.File.GetValueBoolean(element, "item.enabled", false);
                    if (enabled)
                    {
                        IPageItem userItem = factory.Create(_oc, _pc, element) as IPageItem;
                        pageItems.Add(userItem);
                    }
                }
            }

            return pageItems;
        }
    }
}
