using CalnoVia.Properties;
using CalnoVia.Xml;
using System;
using System.Collections.Generic;
using System.Xml;

namespace GedSite.Cards
	{
	/// <summary>Generates the ICardItem tree for a specific person card specification. </summary>
	/// <remarks>A person card is composed of a tree of various ICardItems. We traverse the
	/// card-item tree while generating a card to determine if certain items should be rendered or not.
	/// A tag set block is an items rendered for each tag that meets its filter. Tags in tag sets
	/// are optionally grouped by type (e.g., all occupation tags are in one block, ).
	/// </remarks>
	sealed class CardItemCreator
		{
		/// <summary>
		/// Returns null for any kind not listed; GetItems skips nulls, so unknown kinds vanish from
		/// the card without error.
		/// </summary>
		public static ICardItem? GetItem(OutputContext context, XmlElement element)
			{
			string kind= element.GetAttribute("k");
			switch(kind)
				{
				case "pe-item-tag-set-card-field":
					// The flag separates inline fields from block fields; block fields render in a
					// div and ignore prior output.
					return new Field(context, element, false);
					
				case "pe-item-tag-set-card-block-field":
					return new Field(context, element, true);
					
				case "pe-item-tag-set-card-group-all":
					return new Group(context, element, false);
					
				case "pe-item-tag-set-card-group-alt":
					return new Group(context, element, true);
					
				case "pe-item-tag-set-card-block":
					return new Block(context, element);
					
				default:
					// We ignore other element kinds
					break;
				}
			return null;
			}

		public static List<ICardItem> GetItems(OutputContext context, XmlElement parent)
			{
			List<ICardItem> items= new List<ICardItem>();
			PropertyFile file= context.PropertiesContext.File;

			// Create each of the items. We don't use the SubElements iterator because we must
			// support disabled members.
			XmlNodeList? itemList= parent.GetNodeList("p");
			if(itemList != null)
				{
				for(int ix= 0; ix < itemList.Count; ix++)
					{
					if(itemList[ix] is XmlElement item)
						{
						// The prefix test and the switch in GetItem must stay in step; a kind
						// passing one but not the other is silently dropped.
						if (file.GetValueBoolean(item, "item.enabled", false)
							&& item.GetAttribute("k").StartsWith("pe-item-tag-set-card-"))
							{
							ICardItem? theItem= GetItem(context, item);
							if(theItem != null)
								{
								items.Add(theItem);
								}
							}
						}
					}
				}
			return items;
			}
		}
	}
