/*
 * Groups tags into decade blocks keyed by the year rounded down to a multiple of ten. Tags whose
 * year is zero are dropped before grouping.
 */
using System.Collections.Generic;
using System.Linq;
using CalnoVia.Genealogy;

namespace GedSite.TagSetBlock
{
	class GroupByDecade : IGroupBy
	{
		public List<IGrouping<string, TagSetTag>> GetBlocks(List<TagSetTag> tags, PersonEntrySubject subject)
		{
			return tags
				.Where(tagSetTag => tagSetTag.Tag.Date.Year != 0)
				.GroupBy(KeySelector)
				.ToList();
		}

		string KeySelector(TagSetTag tag)
		{
			int tenthYear = tag.Tag.Date.Year;
			// For 1874, 1874 % 10 is 4, so the key becomes "1870".
			return (tenthYear - (tenthYear % 10)).ToString();
		}
	}
}
