using System.Globalization;
using CalnoVia.Genealogy;

namespace CalnoVia.TMG;

	/// <summary>
	/// Converts the people of a TMG data set with their names, events (principals and witnesses),
	/// parents and families, and flags.
	/// </summary>
	public sealed class PersonConverter
	{
		private const string kNameTagType = "Name";

		private readonly TmgConverter _converter;
		private readonly Dictionary<int, Person> _people = new();
		private readonly Dictionary<int, TagName> _names = new();
		private readonly Dictionary<int, TagEvent> _events = new();
		private readonly Dictionary<string, Family> _families = new(StringComparer.Ordinal);

		internal PersonConverter(TmgConverter converter)
		{
			_converter = converter;
		}

		/// <summary>
		/// Gets the converted people, in the order of the person table.
		/// </summary>
		public IEnumerable<Person> People => _people.Values;

		internal Person? GetPerson(int personNumber) => _people.TryGetValue(personNumber, out Person? person) ? person : null;

		internal TagEvent? GetEvent(int recordNumber) => _events.TryGetValue(recordNumber, out TagEvent? tag) ? tag : null;

		internal void Convert(Action<int>? progress)
		{
			var tables = _converter.Tables;
			ConvertPeople(tables);
			ConvertNames(tables);
			int done = 0;
			int total = tables.Events.Count;
			var witnesses = tables.Witnesses.ToLookup(w => w.EventId);
			foreach (var record in tables.Events)
			{
				ConvertEvent(record, witnesses[record.RecordId]);
				if (++done % 100 == 0 || done == total)
					progress?.Invoke(done * 100 / total);
			}
			ConvertRelationships(tables);
			foreach (var record in tables.People)
				FinishPerson(record, _people[record.PersonId]);
		}

		/// <summary>
		/// Makes the people: sex, the living flag, the last edit, and every active flag as an
		/// attribute named by the flag's label.
		/// </summary>
		private void ConvertPeople(TmgTables tables)
		{
			bool useRefIds = TmgConverter.UseRefIds(tables.People.Select(p => p.RefId));
			var flags = tables.Flags.Where(f => f.Active).OrderBy(f => f.Sequence).ToList();
			foreach (var record in tables.People)
			{
				var person = new Person(useRefIds ? record.RefId : record.PersonId)
				{
					Gender = record.Sex is "M" or "F" ? record.Sex[0] : '?',
					LivingFlag = record.Living switch { "Y" => true, "N" => false, _ => null },
				};
				if (record.LastEdit is DateTime lastEdit)
					person.ChangeDate = new DateTimeDepth(lastEdit, DateDepth.Date);
				foreach (var flag in flags)
				{
					string? value = record.GetFlagValue(flag.Field);
					if (value != null)
						person.Attributes[flag.Label] = value;
				}
				_people[record.PersonId] = person;
				Database.People.Add(person);
			}
		}

		/// <summary>
		/// Makes a name tag for each N record from its part values (or, without parts, from its
		/// "Surname, Given" display text). The primary name becomes the person's name.
		/// </summary>
		private void ConvertNames(TmgTables tables)
		{
			var partTypes = tables.NamePartTypes.GroupBy(t => t.Id).ToDictionary(g => g.Key, g => g.First());
			var values = tables.NamePartValues.ToLookup(v => v.RecordId);
			foreach (var record in tables.Names)
			{
				if (!_people.TryGetValue(record.PersonId, out Person? person))
					continue;
				var name = new TagName(GetTagType(record.TagTypeId, kNameTagType, TagGroup.Name), person)
				{
					ID = record.RecordId,
					Date = TmgConverter.ConvertDate(record.Date),
				};
				name.SortDate = SortDate(record.SortDate, name.Date);
				foreach (var value in values[record.RecordId])
				{
					if (tables.NameDictionary.TryGetValue(value.Uid, out string? text) && partTypes.TryGetValue(value.PartTypeId, out var partType))
						SetNamePart(name, partType.Value, text.Trim());
				}
				if (name.Surname.Length == 0 && name.Given.Length == 0)
				{
					int comma = record.SurnameFirstDisplay.IndexOf(',');
					name.Parts[TagName.kSurname] = (comma < 0 ? record.SurnameFirstDisplay : record.SurnameFirstDisplay.Substring(0, comma)).Trim();
					name.Parts[TagName.kGiven] = comma < 0 ? string.Empty : record.SurnameFirstDisplay.Substring(comma + 1).Trim();
				}
				name.Parts[TagName.kType] = name.TagType.Name;
				if (!(record.Primary && _converter.Options.SuppressPrimaryNameMemo))
					name.Memo = _converter.Memo(record.Memo);
				name.Participants.Add(new Participant(person, ParticipantCode.Principal, record.Primary, TmgSentences.kPrincipalRole));
				name.Citations.AddRange(_converter.GetCitations('N', record.RecordId));
				_names[record.RecordId] = name;
				person.Tags.Add(name);
				if (record.Primary || person.Name == null)
					person.Name = name;
			}
		}

		/// <summary>
		/// Puts a name part under the name its callers read (Title, Given, Nickname, PreSurname,
		/// Surname, Suffix, Other) by the part type's name, and under the part type's own name.
		/// </summary>
		private static void SetNamePart(TagName name, string partType, string text)
		{
			string key = partType.Replace(" ", string.Empty).Replace("-", string.Empty).ToLowerInvariant();
			string part = key switch
			{
				"title" or "prefix" => TagName.kTitle,
				"given" or "givenname" or "givens" or "givennames" => TagName.kGiven,
				"nickname" => TagName.kNickname,
				"presurname" => TagName.kPreSurname,
				"surname" => TagName.kSurname,
				"suffix" => TagName.kSuffix,
				_ => TagName.kOther,
			};
			string current = name.Parts[part];
			name.Parts[part] = current.Length == 0 ? text : current + " " + text;
			if (!part.Equals(partType, StringComparison.OrdinalIgnoreCase))
				name.Parts[partType] = text;
		}

		/// <summary>
		/// Makes the tag of a G record. Its participants are its principals (principal 1 first) and
		/// its witnesses in witness order, each with the role, the name used and the local sentence
		/// of its E record; the tag is added to each participant's tags.
		/// </summary>
		private void ConvertEvent(EventRecord record, IEnumerable<WitnessRecord> witnesses)
		{
			var tag = new TagEvent(GetTagType(record.TagTypeId, "Event", TagGroup.Misc))
			{
				ID = record.RecordId,
				Date = TmgConverter.ConvertDate(record.Date),
				Memo = _converter.Memo(record.Memo),
			};
			tag.SortDate = SortDate(record.SortDate, tag.Date);
			if (_converter.Places.TryGetValue(record.PlaceId, out Place? place))
				tag.Place = place;
			tag.Citations.AddRange(_converter.GetCitations('E', record.RecordId));

			var principals = new[] { record.Person1, record.Person2 }.Where(p => p != 0).ToList();
			var rows = witnesses.OrderBy(w => principals.Contains(w.PersonId) ? principals.IndexOf(w.PersonId) : principals.Count)
				.ThenBy(w => w.Sequence).ToList();
			foreach (int principal in principals.Where(p => !rows.Any(w => w.PersonId == p)))
				rows.Insert(principals.IndexOf(principal), new WitnessRecord { PersonId = principal, Role = TmgSentences.kPrincipalRole });
			foreach (var row in rows)
			{
				if (!_people.TryGetValue(row.PersonId, out Person? person))
					continue;
				bool isPrincipal = principals.Contains(row.PersonId);
				string role = row.Role.Trim().Length > 0 ? TmgSentences.NormalizeRole(row.Role) : isPrincipal ? TmgSentences.kPrincipalRole : TmgSentences.kWitnessRole;
				var participant = new Participant(person, isPrincipal ? ParticipantCode.Principal : ParticipantCode.Witness, row.Primary, role);
				if (row.NameId != 0 && _names.TryGetValue(row.NameId, out TagName? name))
					participant.Name = name;
				if (_converter.Options.UseLocalSentence && row.Sentence.Length > 0)
					participant.Sentence = GetLocalSentence(row.Sentence, person.Gender);
				tag.Participants.Add(participant);
				if (!person.Tags.Contains(tag))
					person.Tags.Add(tag);
			}
			_events[record.RecordId] = tag;
		}

		private string GetLocalSentence(string sentence, char gender)
		{
			string[] forms = TmgSentences.SelectLanguage(sentence, _converter.Options.Language).Split(new[] { TmgSentences.kDelimiter }, StringSplitOptions.None);
			return (gender == 'F' && forms.Length > 1 ? forms[1] : forms[0]).Trim();
		}

		/// <summary>
		/// Makes the families: one for each set of parents a child has (the primary parents, and
		/// the others), and one for each couple that shares an event with two principals.
		/// </summary>
		private void ConvertRelationships(TmgTables tables)
		{
			foreach (var child in tables.Relationships.GroupBy(r => r.Child))
			{
				if (!_people.TryGetValue(child.Key, out Person? person))
					continue;
				foreach (var set in child.GroupBy(r => r.Primary))
				{
					var parents = set.Where(r => _people.ContainsKey(r.Parent)).ToList();
					if (parents.Count == 0)
						continue;
					var family = GetFamily(parents.Select(r => _people[r.Parent]));
					var participant = family.Participants.Get(person);
					if (participant == null)
					{
						participant = new Participant(person, ParticipantCode.Child, set.Key, null);
						family.Participants.Add(participant);
						AddFamily(person, family);
					}
					foreach (var relationship in parents)
					{
						string relation = GetRelation(relationship.TagTypeId);
						if (_people[relationship.Parent].Gender == 'F')
							participant.LabelMother = relation;
						else
							participant.LabelFather = relation;
					}
				}
			}

			foreach (var tag in _events.Values)
			{
				var principals = tag.Participants.Where(p => p.IsPrincipal).Select(p => p.Person).Distinct().ToList();
				if (principals.Count != 2 || tag.TagType.Group is not (TagGroup.Marriage or TagGroup.Divorce))
					continue;
				var family = GetFamily(principals);
				family.Tags.Add(tag);
				tag.Family = family;
				if (tag.TagType.Group == TagGroup.Marriage && family.Marriage == null)
					family.Marriage = tag;
			}
		}

		/// <summary>
		/// Gets the family of a set of parents, making it when it is new.
		/// </summary>
		private Family GetFamily(IEnumerable<Person> parents)
		{
			var list = parents.Distinct().OrderBy(p => p.ID).ToList();
			string key = string.Join(",", list.Select(p => p.ID.ToString(CultureInfo.InvariantCulture)));
			if (!_families.TryGetValue(key, out Family? family))
			{
				family = new Family(_families.Count + 1);
				foreach (var parent in list)
				{
					family.Participants.Add(new Participant(parent, Participant.CodeByGenderForParent(parent), true, null));
					AddFamily(parent, family);
				}
				_families[key] = family;
				Database.Families.Add(family);
			}
			return family;
		}

		private static void AddFamily(Person person, Family family)
		{
			if (!person.Families.Contains(family))
				person.Families.Add(family);
		}

		/// <summary>
		/// The relation of a child to a parent from the relationship's tag type, e.g. "adopted" for
		/// Father-Adopted; "birth" for the biological types.
		/// </summary>
		private string GetRelation(int tagTypeId)
		{
			if (!_converter.TagTypeRecords.TryGetValue(tagTypeId, out var record))
				return string.Empty;
			int dash = record.Name.IndexOf('-');
			string relation = (dash < 0 ? record.Name : record.Name.Substring(dash + 1)).Trim().ToLowerInvariant();
			return relation == "biological" ? "birth" : relation;
		}

		/// <summary>
		/// Sets the primary parents, the birth, death and burial (the person's primary principal tag
		/// of that group, else the first) and puts the names first and the events in date order.
		/// </summary>
		private void FinishPerson(PersonRecord record, Person person)
		{
			person.Father = GetPerson(record.Father);
			person.Mother = GetPerson(record.Mother);
			person.Birth = GetPrimaryEvent(person, TagGroup.Birth);
			person.Death = GetPrimaryEvent(person, TagGroup.Death);
			person.Burial = GetPrimaryEvent(person, TagGroup.Burial);
			if (person.Name == null)
			{
				person.Name = new TagName(GetTagType(0, kNameTagType, TagGroup.Name), person);
				person.Tags.Insert(0, person.Name);
			}
			var names = person.Tags.OfType<TagName>().OrderByDescending(n => n == person.Name).ToList();
			var events = person.Tags.OfType<TagEvent>().OrderBy(t => t.SortDate).ToList();
			person.Tags.Clear();
			person.Tags.AddRange(names);
			person.Tags.AddRange(events);
		}

		private static TagEvent? GetPrimaryEvent(Person person, TagGroup group)
		{
			var tags = person.Tags.OfType<TagEvent>().Where(t => t.TagType.Group == group && t.Participants.Get(person)?.IsPrincipal == true).ToList();
			return tags.FirstOrDefault(t => t.Participants.Get(person)!.IsPrimary) ?? tags.FirstOrDefault();
		}

		private GenTagType GetTagType(int tagTypeId, string defaultName, TagGroup defaultGroup)
		{
			if (_converter.TagTypes.TryGetValue(tagTypeId, out GenTagType? tagType))
				return tagType;
			tagType = Database.TagTypes.GetTagTypeByName(defaultName);
			if (tagType == null)
			{
				tagType = new GenTagType(defaultName, defaultGroup, defaultName);
				Database.TagTypes.Add(tagType);
			}
			return tagType;
		}

		private static GenDateRange SortDate(string sortDate, GenDateRange date)
		{
			var result = TmgConverter.ConvertDate(sortDate);
			return result.IsEmpty ? date : result;
		}
	}
