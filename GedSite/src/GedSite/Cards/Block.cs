/*
 * Wraps a run of child card items in a div and writes the wrapper only when at least one child
 * writes HTML. The constructor builds its tag filter and child list from the XML element through
 * CardItemCreator, and takes the div class from the field CSS setting, falling back to
 * gs-cl-block. RenderItem appends the opening tag and lets each child that passes its own Filter
 * render. It then either truncates the builder back to where it started or appends the closing
 * tag.
 */
using System.Collections.Generic;
using System.Xml;
using GedSite;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Text;

namespace GedSite.Cards
	{
	[System.Diagnostics.DebuggerDisplay("Cards.Block, {_itemTitle}, {_items.Count} items")]
	internal sealed class Block: ICardItem
		{
		readonly string _containerClose;
		readonly string _containerOpen;
		readonly TagPredicateCriteria _filter;
		readonly List<ICardItem> _items;

		public Block(OutputContext outputContext, XmlElement item)
			{
			_filter= new TagPredicateCriteria(outputContext.PropertiesContext, item);
			_items= CardItemCreator.GetItems(outputContext, item);

			string fieldClass= Field.GetFieldClass(outputContext.PropertiesContext, item);

			_containerOpen= "<div class=\"" + (fieldClass.IsNullOrEmpty() ? "gs-cl-block" : fieldClass) + "\">";
			_containerClose= "</div>";
			}
		#region ICardItem Members

		public bool Filter(Participant subject, Tag tag)
			{
			return _filter.Filter(subject, tag);
			}

		/// <summary>
		/// Block renders the contents of an entire block. If any of the members
		/// renders then the content is opened, the members rendered, and closed.
		/// </summary>
		public bool RenderItem(CardContext context, IRenderItem renderer, bool priorOutput)
			{
			// Saved so that an empty block can be rolled back completely, opening tag included.
			int initialLength= context.Html.Length;

			// The incoming flag is discarded, so the first child in the block always sees no prior
			// output, and the return value reflects only this block's children.
			priorOutput= false;

			context.Html.Append(_containerOpen);
			
			int renderedLength= context.Html.Length;
			for(int itemIx= 0; itemIx < _items.Count; itemIx++)
				{
				ICardItem item= _items[itemIx];
				if(item.Filter(context.Participant, context.Tag)
					&& item.RenderItem(context, renderer, priorOutput))
					{
					priorOutput= true;
					}
				}
			// Compares lengths rather than the children's return flags. For example, with
			// initialLength 100 and a 30-character opening tag, renderedLength is 130; if the
			// length is still 130 after the loop, it is reset to 100.
			if(renderedLength == context.Html.Length)
				{
				// nothing was rendered. Remove the container open
				context.Html.Length= initialLength;
				return priorOutput;
				}

			context.Html.Append(_containerClose);

			return priorOutput;
			}
		#endregion
		}
	}
