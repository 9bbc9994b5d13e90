/*
 * Gives every tag its own one-item block keyed by the tag's formatted date, keeping input order. A
 * private list-backed grouping class stands in for LINQ grouping.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalnoVia.Genealogy;

namespace GedSite.TagSetBlock
{
	class GroupByNone : IGroupBy
	{
		public List<IGrouping<string, TagSetTag>> GetBlocks(List<TagSetTag> tags, PersonEntrySubject subject)
		{
			List<IGrouping<string, TagSetTag>> result = new List<IGrouping<string, TagSetTag>>();
			for (int index = 0; index < tags.Count; index++)
			{
				// The collection initializer calls Add, so each group holds exactly one tag. Tags
				// with equal dates still get separate blocks.
				result.Add(new TagSetTagGroup(tags[index].Tag.Date.Format()) { tags[index] });
			}
			return result;
		}

		/// <summary>
		/// Minimal IGrouping backed by a list. The public Add method is what lets the
		/// collection-initializer syntax above compile.
		/// </summary>
		class TagSetTagGroup : IGrouping<string, TagSetTag>
		{
			List<TagSetTag> _tagSetTags;
			readonly string _key;

			public TagSetTagGroup(string key)
			{
				_key = key;
				_tagSetTags = new List<TagSetTag>();
			}

			public string Key
			{
				get { return _key; }
			}

			public void Add(TagSetTag tagSetTag)
			{
				_tagSetTags.Add(tagSetTag);
			}

			public IEnumerator<TagSetTag> GetEnumerator()
			{
				return _tagSetTags.GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return _tagSetTags.GetEnumerator();
			}
		}
	}
}
