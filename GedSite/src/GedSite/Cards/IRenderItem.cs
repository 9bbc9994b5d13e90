namespace GedSite.Cards
	{
	interface IRenderItem
		{
		/// <summary>
		/// Perform one rendering step. There maybe multiple renderings for a given TagSetCardItem
		/// if there are multiple matching tags for this person.
		/// </summary>
		/// <param name="context">The output context for this compilation.</param>
		/// <param name="renderItem">The description of what to render for this item.</param>
		/// <param name="priorOutput">True if there was previous output from this same Tag Set for this person</param>
		/// <returns>True if something was rendered, otherwise false</returns>
		bool RenderItem(CardContext context, RenderItem renderItem, bool priorOutput);
		}
	}
