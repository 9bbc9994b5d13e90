/*
 * Builds a user-defined web page from an XML element whose "p" children are the page's items.
 * EmitContent resets the citation state on the output context. It then passes the enabled child
 * items of each page section (head, header, content, sidebar, extra, footer and an unnamed one)
 * through the item factory into one reused HtmlBuilder, and appends each result to the matching
 * slot of the Page. Because the builder is cleared at the start of every section, each section's
 * text must be taken before the next one is built. Citations gathered along the way are written as
 * a numbered list, and the citation state is reset in a finally block. The other members supply
 * this page's title, URL, file name and anchors, and create its Page object.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace GedSite
{
    public sealed class UserItemPage : UserItem, IAnchorSource
    {
        const string kHtmlFileExtension = ".htm";
        /// <summary>
        /// Starting capacity of the shared builder's StringBuilder; it still grows past this if a
        /// section is larger.
        /// </summary>
        const int kDefaultCapacity = 32768;
        /// <summary>
        /// Reused for every section: EmitSectionToHtml clears it and resets its list builder before
        /// each one.
        /// </summary>
        readonly HtmlBuilder _html;
        readonly UserItemFactory _uiFactory;

        public UserItemPage(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
            _html = new(new StringBuilder(kDefaultCapacity), null);
            _uiFactory = UserItemFactory.GetFactory();
            // As a child of another page, this item is a list item and a page item, so
            // EmitSectionToHtml wraps runs of them in a list and writes a link instead of the
            // content.
            ListItem = true;
            PageItem = true;
        }

        /// <summary>
        /// Collect the HTML content from the page item and its children.
        /// </summary>
        public override void EmitContent(Page page, HtmlBuilder html)
        {
            try
            {
                // A fresh reference set per page, so citation numbers start again for each page;
                // subject and context id are cleared so no earlier item's person carries over.
                _oc.CitationReferences = new(_oc.CitationRepositories);
                _oc.Subject = null;
                _oc.CitationContextId = -1;
                // Only the direct "p" children are items; the section filter is applied later,
                // once per section.
                XmlNodeList childNodes = _valueElement.GetNodeList("p");
                _html.SetListBuilder("ul");

                page.ExtraHead += EmitSection(childNodes, page, "head");
                page.ExtraHeader += EmitSection(childNodes, page, "header");
                page.Content.Append(GetTextProperty("item.main-content"));
                // Must be appended before the sidebar call below, because that call clears the
                // shared builder this text lives in.
                page.Content.Append(EmitSectionToHtml(childNodes, page, "content").StringBuilder);
                page.ExtraSideBar += EmitSection(childNodes, page, "sidebar");
                page.ExtraExtra += EmitSection(childNodes, page, "extra");
                page.ExtraFooter += EmitSection(childNodes, page, "footer");
                // The unnamed section's builder text is not kept, but its items still run, so
                // anything they write to the page or output context takes effect.
                EmitSection(childNodes, page, string.Empty);
                // Runs after all sections, so it lists every citation the items added during this
                // call.
                EmitCitationList(_oc, page);
                AdjustPage(page);
            }
            finally
            {
                // Runs even when an item throws, so the next page never starts with this page's
                // citations.
                _oc.CitationReferences = null;
                _oc.CitationContextId = -1;
            }
        }

        /// <summary>
        /// Anchor-producing items are created whatever their section or enabled flag, and each must
        /// implement IAnchorSource or the cast throws InvalidCastException. Their anchors point at
        /// this page's URL, and the main-content text is scanned for anchors as well.
        /// </summary>
        public void AddAnchors(AnchorManager anchors, string parentHref)
        {
            string pageHref = GetUrl();
            string xpath = "p[@k='item-anchor' or @k='item-heading' or @k='item-include' or @k='item-text']";
            XmlNodeList items = _valueElement.GetNodeList(xpath);
            foreach (XmlElement element in items)
            {
                IAnchorSource item = (IAnchorSource)UserItemFactory.GetFactory().Create(_oc, _pc, element);
                item.AddAnchors(anchors, pageHref);
            }

            string str = _pc.File.GetValueString(_valueElement, "item.main-content");
            AddAnchorsFromText(anchors, pageHref, str);
        }

        static void AdjustPage(Page page)
        {
            // On load, if the URL has a fragment, the script passes "#" plus that fragment to
            // ss.openDescendViewAnchor.
            if (page.GetPropertyBoolean("HasDescendView"))
            {
                page.ExtraDocumentReady += "var windowUri=parseUri(window.location.href);" +
                    "if(windowUri.anchor!=''){ss.openDescendViewAnchor('#'+windowUri.anchor);};";
            }
        }

        string EmitSection(XmlNodeList elements, Page page, string section)
        {
            return EmitSectionToHtml(elements, page, section).ToString();
        }

        /// <summary>
        /// Walks the items in document order. Wrapper changes are handled between neighbours, and a
        /// final call with a null current item closes whatever is still open. For example, list
        /// items A and B, then non-list item C, then list item D produce: open list, A, B, close
        /// list, C, open list, D, close list.
        /// </summary>
        HtmlBuilder EmitSectionToHtml(XmlNodeList elements, Page page, string section)
        {
            UserItem previousItem = null;
            _html.StringBuilder.Clear();
            _html.SetListBuilder("ul");
            foreach (XmlElement childElement in elements)
            {
                if (ElementIsForSection(childElement, section))
                {
                    UserItem currentItem = _uiFactory.Create(_oc, _pc, childElement);
                    // Called before the item writes anything, so closing and opening tags land
                    // between the two items' output.
                    ItemTypeChange(_html, currentItem, previousItem);
                    if (currentItem.PageItem)
                    {
                        currentItem.EmitLink(page, _html);
                    }
                    else
                    {
                        currentItem.EmitContent(page, _html);
                    }

                    previousItem = currentItem;
                }
            }

            if (previousItem != null)
            {
                ItemTypeChange(_html, null, previousItem);
            }

            return _html;
        }

        bool ElementIsForSection(XmlElement childElement, string section)
        {
            // An item belongs to a section only if its kind is a definition group item, its
            // enabled value is exactly "1" and its page-section equals the section name exactly. A
            // missing "k" attribute is checked as an empty kind.
            string attributeKind = childElement.GetAttributeValue("k", "");
            if (_pc.Definitions.IsDefinitionGroupItem(attributeKind) == true
                && _pc.File.GetValueString(childElement, "item.enabled") == "1"
                && _pc.File.GetValueString(childElement, "item.page-section") == section)
            {
                return true;
            }

            return false;
        }

        public static void EmitCitationList(OutputContext outputContext, Page page)
        {
            CitationReferences citationList = outputContext.CitationReferences;
            // With no citations, nothing is added to the page, not even a heading.
            if (citationList.Count == 0)
            {
                return;
            }

            List<CitationReference> references = citationList.GetReferences();
            HtmlBuilder html = new();
            html.AppendLine();
            string heading = GetCitationListHeading(outputContext.PropertiesContext);
            if (!string.IsNullOrEmpty(heading))
            {
                html.TagOpenStart("h2").AttributeClass("gs-pe-heading").TagOpenEnd().Append(heading).TagClose().AppendLine("");
            }

            html.TagOpenStart("ol").AttributeClass("gs-cite-list").TagOpenEnd();
            for (int i = 0; i < references.Count; i++)
            {
                CitationReference citationReference = references[i];
                // The list is emitted as an ol, so the i-th entry must carry number i+1. A gap or
                // a duplicate throws instead of letting the visible numbers drift from the
                // citation markers.
                if (citationReference.ReferenceNumber != i + 1)
                {
                    throw new ArgumentException("Reference number mismatch");
                }

                // The id is the citation target for reference number i+1, so markers elsewhere on
                // the page can link to this entry.
                html.TagOpen("li", HtmlUtility.GetClassAttribute("gs-cite-item"),
                    HtmlUtility.GetAttribute("id", PersonEntryCitation.GetTarget(citationList, i + 1)));
                if (citationReference.SourceID >= 0)
                {
                    outputContext.SourceLink.EmitSourceNumber(html, citationReference.SourceID);
                }
                html.Append(citationReference.Text);
                html.TagClose();
            }

            html.TagClose();

            page.Content.Append(html.StringBuilder);
            // Clearing it means a second call without new citations adds nothing.
            citationList.Clear();
        }

        static string GetCitationListHeading(PropertiesContext propertiesContext)
        {
            // The heading text comes from the strings file. The show-title setting below only
            // decides whether it is used.
            string heading = propertiesContext.GetStringsValue("strings-person-entry.citation-section-heading");

            // Find citation list properties element.
            XmlElement peItems = propertiesContext.File.GetValueElement("person-entry.pe-items");
            XmlElement peItemCitationList = peItems.SelectSingleElement("p[@k='pe-item-citation-list']");
            // If the person-entry settings have a citation-list item, its show-title flag (false
            // when absent) chooses between the heading and an empty string; otherwise the heading
            // is always shown.
            if (peItemCitationList != null)
            {
                return propertiesContext.File.GetValueBoolean(peItemCitationList, "pe-item-citation-list.show-title",
                    false) ? heading : string.Empty;
            }

            return heading;
        }

        /// <summary>
        /// The title; on the page of a chart with a subject (item.subject), [S] is the subject's
        /// name, as in the chart's own title.
        /// </summary>
        public override string GetTitle()
        {
            string title = _pc.File.GetValueString(_valueElement, "item.title");
            // An id of 0 means no subject. A nonzero id that is not in the database also leaves
            // the title unsubstituted.
            int id = _pc.File.GetValueInt(_valueElement, "item.subject", false);
            if (id != 0 && Database.People.TryGetItem(id, out Person subject))
                title = TitlePersonSubstitution(title, subject);
            return _oc.ResolveTextCodes(title);
        }

        /// <summary>
        /// Returns the path, name and extension.
        /// </summary>
        public override string GetUrl()
        {
            string fileName = GetFileNameAndExtension();
            // Error pages sit one level up and other pages sit in the user pages folder:
            // "404.shtml" gives "../404.shtml" and "about.htm" gives "../" plus folder name plus
            // "/about.htm".
            return IsErrorPage(fileName) ? $"../{fileName}" : $"../{GedSitePaths.UserPagesFolderName}/{fileName}";
        }

        public Page InitializePage(PageSets pageSets, StringBuilder sb)
        {
            string pageSetName = _pc.File.GetValueString(_valueElement, "item.pageset");
            Page page = new(_oc, sb)
            {
                Title = GetTitle(),
                FileName = GetFileNameAndExtension(),
                PageSet = pageSets[pageSetName],
                Number = 0
            };

            page.IsMainPage = IsMainPage(page.FileName);
            page.IsErrorPage = IsErrorPage(page.FileName);
            if (page.IsErrorPage)
            {
                // Relative links in an error page then resolve against "/up/", whatever URL the
                // server used to return the error.
                page.ExtraHead += "<base href=\"/up/\">";
            }

            // The canonical link always names the user pages folder, error pages included.
            page.ExtraHead += _oc.CanonicalUrl.GetLink(GedSitePaths.UserPagesFolderName, page.FileName);
            return page;
        }

        /// <summary>
        /// Only the file name is kept, without directory or extension, and ".shtml" or ".htm" is
        /// put back. For example, "sub/About.html" gives "About.htm" and "404.SHTML" gives
        /// "404.shtml".
        /// </summary>
        string GetFileNameAndExtension()
        {
            string path = _pc.File.GetValueString(_valueElement, "item.filename");
            string extension;
            if (path.EndsWithIgnoreCase(".shtml") == true)
            {
                extension = ".shtml";
            }
            else
            {
                extension = kHtmlFileExtension;
            }

            return Path.GetFileNameWithoutExtension(path) + extension;
        }

        static bool IsMainPage(string filenameAndExtension)
        {
            // The match ignores case, and only the ".htm" form counts, so "index.shtml" is not a
            // main page.
            return filenameAndExtension.EqualsIgnoreCase("index.htm");
        }

        static bool IsErrorPage(string filenameAndExtension)
        {
            // Both parts must hold: "404.shtml" is an error page, while "about.shtml" and
            // "404.htm" are not.
            return filenameAndExtension.EndsWithIgnoreCase(".shtml") &&
                Path.GetFileNameWithoutExtension(filenameAndExtension).IsAllDigits();
        }

        static void ItemTypeChange(HtmlBuilder html, UserItem currentItem, UserItem previousItem)
        {
            // A null item counts as neither a list item nor a table row, so a null current item
            // closes everything and a null previous item only opens.
            bool previousListItem = previousItem?.ListItem ?? false;
            bool currentListItem = currentItem?.ListItem ?? false;
            if (previousListItem == true && currentListItem == false)
            {
                ListClose(html);
            }

            bool previousTableRow = previousItem?.TableRow ?? false;
            bool currentTableRow = currentItem?.TableRow ?? false;
            if (previousTableRow == true && currentTableRow == false)
            {
                TableClose(html);
            }

            // Closing is done before opening, so the previous wrapper ends before the new one
            // starts.
            if (currentListItem == true && previousListItem == false)
            {
                ListOpen(html);
            }

            if (currentTableRow == true && previousTableRow == false)
            {
                TableOpen(html);
            }
        }

        static void ListOpen(HtmlBuilder html)
        {
            html.ListBuilder.Open();
        }

        static void ListClose(HtmlBuilder html)
        {
            html.ListBuilder.Close();
        }

        static void TableOpen(HtmlBuilder html)
        {
            html.TagOpen("table");
        }

        static void TableClose(HtmlBuilder html)
        {
            html.TagClose();
        }
    }
}
