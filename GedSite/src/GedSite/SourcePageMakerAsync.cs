/*
 * Writes the site's source pages. DoWork groups the output context's source references by the page
 * number SourceLink gives each source ID, and wraps the groups in a PagerByGrouping when any
 * exist. RenderPages creates the output folder and renders the groups in turn, reporting progress
 * and stopping on cancellation. RenderPage builds a Page with a title, file name, canonical link
 * and optional previous/next footer links. It lists each source as an HTML list item with its
 * formatted text and exhibits, renders the page through the source page set, and writes it to the
 * path SourceLink gives for that page number.
 */
using GedSite.ScriptLibrary;
using GedSite.Scripting;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Utility;
using CalnoVia.Windows;
using System.ComponentModel;
using System.Reflection;
using System.Text;

namespace GedSite
{
    internal sealed class SourcePageMakerAsync
    {
        private readonly OutputContext _oc;
        private readonly PropertiesContext _pc;
        private readonly PageSets _pageSets;
        private readonly SourceLink _sourceLink;
        private readonly SourceTemplates _sourceTemplates;
        private readonly bool _includePrevNext;
        private readonly string _pageTitle;
        private readonly string _nextItemCaption;
        private readonly string _prevItemCaption;
        private static readonly ILogger log = LogManager.GetLogger(MethodInfo.GetCurrentMethod());

        public SourcePageMakerAsync(OutputContext outputContext)
        {
            _oc = outputContext;
            _pc = outputContext.PropertiesContext;
            _sourceLink = outputContext.SourceLink;
            _pageSets = outputContext.PageSets;
            _sourceTemplates = outputContext.SourceTemplates;

            // Captions, the title template and the prev/next option are read once here and reused
            // for every page.
            _pageTitle = _pc.GetStringsValue("strings-pages.title-source-page");
            _nextItemCaption = _pc.GetStringsValue("strings-pages.next-page-caption");
            _prevItemCaption = _pc.GetStringsValue("strings-pages.prev-page-caption");
            _includePrevNext = _pc.File.GetValueBoolean("pageset-sourcepage.include-prev-next", false);
        }

        private int GetSourcePageNumber(SourceReference source)
        {
            return _sourceLink.GetPageNumber(source.ID);
        }

        public void DoWork(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // RenderPages sets this form's Message for each page, so the progress form is expected
            // as the worker argument.
            var progressForm = e.Argument as FormProgress;

            // Each group's key is a page number. For example, if sources 3 and 7 both map to page
            // 1, they form one group with key 1. LINQ GroupBy keeps groups in the order their keys
            // first appear.
            var sourcesByPage = _oc.SourceReferences.ToList().GroupBy(source => GetSourcePageNumber(source));
            log.Info("Source pages={0}", sourcesByPage.Count().ToString(@"#0"));

            if (sourcesByPage.Any())
            {
                var pagedSources = new PagerByGrouping<SourceReference>(sourcesByPage);
                log.Info("First page={0}, last page={1}", pagedSources.FirstPage.ToString(), pagedSources.LastPage.ToString());
                this.RenderPages(worker, e, progressForm, pagedSources);
            }
        }

        private void RenderPages(BackgroundWorker worker, DoWorkEventArgs e, FormProgress progressForm, PagerByGrouping<SourceReference> pagedSources)
        {
            var message = _pc.GetName("ui.making-source-page");
            var folder = _pc.Paths.OutputFolder(GedSitePaths.SourcePagesFolderName);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            double progress = 0.0;
            // The 100 percent is spread evenly over the pages. For 4 pages, delta is 25 and the
            // reports are 25, 50, 75 and 100 after an initial 0.
            double delta = 100.0 / pagedSources.Count;

            worker.ReportProgress(0);
            foreach (var sourcePage in pagedSources.Pages)
            {
                var title = string.Format(message, sourcePage.Key);
                log.Info(title);
                progressForm.Message = title;

                RenderPage(pagedSources, sourcePage);

                // Progress is advanced before it is truncated to a whole percentage.
                worker.ReportProgress((int)Math.Truncate(progress += delta));

                // Cancellation is checked only after a page has been written, so a cancelled run
                // never leaves a page half-written by this loop.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        private void RenderPage(PagerByGrouping<SourceReference> pagedSources, IGrouping<int, SourceReference> sourcePage)
        {
            // The number is formatted with "n0" in the site culture; for example, 1234 becomes
            // "1,234" in a culture that groups digits with commas.
            var page = new Page(_oc)
            {
                PageSet = _pageSets["pageset-sourcepage"],
                Title = string.Format(_pageTitle, sourcePage.Key.ToString("n0", _oc.SiteCulture)),
                FileName = _sourceLink.GetPageFilename(sourcePage.Key),
                Number = sourcePage.Key,
                FirstPageNumber = pagedSources.FirstPage,
                LastPageNumber = pagedSources.LastPage
            };

            // AddPageLinks treats a neighbour number of zero or less as no page.
            page.PreviousPageNumber = pagedSources.PreviousPage(page.Number);
            page.NextPageNumber = pagedSources.NextPage(page.Number);

            page.ExtraHead += _oc.CanonicalUrl.GetLink(GedSitePaths.SourcePagesFolderName, page.FileName);

            this.AddPageLinks(page);

            page.Content.Append("<ul class=\"gs-source-list\">");

            foreach (SourceReference sourceReference in sourcePage)
            {
                // The full Source is looked up in Database.Sources by the reference's ID.
                this.RenderSource(page, Database.Sources[sourceReference.ID]);
            }

            page.Content.Append("</ul>");

            (page.PageSet as PageSet).RenderPage(page);

            FileUtility.WriteAllText(_sourceLink.GetPagePathByPageNumber(page.Number), page.Html.StringBuilder);
        }

        private void RenderSource(Page page, Source source)
        {
            var sb = new StringBuilder(512);

            // Steps: format with the source template, replace double angles, linkify URLs
            // according to LinkifyUrl, replace emails in the resulting string, then append
            // exhibits after all text replacement.
            _sourceTemplates.FormatSource(source, sb);
            sb.ReplaceDoubleAngles();
            ReplaceUrl.ReplaceUrls(sb, _oc.LinkifyUrl);

            string extraText = sb.ToString();
            extraText = EmailReplace.ReplaceEmails(extraText);

            extraText += this.GetExhibits(source);

            // For source ID 12 this writes an li with id "s12" whose text begins "[S12] ", so the
            // element id can serve as a link target within the page.
            page.Content.Append(@"<li class=""gs-source-item"" id=""s")
                .Append(source.ID)
                .Append(@""">[S")
                .Append(source.ID)
                .Append("] ")
                .Append(extraText)
                .Append("</li>");
        }

        private string GetExhibits(Source source)
        {
            // Exhibit HTML is built only when the source has exhibits; otherwise nothing is
            // appended.
            if (source.Exhibits.Count > 0)
            {
                var sb = new HtmlBuilder();
                _oc.ExhibitsHandler.AddSourceExhibits(sb, source);
                return sb.ToString();
            }
            return string.Empty;
        }

        private void AddPageLinks(Page page)
        {
            // With the option on, both footer items are set whenever at least one neighbour
            // exists, and the missing side gets an empty href. For example, the first of three
            // pages gets an empty Previous and a Next linking to page 2. A lone page gets neither
            // item.
            if (_includePrevNext)
            {
                if (page.PreviousPageNumber > 0 || page.NextPageNumber > 0)
                {
                    if (page.PreviousPageNumber > 0)
                    {
                        page.PreviousPageItem = new MenuItem(_prevItemCaption, _sourceLink.GetPageHRef(page.PreviousPageNumber), MenuLocation.Footer, true);
                    }
                    else
                    {
                        page.PreviousPageItem = new MenuItem(_prevItemCaption, string.Empty, MenuLocation.Footer, true);
                    }

                    if (page.NextPageNumber > 0)
                    {
                        page.NextPageItem = new MenuItem(_nextItemCaption, _sourceLink.GetPageHRef(page.NextPageNumber), MenuLocation.Footer, true);
                    }
                    else
                    {
                        page.NextPageItem = new MenuItem(_nextItemCaption, string.Empty, MenuLocation.Footer, true);
                    }
                }
            }
        }
    }
}
