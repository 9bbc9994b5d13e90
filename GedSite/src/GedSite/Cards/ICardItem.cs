using CalnoVia.Genealogy;

namespace GedSite.Cards
	{
	/// <summary>
	/// Tag set based cards are built from items. We iterate the items in a tag set and 
	/// the items determine if anything from that tag set should be rendered.
	/// </summary>
	interface ICardItem
		{
		/// <summary>
		/// Return true if a tag set item passes the rules for this card-item.
		/// </summary>
		bool Filter(Participant participant, Tag tag);

		/// <summary>
		/// Render one row for one person, on this card-item in the current tag set.
		/// </summary>
		/// <param name="context">The pipeline context</param>
		/// <param name="renderer">The object that describes the rendering requested by this card item</param>
		/// <param name="priorOutput">True if some of the current tag set has already been rendered for this person.</param>
		/// <returns>True if priorOutput or if this item rendered anything.</returns>
		bool RenderItem(CardContext context, IRenderItem renderer, bool priorOutput);
		}
	}
