/*
 * Splits a subject's tag set tags into a list of groups keyed by string.
 */
using System.Collections.Generic;
using System.Linq;
using CalnoVia.Genealogy;

namespace GedSite.TagSetBlock
	{
	internal interface IGroupBy
		{
		List<IGrouping<string, TagSetTag>> GetBlocks(List<TagSetTag> tags, PersonEntrySubject subject);
		}
	}
