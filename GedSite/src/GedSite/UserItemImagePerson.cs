/*
 * Renders a person's primary image as a user item, linked to that person's page. EmitContent
 * collects alignment, CSS class, lightbox and thumbnail limits into ImageRenderOptions and passes
 * them to the static EmitImage. EmitImage looks up the person, finds the primary image exhibit,
 * picks an embed handler from page flags and renders through it. A person reference is added to
 * the page afterwards when the item asks for one.
 */
using System.Reflection;
using System.Xml;

using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;

using GedSite.ExhibitHandlers;

namespace GedSite
{
    public sealed class UserItemImagePerson : UserItem
    {
        #region Constructors

        public UserItemImagePerson(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
        }

        #endregion

		#region Methods

		public override void EmitContent(Page page, HtmlBuilder html)
		{
			int id = _pc.File.GetValueInt(_valueElement, "item.id", false);
			string align = GetAlignment();
			bool addReference = _pc.File.GetValueBoolean(_valueElement, "item.add-reference", false);

			string cssClass = _pc.File.GetValueString(_valueElement, "item.css-class");
			bool showLightbox = _pc.File.GetValueBoolean(_valueElement, "item.show-lightbox", false);

			// If the thumbnail option is none, compared case-insensitively, both limits stay at
			// int.MaxValue. Otherwise the configured thumbnail width and height replace them.
			int width = int.MaxValue;
			int height = int.MaxValue;

			if (!_pc.File.GetValueString(_valueElement, "item.thumbnail-option").EqualsIgnoreCase("none"))
			{
				width = _pc.File.GetValueInt(_valueElement, "item.thumbnail-width", false);
				height = _pc.File.GetValueInt(_valueElement, "item.thumbnail-height", false);
			}

			string linkHRef = _oc.PersonLink.GetFullHRef(id);

			ImageRenderOptions options = new ImageRenderOptions(align, width, height,
				linkHRef, cssClass, showLightbox, true);
			EmitImage(_oc, html, id, options);

			if (addReference)
			{
				_oc.AddPersonReferenceLink(page, id);
			}
		}

		/// <summary>
		/// The inline alignment key is read only when the item-image-person-header definition group
		/// declares it; otherwise item.align is used.
		/// </summary>
		private string GetAlignment()
		{
			PropertyDefinitionGroup group =
				_oc.PropertiesContext.Definitions.GetGroup("item-image-person-header");
			if (group.HasProperty("item.align-inline"))
			{
				return _pc.File.GetValueString(_valueElement, "item.align-inline");
			}

			return _pc.File.GetValueString(_valueElement, "item.align");
		}

		/// <summary>
		/// An unknown id is logged as an error. A person with no primary image, or whose image file
		/// is missing, produces no output.
		/// </summary>
		public static void EmitImage(OutputContext outputContext, HtmlBuilder html,
			int id, ImageRenderOptions imageRenderOptions)
		{
			Person person = Database.People.GetItemOrNull(id);
			if (person == null)
			{
				log.Error("Invalid person ID '{0}' emitting person image", id.ToString());
				return;
			}

            // get page flags from the alignment and the person's primary image
		    ExhibitPage pageFlags = ImageRenderOptions.GetExhibitPageFromAlignment(imageRenderOptions.Alignment);
		    ImageExhibit imageExhibit = outputContext.ExhibitsHandler.GetPrimaryImage(person);
            if (imageExhibit == null || !imageExhibit.FileExists())
            {
                return;
            }

            // set scale flags based on image width
		    if (imageExhibit.Width() > kMinScaleWidth)
		    {
		        pageFlags |= ExhibitPage.Scale;
		    }

            ImageEmbed handler = (ImageEmbed)outputContext.ExhibitsHandler.GetHandler(ExhibitType.Image, pageFlags);
			handler.PrepareToRender(imageExhibit, pageFlags, ExhibitParent.Person);
			handler.Render(html, imageRenderOptions, person);
		}

	    public const int kMinScaleWidth = 250;

		#endregion

		#region Fields

		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

		#endregion
    }
}
