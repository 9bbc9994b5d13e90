using GedSite;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using System;
using System.Collections.Generic;
using System.Xml;

namespace GedSite.Cards
	{
	/// <summary>Renders a group of card items. A group is rendered by rendering the items in the group.
	/// If the group contains alternatives (as contrasted with everything), then the group will be rendered
	/// only the first member renders. </summary>
	[System.Diagnostics.DebuggerDisplay("Cards.Group, {_items.Count} items, areAlternatives={_areAlternatives}")]
	internal sealed class Group: ICardItem
		{
		readonly TagPredicateCriteria _filter;
		readonly List<ICardItem> _items;
		readonly bool _areAlternatives;

		/// <summary>
		/// Always empty: a group adds no separator of its own between its members.
		/// </summary>
		public string Separator	{ get { return String.Empty; } }

		public Group(OutputContext outputContext, XmlElement element, bool areAlternatives)
			{
			_filter= new TagPredicateCriteria(outputContext.PropertiesContext, element);
			_items= CardItemCreator.GetItems(outputContext, element);
			_areAlternatives= areAlternatives;
			}

		#region ICardItem Members

		public bool Filter(Participant subject, Tag tag)
			{
			return _filter.Filter(subject, tag);
			}

		public bool RenderItem(CardContext context, IRenderItem renderer, bool priorOutput)
			{
			for(int itemIx= 0; itemIx < _items.Count; itemIx++)
				{
				ICardItem item= _items[itemIx];
				// Items whose filter fails are skipped, so in an alternatives group the first item
				// that passes its filter wins, whether or not it renders output.
				if(item.Filter(context.Participant, context.Tag))
					{
					// The returned flag is combined with priorOutput, so the group's result
					// accumulates output from all rendered members.
					priorOutput= item.RenderItem(context, renderer, priorOutput) || priorOutput;

					if(_areAlternatives)
						{
						// Only the first possibility is ever rendered.
						return priorOutput;
						}
					}
				}
			return priorOutput;
			}

		#endregion
		}
	}
