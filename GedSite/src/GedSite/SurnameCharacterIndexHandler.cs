/*
 * Builds one HTML list with a link for each distinct surname index character, held in Html. The
 * pager drives it: CollectionStart opens the list, RenderItem feeds each entry's group key (its
 * character) to a StringChange, and each change appends a link. CollectionEnd closes the list.
 * Page boundaries produce no output here.
 */
using System;
using System.Collections.Generic;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Windows;
using GedSite.UserItems;

namespace GedSite
{
    internal class SurnameCharacterIndexHandler : IPagedItemHandler<SurnameIndexEntry>
    {
        private readonly string _surnameIndexLinkFormat;
        private readonly StringChange surnameCharacterChange;
        private IPager<SurnameIndexEntry> pager;

        public SurnameCharacterIndexHandler(OutputContext outputContext, NameIndexOptions options)
        {
            // The placeholders are the surname index page, the character's code and the character.
            // For page 2 and 'B' the link is "si2.htm#ci66" with text "B", matching the "ci" ids
            // that SurnameIndexPageHandler writes.
            _surnameIndexLinkFormat = "<li><a href=\"../" + options.Folder + "/si{0}.htm#ci{1}\">{2}</a></li>";

            // These come from the same options as SurnameIndexPageHandler's, so this pager's page
            // numbers match the surname index pages.
            ItemsPerPage = options.SurnamesPerPage;
            Reserve = options.SurnameIndexReserve;
            Html = new HtmlBuilder() { IsXHtml = outputContext.IsXHtml };
            surnameCharacterChange = new StringChange();
            surnameCharacterChange.Changed += new EventHandler<StringChangedEventArgs>(SurnameCharacterChange_Change);
        }

        public HtmlBuilder Html { get; private set; }
        public int ItemsPerPage { get; private set; }
        public int Reserve { get; private set; }

        public void CollectionStart(IPager<SurnameIndexEntry> pager, IEnumerable<SurnameIndexEntry> collection)
        {
            this.pager = pager;
            Html.TagOpenStart("ul").AttributeClass("gs-character-index".AsSpan()).TagOpenEnd();
        }

        public void CollectionEnd(IPager<SurnameIndexEntry> pager, IEnumerable<SurnameIndexEntry> collection)
        {
            Html.TagClose();
        }

        public void PageStart(IPager<SurnameIndexEntry> pager, IEnumerable<SurnameIndexEntry> collection,
            int pageNumber, int firstItem, int lastItem)
        {
        }

        public void PageEnd(IPager<SurnameIndexEntry> pager, IEnumerable<SurnameIndexEntry> collection,
            int pageNumber, int firstItem, int lastItem)
        {
        }

        private void SurnameCharacterChange_Change(object sender, StringChangedEventArgs e)
        {
            RenderSurnameCharacter();
        }

        private void RenderSurnameCharacter()
        {
            // CurrentPage is the page where the character's first surname falls, so the link opens
            // that character's heading.
            Html.Append(_surnameIndexLinkFormat, pager.CurrentPage,
                Convert.ToInt32(pager.Item.SurnameCharacter).ToString(), pager.Item.SurnameCharacter.ToString());
        }

        public void RenderItem(IPager<SurnameIndexEntry> pager, IEnumerable<SurnameIndexEntry> collection, SurnameIndexEntry item)
        {
            surnameCharacterChange.SetValue(item.GroupKey, StringComparison.OrdinalIgnoreCase);
        }
    }
}
