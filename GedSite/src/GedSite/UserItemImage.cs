/*
 * Renders a user-configured image item into page HTML. EmitContent reads the image path and
 * display settings for the item, loads the image's metadata, and fills an HtmlImage whose classes,
 * caption, alt and title text come from those settings or from the embedded metadata.
 * IsThumbnailNeeded then chooses between a generated thumbnail and the full-size image. It must
 * run first, because it loads the thumbnail limits into _thumbSize, which EmitResizedImage reads.
 * The current page is kept in _page so the link builder can record person references against it.
 */
using System.Reflection;
using System.Xml;

using CalnoVia.Html;
using CalnoVia.Imaging;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;

using MetadataExtractor.Util;

namespace GedSite
{
    public sealed class UserItemImage : UserItem
    {
        #region Constructors

        public UserItemImage(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
        }

        #endregion
        
        #region Methods

		public override void EmitContent(Page page, HtmlBuilder html)
		{
            // Kept so GetLinkUrl, which takes no page argument, can record a person reference on
            // the page being emitted.
            _page = page;

            // Get the image and url for it

            string source = _pc.File.GetValueString(_valueElement, "item.image");
			// With no image configured, nothing at all is written for this item.
			if (string.IsNullOrEmpty(source))
			{
				return;
			}

            // The configured source is relative to the input folder. If no relative URL can be
            // made for the resulting path, the item is skipped.
            string inputFilePath = Path.Combine(_pc.Paths.InputFolder(), source);
            string urlPath = _pc.Paths.RelativeUrl(inputFilePath);
			if (string.IsNullOrEmpty(urlPath))
			{
				return;
			}

            string cssClass = _pc.File.GetValueString(_valueElement, "item.css-class");

            // Metadata is read from the input file itself. It supplies the dimensions, the
            // embedded caption and the alt text used below.
            ImageMetadata metadata = new ImageMetadata(inputFilePath);

            // The full-size URL is set here for both paths. HRef, width and height are filled in
            // by whichever emit method runs next.
            HtmlImage htmlImage = new HtmlImage
                                      {
                                          CaptionClass = "gs-caption",
                                          Caption = GetCaptionForImage(metadata),
                                          ContainerClass = 
                                              "gs-img" +
                                              GetAlignClass("gs-img-", "item.align").Prefix(" ") +
                                              GetClearClass("item.clear").Prefix(" ") +
                                              cssClass.Prefix(" "), 
                                          ScaleClass = "gs-img-scale",
                                          FullSizeHRef = urlPath,
                                          AltAttribute = GetAltText(metadata),
                                          TitleAttribute = _pc.File.GetValueString(_valueElement, "item.title-attribute"),
                                      };

            // Besides deciding, this call loads _thumbSize, which EmitResizedImage depends on.
            if (IsThumbnailNeeded(metadata))
            {
                EmitResizedImage(html, htmlImage, metadata);
            }
            else
            {
                EmitFullImage(html, htmlImage, metadata);
            }
		}

        private string GetAltText(ImageMetadata metadata)
        {
            // Use the alt-attribute from the user item setting if there is one, otherwise
            // get it from the metadata

            string altText = _pc.File.GetValueString(_valueElement, "item.alt-attribute");
	        if (string.IsNullOrEmpty(altText))
	        {
	            altText = metadata.AltText;
	        }

            return altText;
        }

        private string GetCaptionForImage(ImageMetadata metadata)
        {
            // Are we using the caption from the metadata?

            if (_pc.File.GetValueBoolean(_valueElement, "item.use-embedded-caption", false))
            {
                return metadata.Caption;
            }

            // No, use the caption from the user item settings
            return _pc.File.GetValueString(_valueElement, "item.image-caption");
        }

        /// <summary>
        /// The image is shown at its own size, with HRef equal to the full-size URL and the
        /// dimensions taken straight from the metadata.
        /// </summary>
        private void EmitFullImage(HtmlBuilder html, HtmlImage htmlImage, ImageMetadata metadata)
        {
			// no scaling needed
			htmlImage.Height = metadata.Height;
			htmlImage.HRef = htmlImage.FullSizeHRef;
			htmlImage.Width = metadata.Width;
			htmlImage.AddContainerTag(html, GetImageOptions());
        }

		private void EmitResizedImage(HtmlBuilder html, HtmlImage htmlImage, ImageMetadata metadata)
		{
			// The thumbnail size comes from the configured limits and the real dimensions, and the
			// thumbnail file is written into the output thumbnail folder.
			ImageSize thumbSize = _thumbSize.ResizeShrinkOnly(metadata.Width, metadata.Height);
			string thumbName = Thumbnail.Create(metadata.FilePath,
                _pc.Paths.OutputFolder(GedSitePaths.ThumbFolderName),
                thumbSize);
			log.Info($"Created '{thumbName}' from '{metadata.FilePath}'");
			htmlImage.Height = thumbSize.Height;
			// The href goes one folder up from the page; for example, a thumbnail named a.jpg
			// becomes ../ plus the thumb folder name plus /a.jpg.
			htmlImage.HRef = "../" + GedSitePaths.ThumbFolderName + "/" + thumbName;
			htmlImage.Width = thumbSize.Width;
			htmlImage.AddContainerTag(html, GetImageOptions());
		}

        private ImageOptions GetImageOptions()
        {
            ImageOptions options = new ImageOptions
            {
				AllowScaling = true,
				ClassPrefix = "gs",
                LinkHRef = GetLinkUrl(),
                ShowLightbox = GetShowLightbox(),
            };

            return options;
        }

		/// <summary>
		/// For link type person, returns the person's href and optionally records a reference on
		/// the current page. For url, returns the URL as entered. For any other type, returns an
		/// empty string.
		/// </summary>
		private string GetLinkUrl()
		{
			string linkType = _pc.File.GetValueString(_valueElement, "item-image-link.type");
			if (linkType == "person")
			{
				int id = _pc.File.GetValueInt(_valueElement, "item-image-link.id", false);
				if (_pc.File.GetValueBoolean(_valueElement, "item-image-link.add-reference", false))
				{
					_oc.AddPersonReferenceLink(_page, id);
				}
				return _oc.PersonLink.GetFullHRef(id);
			}

			if (linkType == "url")
			{
				string url = _pc.File.GetValueString(_valueElement, "item-image-link.url");
				return url;
			}

			return string.Empty;
		}

        private bool GetShowLightbox()
        {
            return _pc.File.GetValueBoolean(_valueElement, "item.show-lightbox", false);
        }

	    /// <summary>
	    /// True only when the option is not exactly none, both limits are positive and the image
	    /// exceeds either limit. For example, limits of 200 x 150 with an 800 x 600 image give
	    /// true. A 180 x 120 image gives false, and so does a limit of 0 on either side.
	    /// </summary>
	    private bool IsThumbnailNeeded(ImageMetadata metadata)
		{
		    if (!_pc.File.GetValueString(_valueElement, "item.thumbnail-option").Equals("none"))
		    {
				GetThumbsizeParameters();
				if ((_thumbSize.Width > 0) && (_thumbSize.Height > 0))
				{
					if ((metadata.Width > _thumbSize.Width) || (metadata.Height > _thumbSize.Height))
					{
						return true;
					}
				}
			}
			return false;
		}

		private void GetThumbsizeParameters()
		{
			int width = _pc.File.GetValueInt(_valueElement, "item.thumbnail-width", false);
			int height = _pc.File.GetValueInt(_valueElement, "item.thumbnail-height", false);
			_thumbSize = new ImageSize(width, height);
		}

		#endregion

		#region Fields

		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
    
		/// <summary>
		/// Set only by GetThumbsizeParameters, so it is unset until IsThumbnailNeeded has run with
		/// a thumbnail option other than none.
		/// </summary>
		private ImageSize _thumbSize;
        private Page _page;

        #endregion
    }
}
