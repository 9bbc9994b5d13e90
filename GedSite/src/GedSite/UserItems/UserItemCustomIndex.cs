/*
 * Defines a page item for a custom name index. GetUrl points at the first page of either the name
 * or the surname index in the item's configured folder. MakePage creates that folder and runs a
 * name index maker with person and name filters taken from the item's element. NameIndexOptions
 * gathers page sizes and first-page content, reading different keys when the element is the
 * document root (the Names page) than when it is a custom index item.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace GedSite.UserItems
{
    internal class UserItemCustomIndex : UserItem, IPageItem
    {
        /// <summary>
        /// {0} is the folder and {1} the file, so folder "people" and "ni1.htm" give
        /// "../people/ni1.htm".
        /// </summary>
        private const string kUrlRelativePathFormat = "../{0}/{1}";

        public UserItemCustomIndex(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
            : base(oc, pc, element, id)
        {
            ListItem = true;
            PageItem = true;
        }

        /// <summary>
        /// Nothing is emitted inline; the index pages come from MakePage.
        /// </summary>
        public override void EmitContent(Page page, HtmlBuilder html) { }

        /// <summary>
        /// A link-to of "name-page" targets ni1.htm; any other value targets si1.htm, so folder
        /// "idx" with "surname-page" gives "../idx/si1.htm".
        /// </summary>
        public override string GetUrl()
        {
            string folder = _pc.File.GetValueString(_valueElement, "item-custom-index-main.folder");
            if (_pc.File.GetValueString(_valueElement, "item-custom-index-main.link-to") == "name-page")
            {
                return string.Format(kUrlRelativePathFormat, folder,
                    string.Format("ni{0}.htm", "1"));
            }
            return string.Format(kUrlRelativePathFormat, folder,
                string.Format("si{0}.htm", "1"));
        }

        /// <summary>
        /// The folder is created first, and both filters are added before DoWork, which receives
        /// the caller's worker and event arguments unchanged.
        /// </summary>
        public void MakePage(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Create output folder.
            string folder = _pc.File.GetValueString(_valueElement, "item-custom-index-main.folder");
            Directory.CreateDirectory(_pc.Paths.OutputFolder(folder));

            NameIndexOptions options = new NameIndexOptions(_pc, _valueElement,folder, GetTitle());
            NameIndexMakerAsync makerAsync = new NameIndexMakerAsync(_oc, options);
            makerAsync.AddPersonFilter(_valueElement);
            makerAsync.AddNameFilter(_valueElement);
            makerAsync.DoWork(worker, e);
        }
    }

    internal sealed class NameIndexOptions
    {
        public NameIndexOptions(PropertiesContext pc, XmlElement valueElement, string folder, string title)
        {
            this.Folder = folder;
            this.Title = title;
            this.TitlePrefix = title.Wrap(string.Empty, " - ");

            PropertyFile f = pc.File;
            // The stored setting switches references off, so it is negated.
            this.AddReferences = !GetValueBoolean(f, valueElement, "page-sizes.add-references-off", "item.add-references-off");
            this.SurnamesPerPage = GetValueInt(f, valueElement, "page-sizes.surnames-per-page", "item.surnames-per-page");
            this.SurnameIndexReserve = GetValueInt(f, valueElement, "page-sizes.surname-index-reserve", "item.surname-index-reserve");
            this.NamesPerIndexPage = GetValueInt(f, valueElement, "page-sizes.names-per-index-page", "item.names-per-index-page");
            this.NameIndexReserve = GetValueInt(f, valueElement, "page-sizes.name-index-reserve", "item.name-index-reserve");

            // The root element puts its Names content on the surname first page. A custom index
            // linking to "surname-page" does the same with its own content, and any other link-to
            // puts it on the name first page. The other field is always set to empty.
            if (valueElement == f.DocumentElement)
            {
                // Indexes on the Names page.
                this.FirstSurnamePageContent = f.GetValueString(valueElement, "names.first-page-content");
                this.FirstNamePageContent = string.Empty;
            }
            else if (f.GetValueString(valueElement, "item-custom-index-main.link-to") == "surname-page")
            {
                // Custom Index that links to the Surnames index.  Use relevant parts of the Names page.
                this.FirstSurnamePageContent = f.GetValueString(valueElement, "item-custom-index-main.first-page-content");
                this.FirstNamePageContent = string.Empty;
            }
            else
            {
                // Custom Index that links to the Names index.  Use relevant parts of the Names page.
                this.FirstNamePageContent = f.GetValueString(valueElement, "item-custom-index-main.first-page-content");
                this.FirstSurnamePageContent = string.Empty;
            }
        }

        /// <summary>
        /// Uses key1 for the document root element and key2 for a custom item element, passing
        /// false through to the property file in both cases.
        /// </summary>
        private static int GetValueInt(PropertyFile file, XmlElement valueElement, string key1, string key2)
        {
            bool firstTime = (valueElement == file.DocumentElement);
            return firstTime
                ? file.GetValueInt(valueElement, key1, false)
                : file.GetValueInt(valueElement, key2, false);
        }

        private static bool GetValueBoolean(PropertyFile file, XmlElement valueElement, string key1, string key2)
        {
            bool firstTime = (valueElement == file.DocumentElement);
            return firstTime
                ? file.GetValueBoolean(valueElement, key1, false)
                : file.GetValueBoolean(valueElement, key2, false);
        }

        public bool AddReferences { get; }
        public string FirstNamePageContent { get; }
        public string FirstSurnamePageContent { get; }
        public int NameIndexReserve { get; }
        public int NamesPerIndexPage { get; }
        public string Folder { get; }
        public int SurnameIndexReserve { get; }
        public int SurnamesPerPage { get; }
        public string Title { get; }
        public string TitlePrefix { get; }
    }
}
