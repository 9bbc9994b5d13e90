/*
 * Converts one image-gallery user item from the source element into a property element for the
 * target document. Convert reads each setting as a child value with an empty default and maps the
 * page-section and clear labels through fixed maps. When no folder is given it stops early and
 * returns a lone "ignore" element that carries a reason text. On success it registers page
 * properties through the shared SdfConverter and returns the new item.
 */
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Xml;
using CalnoVia.Utility;
using CalnoVia.Text;
using System.IO;

namespace GedSite.SDF
{
    internal sealed class ItemImageGallery : IUserItemConverter
    {
        /// <summary>
        /// Shared converter, used only after a successful conversion to add page properties for
        /// this item.
        /// </summary>
        private readonly SdfConverter _sdfConverter;
        
        public ItemImageGallery(SdfConverter sdfConverter)
        {
            _sdfConverter = sdfConverter;
        }
        
        public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
        {
            XmlDocument owner = pc.File.DocumentElement.OwnerDocument;
            string title = ssElement.GetChildValue("title", "");
            string enabled = ssElement.GetChildValue("enabled", "");
            string boxWidth = ssElement.GetChildValue("box-width", "");
            string boxHeight = ssElement.GetChildValue("box-height", "");
            string thumbWidth = ssElement.GetChildValue("thumb-width", "");
            string thumbHeight = ssElement.GetChildValue("thumb-height", "");
            string showCaption = ssElement.GetChildValue("show-caption", "");
            string showFilename = ssElement.GetChildValue("show-filename", "");
            string pageSection = ssElement.GetChildValue("ps", "");
            // The map string lists each source label followed by the key written to the output;
            // the link and list converters in this namespace use the same section map.
            pageSection = PropertyMaps.TransformEnumIndex(pageSection, "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer");
            string clear = ssElement.GetChildValue("clear", "");
            clear = PropertyMaps.TransformEnumIndex(clear, "Both:both:Left:left:Right:right:None:none");
            string folder = ssElement.GetChildValue("folder", "");
            // A gallery without a folder has nothing to show, so an element named ignore with an
            // explanatory text is returned instead, and no page properties are added for it.
            if (string.IsNullOrEmpty(folder))
            {
                XmlElement ignore = owner.CreateElement("ignore");
                ignore.AppendChild(owner.CreateTextNode("Folder property is empty"));
                return ignore;
            }
            
            
            var item = new PropertyElement(owner, "item-image-gallery",
                    new PropertyElement(owner, "item.title", title),
                    new PropertyElement(owner, "item.enabled", enabled),
                    new PropertyElement(owner, "item.user-folder", folder),
                    new PropertyElement(owner, "item-image-gallery.box-height", boxHeight),
                    new PropertyElement(owner, "item-image-gallery.box-width", boxWidth),
                    new PropertyElement(owner, "item-image-gallery.thumb-width", thumbWidth),
                    new PropertyElement(owner, "item-image-gallery.thumb-height", thumbHeight),
                    new PropertyElement(owner, "item-image-gallery.show-caption", showCaption),
                    new PropertyElement(owner, "item-image-gallery.show-filename", showFilename),
                    new PropertyElement(owner, "item.page-section", pageSection),
                    new PropertyElement(owner, "item.clear-both", clear)
                    ).Element;
            // Runs only on the success path, after the item exists, and passes the enabled value
            // read above through unchanged.
            _sdfConverter.AddPageProperties(gsParent, ssElement, enabled, false, string.Empty);
            return item;
        }
    }
}
