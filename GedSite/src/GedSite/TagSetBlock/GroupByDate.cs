/*
 * Splits tags into blocks keyed by each tag's formatted date text, so tags whose dates format
 * identically share one block, in the order each key first appears.
 */
using System.Collections.Generic;
using System.Linq;
using CalnoVia.Genealogy;

namespace GedSite.TagSetBlock
{
	class GroupByDate : IGroupBy
	{
		public List<IGrouping<string, TagSetTag>> GetBlocks(List<TagSetTag> tags, PersonEntrySubject subject)
		{
			return tags.GroupBy(KeySelector).ToList();
		}

		string KeySelector(TagSetTag tag)
		{
			return tag.Tag.Date.Format();
		}
	}
}
