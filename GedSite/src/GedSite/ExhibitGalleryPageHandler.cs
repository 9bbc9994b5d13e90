/*
 * Writes an exhibit gallery as one or more HTML pages in the user pages folder, driven by a pager
 * calling CollectionStart, PageStart, RenderItem for each exhibit on the page, PageEnd, and
 * finally CollectionEnd. Items per page, header content, box and thumbnail sizes and page-link
 * captions are read once in the constructor from the gallery's value element. PageStart creates
 * the Page held in the page field and opens the gallery div in the shared HtmlBuilder; RenderItem
 * appends one box per exhibit, creating its thumbnail; PageEnd closes the div, moves the markup
 * into the page, clears the builder and writes the file.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using GedSite.ExhibitHandlers;
using GedSite.Scripting;
using CalnoVia.Html;
using CalnoVia.Imaging;
using CalnoVia.Properties;
using CalnoVia.Utility;

namespace GedSite
{
    internal class ExhibitGalleryPageHandler
        :
            IPagedItemHandler<ExhibitReference>
    {
        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

        readonly OutputContext _oc;
        readonly PropertiesContext _pc;
        readonly string _outputFolderPath;
        readonly string _thumbFolderPath;
        readonly string _exhibitFolderPath;
        readonly UserItemExhibitGallery _galleryItem;
        readonly string _fileName;
        readonly PageSet _pageSet;
        readonly HtmlBuilder _html;
        /// <summary>
        /// Both content blocks are converted to HTML paragraphs once here; the first-page content
        /// is added to page one only and the all-pages content to every page.
        /// </summary>
        readonly string _firstPageContent;
        readonly string _allPagesContent;
        readonly string _itemStyle;
        readonly ImageSize _thumbSize;
        readonly string _nextTitle;
        readonly string _prevTitle;
        /// <summary>
        /// The page being built; set by PageStart and read by PageEnd, so every PageEnd must follow
        /// a PageStart.
        /// </summary>
        Page page;


        public int ItemsPerPage { get; private set; }

        /// <summary>
        /// Always zero for this handler.
        /// </summary>
        public int Reserve { get; private set; }


        public ExhibitGalleryPageHandler(
                OutputContext outputContext,
                UserItemExhibitGallery galleryItem,
                XmlElement valueElement)
        {
            _oc = outputContext;
            _pc = outputContext.PropertiesContext;
            _outputFolderPath = _pc.Paths.OutputFolder(GedSitePaths.UserPagesFolderName);
            _thumbFolderPath = _pc.Paths.OutputFolder(GedSitePaths.ThumbFolderName);
            _exhibitFolderPath = _pc.Paths.OutputFolder(GedSitePaths.ExhibitFolderName);

            _galleryItem = galleryItem;

            _fileName = galleryItem.GetBaseFileName();

            _html = new HtmlBuilder();

            _pageSet = galleryItem.PageSet;

            ItemsPerPage = _pc.File.GetValueInt(valueElement, "item-gallery-header.items-per-page");

            _firstPageContent
                    = _pc.File.GetValueString(valueElement, "item-gallery-header.first-page-content");

            if (!string.IsNullOrEmpty(_firstPageContent))
            {
                _firstPageContent = _firstPageContent.TextToHtml("p");
            }

            _allPagesContent
                    = _pc.File.GetValueString(valueElement, "item-gallery-header.all-pages-content");

            if (!string.IsNullOrEmpty(_allPagesContent))
            {
                _allPagesContent = _allPagesContent.TextToHtml("p");
            }

            Reserve = 0;

            var boxWidth = _pc.File.GetValueInt(valueElement, "item-gallery-header.box-width");

            var boxHeight = _pc.File.GetValueInt(valueElement, "item-gallery-header.box-height");

            // Doubled braces are literal CSS braces; box width 200 and height 150 give
            // <style>.gs-img-gallery{width:200px;height:150px}</style>, which every page receives.
            _itemStyle
                    = $"<style>.gs-img-gallery{{width:{boxWidth}px;height:{boxHeight}px}}</style>";

            var thumbWidth = _pc.File.GetValueInt(valueElement, "item-gallery-header.thumb-width");
            var thumbHeight = _pc.File.GetValueInt(valueElement, "item-gallery-header.thumb-height");

            // Bound for thumbnails; each image's own width and height are passed to
            // ResizeShrinkOnly against it in RenderItem.
            _thumbSize = new(thumbWidth, thumbHeight);

            _nextTitle = _pc.GetStringsValue("strings-pages.next-page-caption");

            _prevTitle = _pc.GetStringsValue("strings-pages.prev-page-caption");
        }

        /// <summary>
        /// Writes page one with no items by calling PageStart and PageEnd with -1 as first and last
        /// item, so the page holds the header content and an empty gallery div.
        /// </summary>
        internal void RenderEmptyPage(
                IPager<ExhibitReference> pager,
                IEnumerable<ExhibitReference> collection)
        {
            PageStart(pager, collection, 1, -1, -1);
            PageEnd(pager, collection, 1, -1, -1);
        }

        public void CollectionStart(
                IPager<ExhibitReference> pager,
                IEnumerable<ExhibitReference> collection)
        {
            log.Info("Making Exhibit Gallery \"{0}\" (\"{1}\")",
                    _galleryItem.GetTitle(),
                    _galleryItem.GetBaseFileName());
        }

        public void CollectionEnd(
                IPager<ExhibitReference> pager,
                IEnumerable<ExhibitReference> collection)
        {

        }

        public void PageStart(
                IPager<ExhibitReference> pager,
                IEnumerable<ExhibitReference> collection,
                int pageNumber,
                int firstItem,
                int lastItem)
        {
            log.Info(
                    "Start of page {0}, items {1} to {2}",
                    pageNumber.ToString(),
                    firstItem.ToString(),
                    lastItem.ToString());

            page = new Page(_oc)
            {
                PageSet = _pageSet,
                FileName = GetPageFileName(pageNumber),
                Number = pageNumber,
                FirstPageNumber = pager.FirstPage,
                LastPageNumber = pager.LastPage,
                PreviousPageNumber = pager.PreviousPage,
                NextPageNumber = pager.NextPage
            };

            // Each page gets a canonical link to its own file in the user pages folder.
            page.ExtraHead +=
                _oc.CanonicalUrl.GetLink(GedSitePaths.UserPagesFolderName, page.FileName);

            page.ExtraCss += _itemStyle;

            var title = _galleryItem.GetTitle();

            // A single page keeps the plain gallery title; otherwise the number is appended with
            // format "n0" in the site culture, e.g. "Photos - 2", or "Photos - 1,200" in an
            // English culture.
            if (pager.PageCount <= 1)
            {
                page.Title = title;
            }
            else
            {
                page.Title = title + " - " + pageNumber.ToString("n0", _oc.SiteCulture);
            }

            AddPageLinks(page);

            // First-page content is added to page one only.
            if (pageNumber == 1)
            {
                page.Content.Append(_firstPageContent);
            }
            page.Content.Append(_allPagesContent);

            // Left open until PageEnd closes it, so every box RenderItem writes nests inside it.
            _html.TagOpen("div", HtmlUtility.GetClassAttribute("gs-gallery", _galleryItem.UserCssClass, _galleryItem.ClearClass));
        }

        /// <summary>
        /// One gallery box: the exhibit's thumbnail opening the image in the lightbox, the caption linking to the page that shows it,
        /// with the caption the site prefers. Exhibits that are not images get their title only.
        /// </summary>
        public void RenderItem(
                IPager<ExhibitReference> pager,
                IEnumerable<ExhibitReference> collection,
                ExhibitReference item)
        {
            // The gs-img-gallery class lets the box size from _itemStyle apply to each box.
            _html.TagOpenStart(HtmlTag.Div).AttributeClass("gs-img", "gs-img-gallery").TagOpenEnd();
            string caption;
            if (item.Exhibit is CalnoVia.Genealogy.ImageExhibit imageExhibit)
            {
                caption = imageExhibit.Caption(_oc.CaptionPreference);
                string filePath = Path.Combine(_exhibitFolderPath, item.SiteFileName);
                // The size written to the img tag is the same one used to create the thumbnail, so
                // the markup matches the file.
                ImageSize thumbSize = _thumbSize.ResizeShrinkOnly(imageExhibit.Width(), imageExhibit.Height());
                // The thumbnail is made from the exhibit's file in the exhibit output folder; the
                // returned name forms the thumbnail href.
                string thumbName = Thumbnail.Create(filePath, _thumbFolderPath, thumbSize);
                var htmlImage = new HtmlImage
                {
                    Width = thumbSize.Width,
                    Height = thumbSize.Height,
                    HRef = GedSitePaths.ThumbFolderHRef + thumbName,
                    FullSizeHRef = GedSitePaths.ExhibitFolderHRef + item.SiteFileName,
                };
                // Scaling is off, the image links to the full-size file, and the caption doubles
                // as alt text.
                ImageOptions options = GetImageOptions(htmlImage.FullSizeHRef);
                options.AltText = caption;
                htmlImage.AddImageTag(_html, options);
            }
            else
            {
                // Non-image exhibits get no image, only a caption from the title or, when it is
                // null, the site file name.
                caption = item.Exhibit.Title ?? item.SiteFileName;
            }
            // An empty caption leaves the box without a caption link, but the box is still closed
            // below.
            if (!string.IsNullOrEmpty(caption))
            {
                _html.TagOpenStart(HtmlTag.Div).AttributeClass("gs-caption").TagOpenEnd()
                    .TagOpenStart("a").AttributeHRef(item.PageHRef).TagOpenEnd().Append(caption).TagClose()
                    .TagClose();
            }
            _html.TagClose();
        }

        public void PageEnd(
                IPager<ExhibitReference> pager,
                IEnumerable<ExhibitReference> collection,
                int pageNumber,
                int firstItem,
                int lastItem)
        {
            // Closes the gallery div from PageStart; Clear afterwards keeps the next page from
            // repeating these items, since the builder is shared across pages.
            _html.TagClose();
            page.Content.Append(_html.StringBuilder);

            _html.Clear();

            (page.PageSet as PageSet).RenderPage(page);

            // The rendered page goes to the user pages folder under the name set in PageStart,
            // replacing any file of that name.
            var filePath = Path.Combine(_outputFolderPath, page.FileName);
            File.WriteAllText(filePath, page.Html.ToString());
        }


        private static ImageOptions GetImageOptions(string linkHRef)
        {
            return new ImageOptions()
            {
                AllowScaling = false,
                ClassPrefix = "gs",
                LinkHRef = linkHRef,
                InGallery = true
            };

        }

        private string GetPageFileName(int pageNumber)
        {
            // Page one keeps the base name and later pages add their number, e.g. base "family"
            // gives family.htm, family-2.htm, family-3.htm; page links use the same rule.
            return pageNumber == 1 ? _fileName + ".htm" : $"{_fileName}-{pageNumber}.htm";
        }

        private void AddPageLinks(Page page)
        {
            // Links are set only when a neighbour exists, and then both are set: the side whose
            // number is not above zero gets an empty href, e.g. page one of three has an empty
            // previous link and a next link to family-2.htm. A single page gets neither.
            if (page.PreviousPageNumber > 0 || page.NextPageNumber > 0)
            {
                if (page.PreviousPageNumber > 0)
                {
                    page.PreviousPageItem = new MenuItem(
                            _prevTitle,
                            GetPageFileName(page.PreviousPageNumber),
                            ScriptLibrary.MenuLocation.Inline,
                            true);
                }
                else
                {
                    page.PreviousPageItem = new MenuItem(
                            _prevTitle,
                            string.Empty,
                            ScriptLibrary.MenuLocation.Inline,
                            true);
                }

                if (page.NextPageNumber > 0)
                {
                    page.NextPageItem = new MenuItem(
                            _nextTitle,
                            GetPageFileName(page.NextPageNumber),
                            ScriptLibrary.MenuLocation.Inline,
                            true);
                }
                else
                {
                    page.NextPageItem = new MenuItem(
                            _nextTitle,
                            string.Empty,
                            ScriptLibrary.MenuLocation.Inline,
                            true);
                }
            }
        }
    }
}
