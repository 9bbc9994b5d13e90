/*
 * Turns a user-item XML element into the UserItem subclass that matches its "k" attribute, and
 * gives each created item a running id. One shared instance is created lazily under a lock. The id
 * counter lives on that instance, and Reset sets it back to 1. Some keys share a class, for
 * example both CSS keys, both JavaScript keys, both plain link keys, and "item-heading" with
 * "item-text". Any key without a case throws.
 */
using System;
using System.Xml;
using GedSite.Charts;
using CalnoVia.Properties;
using CalnoVia.Xml;
using JetBrains.Annotations;

namespace GedSite
{
	/// <summary>
	/// The constructor is private, so GetFactory is the only way to obtain an instance.
	/// </summary>
	public sealed class UserItemFactory
	{

		private static UserItemFactory _instance = null;
		private static readonly object _padlock = new object();
		/// <summary>
		/// This counter stays 0 until Reset is called, so Create called before Reset numbers its
		/// first item 0.
		/// </summary>
		private int _nextUserItemId;

		public static UserItemFactory GetFactory()
		{
			lock (_padlock)
			{
				// The null check runs inside the lock, so only one instance is ever created, even
				// when several threads call at once.
				if (_instance == null)
					_instance = new UserItemFactory();
				return _instance;
			}
		}

		private UserItemFactory()
		{ }

		public void Reset()
		{
			_nextUserItemId = 1;
		}

		[NotNull]
		public UserItem Create([NotNull] OutputContext oc, [NotNull] PropertiesContext pc, [NotNull] XmlElement element)
		{
			// Get the type of item then create and return a derived instance of UserItem
			string key = element.GetAttributeValue("k", "");
			// The id is taken before the switch. A key that ends in the default case still
			// advances the counter, even though no item is returned.
			int id = _nextUserItemId++;
			switch (key)
			{
			case "item-page":
				return new UserItemPage(oc, pc, element, id);

			case "item-anchor":
				return new UserItemAnchor(oc, pc, element, id);

			case "item-box-descendant":
				return new BoxDescendant(oc, pc, element, id);

			case "item-box-pedigree":
				return new BoxPedigree(oc, pc, element, id);

			case "item-box-relations":
				return new BoxRelations(oc, pc, element, id);

			case "item-box-relationship":
				return new BoxRelationship(oc, pc, element, id);

			case "item-calendar":
				return new UserItemCalendar(oc, pc, element, id);

			case "item-css-link":
				return new UserItemCss(oc, pc, element, id);

			// Both the link and the text CSS keys construct UserItemCss with the same arguments.
			case "item-css-text":
				return new UserItemCss(oc, pc, element, id);

			case "item-custom-index":
				return new UserItems.UserItemCustomIndex(oc, pc, element, id);

			// "item-data" elements get a UserItemNoOperation instance.
			case "item-data":
				return new UserItemNoOperation(oc, pc, element, id);

			case "item-dyn-ped":
				return new UserItemDynamicPedigree(oc, pc, element, id);

			case "item-exhibit-gallery":
				return new UserItemExhibitGallery(oc, pc, element, id);

			case "item-extra-extra":
				return new UserItemExtraExtra(oc, pc, element, id);

			case "item-extra-footer":
				return new UserItemExtraFooter(oc, pc, element, id);

			case "item-extra-header":
				return new UserItemExtraHeader(oc, pc, element, id);

			case "item-extra-sidebar":
				return new UserItemExtraSideBar(oc, pc, element, id);

			case "item-heading":
				return new UserItemHeading(oc, pc, element, id);

			case "item-head-text":
				return new UserItemHead(oc, pc, element, id);

			case "item-id-lookup":
				return new UserItemIdLookup(oc, pc, element, id);

			case "item-image":
				return new UserItemImage(oc, pc, element, id);

			case "item-image-gallery":
				return new UserItemImageGallery(oc, pc, element, id);

			case "item-image-person":
				return new UserItemImagePerson(oc, pc, element, id);

			case "item-include":
				return new UserItemInclude(oc, pc, element, id);

			case "item-indented-descendant":
				return new IndentedDescendant(oc, pc, element, id);

			case "item-indented-pedigree":
				return new IndentedPedigree(oc, pc, element, id);

			case "item-javascript-link":
				return new UserItemJavascript(oc, pc, element, id);

			case "item-javascript-text":
				return new UserItemJavascript(oc, pc, element, id);

			case "item-link":
				return new UserItemLink(oc, pc, element, id);

			case "item-link-anchor":
				return new UserItemLinkAnchor(oc, pc, element, id);

			case "item-link-fixed":
				return new UserItemLink(oc, pc, element, id);

			case "item-link-pedigree":
				return new UserItemLinkPedigree(oc, pc, element, id);

			case "item-link-person":
				return new UserItemPersonLink(oc, pc, element, id);

			case "item-list-type":
				return new UserItemListType(oc, pc, element, id);

			case "item-lop":
				return new UserItemListOfPeople(oc, pc, element, id);

			case "item-map":
				return new UserItemMap(oc, pc, element, id);

			case "item-name-icons-table":
				return new UserItemNameIconsTable(oc, pc, element, id);

			case "item-person-events":
				return new UserItemPersonEvents(oc, pc, element, id);

			case "item-ptoc":
				return new UserItemPageToC(oc, pc, element, id);

			case "item-search":
				return new UserItemSiteSearch(oc, pc, element, id);

			case "item-slideshow":
				return new UserItemSlideshow(oc, pc, element, id);

			// "item-text" also becomes UserItemHeading. That class writes a heading tag only when
			// the key is "item-heading", so these items emit only their anchor and text.
			case "item-text":
				return new UserItemHeading(oc, pc, element, id);

			default:
				// A missing attribute reaches this case as an empty key.
				throw new ArgumentException("No class for UserItem key '" + key + "'");
			}
		}
	}
}
