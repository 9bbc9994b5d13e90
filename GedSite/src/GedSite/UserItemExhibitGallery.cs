using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using GedSite.ExhibitHandlers;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using JetBrains.Annotations;

namespace GedSite
{
	/// <summary>
	/// Page item that builds paged gallery pages of image exhibits chosen by parent filters and
	/// property filters.
	/// </summary>
	public sealed class UserItemExhibitGallery : UserItem, IPageItem
	{
		private const string kHtmlFileExtension = ".htm";
		private const string kUrlRelativePathFormat = @"../{0}/{1}";

		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

		private IExhibitPredicate _personExhibitFilter;
		private IExhibitPredicate _tagExhibitFilter;
		private IExhibitPredicate _citationExhibitFilter;
		private IExhibitPredicate _sourceExhibitFilter;
		private IExhibitPredicate _placeExhibitFilter;
		private List<IExhibitPredicate> _filters;

		private string _sortSequence;

		/// <summary>
		///   Initializes a new instance of the <see cref = "UserItemExhibitGallery" /> class.
		/// </summary>
		/// <param name = "oc">The Output Context.</param>
		/// <param name = "pc">The Property Info Context.</param>
		/// <param name = "element">The XML element.</param>
		/// <param name = "id">The unique ID for this item.</param>
		public UserItemExhibitGallery(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
			: base(oc, pc, element, id)
		{
			ListItem = true;
			PageItem = true;
		}

		/// <summary>
		///   Gets the exhibit references.
		/// </summary>
		internal List<ExhibitReference> Exhibits { get; private set; }

		internal string UserCssClass { get; private set; }

		internal string ClearClass { get; private set; }

		/// <summary>
		///   Emits the content for this item type
		/// </summary>
		/// <param name = "page">The Output page.</param>
		/// <param name = "html">The Output Html.</param>
		public override void EmitContent(Page page, HtmlBuilder html)
		{ }

		/// <summary>
		///   Gets or sets the page set.
		/// </summary>
		/// <value>The page set.</value>
		public PageSet PageSet { get; internal set; }

		/// <summary>
		///   Makes this exhibit gallery page.
		/// </summary>
		public void MakePage([NotNull] BackgroundWorker worker, [NotNull] DoWorkEventArgs e)
		{
			// These values, and PageSet, must be set before the handler is created, because the
			// handler reads them from this item.
			ClearClass = GetClearClass("item.clear-both");
			UserCssClass = _pc.File.GetValueString(_valueElement, "item.css-class");

			_sortSequence = _pc.File.GetValueString(_valueElement, "item-gallery-header.sort-sequence");

			SetFilters();
			Exhibits = GetFilteredExhibits();

			PageSet = _oc.PageSets[_pc.File.GetValueString(_valueElement, "item.pageset")];
			ExhibitGalleryPageHandler handler = new ExhibitGalleryPageHandler(_oc, this, _valueElement);
			Pager<ExhibitReference> itemPager = new Pager<ExhibitReference>(Exhibits, handler);
			// With no exhibits the pager is bypassed and a single empty page is rendered in its
			// place.
			if (Exhibits.Count > 0)
				itemPager.RenderCollection();
			else
				handler.RenderEmptyPage(itemPager, Exhibits);
		}

		/// <summary>
		/// Gets the relative url.
		/// </summary>
		/// <returns>Item's relative Url.</returns>
		public override string GetUrl()
		{
			return string.Format(kUrlRelativePathFormat, GedSitePaths.UserPagesFolderName, GetFileNameAndExtension());
		}

		/// <summary>
		///   Gets the name of the file.
		/// </summary>
		/// <returns>
		///   The gallery's base filename with an .htm extension.
		///   This name is base on the actual page filename.
		/// </returns>
		public string GetFileNameAndExtension()
		{
			return Path.GetFileNameWithoutExtension(_pc.File.GetValueString(_valueElement, "item.filename")) + kHtmlFileExtension;
		}

		/// <summary>
		///   Gets the name of the base file.
		/// </summary>
		/// <returns>The gallery's base filename</returns>
		public string GetBaseFileName()
		{
			return Path.GetFileNameWithoutExtension(_pc.File.GetValueString(_valueElement, "item.filename"));
		}

		/// <summary>
		///   Gets the filtered exhibits.
		/// </summary>
		/// <returns>A list of exhibit references</returns>
		[NotNull]
		private List<ExhibitReference> GetFilteredExhibits()
		{
			log.Info("Getting filtered exhibits");

			List<ExhibitReference> exhibits = new List<ExhibitReference>();

			for (int idx = 0; idx < _oc.ExhibitReferences.Count; idx++)
			{
				ExhibitReference currentReference = _oc.ExhibitReferences[idx];
				// Only image exhibits are eligible; every other exhibit type is skipped before any
				// filter runs.
				if (currentReference.Exhibit is ImageExhibit)
				{
					// The parent filter runs first, so the property filters are evaluated only for
					// references it accepts.
					bool shouldAdd = FilterByParent(currentReference);
					if (shouldAdd)
						shouldAdd = _filters.Evaluate(currentReference);
					if (shouldAdd)
						exhibits.Add(currentReference);
				}
			}

			SortExhibits(exhibits);

			return exhibits;
		}

		/// <summary>
		/// Filter's the exhibits by filtering the parent element containing the exhibit.
		/// </summary>
		/// <param name="reference">The ExhibitReference to filter..</param>
		/// <returns>True if the ExhibitReference's parent element passes the filter; otherwise false.</returns>
		private bool FilterByParent(ExhibitReference reference)
		{
			bool shouldAdd;

			switch (reference.ParentType)
			{
			// Family-owned exhibits go through the same filter as person-owned ones.
			case ExhibitParent.Person:
			case ExhibitParent.Family:
				shouldAdd = _personExhibitFilter.Filter(reference);
				break;

			case ExhibitParent.Tag:
				shouldAdd = _tagExhibitFilter.Filter(reference);
				break;

			case ExhibitParent.SourceCitation:
				shouldAdd = _citationExhibitFilter.Filter(reference);
				break;

			case ExhibitParent.Source:
				shouldAdd = _sourceExhibitFilter.Filter(reference);
				break;

			case ExhibitParent.Place:
				shouldAdd = _placeExhibitFilter.Filter(reference);
				break;

			// Exhibits whose parent is of any other kind are always excluded.
			default:
				shouldAdd = false;
				break;
			}

			return shouldAdd;
		}

		/// <summary>
		///   Sets the filters.
		/// </summary>
		private void SetFilters()
		{
			// Called from MakePage before filtering, because FilterByParent reads these fields and
			// throws if they are null.
			_personExhibitFilter = new PersonExhibitPredicate(_pc, _valueElement);
			_tagExhibitFilter = new ParentExhibitPredicate(_pc, _valueElement, "parent-tag");
			_citationExhibitFilter = new ParentExhibitPredicate(_pc, _valueElement, "parent-citation");
			_sourceExhibitFilter = new ParentExhibitPredicate(_pc, _valueElement, "parent-source");
			_placeExhibitFilter = new ParentExhibitPredicate(_pc, _valueElement, "parent-place");

			_filters = new List<IExhibitPredicate>();
			_filters.AddFilter(new ExhibitTitlePredicate(_pc, _valueElement));
			_filters.AddFilter(new ExhibitCaptionPredicate(_pc, _valueElement));
			_filters.AddFilter(new ExhibitFileNamePredicate(_pc, _valueElement));
			_filters.AddFilter(new ExhibitFilePathPredicate(_pc, _valueElement));
			_filters.AddFilter(new ExhibitNotePredicate(_pc, _valueElement));
			_filters.AddFilter(new ExhibitShortTitlePredicate(_pc, _valueElement));
			_filters.AddFilter(new PersonFilterPredicate(_pc, _valueElement));
		}

		private void SortExhibits(List<ExhibitReference> exhibits)
		{
			// An unrecognised or empty sort key leaves exhibits in their original reference order.
			switch (_sortSequence)
			{
			case "caption":
				// Caption sorting follows the project-wide caption preference, not a setting on
				// this item.
				ImageCaptionPreference preference = ImageExhibit.GetCaptionPreferenceFromKey(_pc.File.GetValueString("exhibits.caption-preference"));
				exhibits.Sort(ExhibitReference.SortCaptionComparison(preference));
				break;

			case "date":
				// "date" relies on ExhibitReference's default ordering.
				exhibits.Sort();
				break;

			case "filename":
				exhibits.Sort(ExhibitReference.SortFileNameComparison);
				break;

			case "title":
				exhibits.Sort(ExhibitReference.SortTitleComparison);
				break;

			case "short-title":
				exhibits.Sort(ExhibitReference.SortShortTitleComparison);
				break;
			}
		}
	}
}
