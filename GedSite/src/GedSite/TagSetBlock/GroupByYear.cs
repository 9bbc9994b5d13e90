/*
 * Groups tags into blocks keyed by the year as text. Unlike the decade grouping, tags with year
 * zero are kept and form a "0" block.
 */
using System.Collections.Generic;
using System.Linq;
using CalnoVia.Genealogy;

namespace GedSite.TagSetBlock
{
	class GroupByYear : IGroupBy
	{
		public List<IGrouping<string, TagSetTag>> GetBlocks(List<TagSetTag> tags, PersonEntrySubject subject)
		{
			return tags.GroupBy(KeySelector).ToList();
		}

		string KeySelector(TagSetTag tag)
		{
			return tag.Tag.Date.Year.ToString();
		}
	}
}
