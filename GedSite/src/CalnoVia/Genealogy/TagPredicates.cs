namespace CalnoVia.Genealogy;

/// <summary>
/// A tag as a tag set lists it; virtual tags are wrapped the same way.
/// </summary>
public sealed class TagSetTag
{
	public TagSetTag(Tag? tag)
	{
		Tag = tag!;
	}

	public Tag Tag { get; set; }
}

/// <summary>
/// Decides whether a tag of a tag set is shown for a participant.
/// </summary>
public interface ITagSetPredicate
{
	bool Filter(Participant participant, TagSetTag tag);
}

/// <summary>
/// Decides whether a tag is used for a subject.
/// </summary>
public interface ITagPredicate
{
	bool Filter(Participant subject, Tag tag);
}

/// <summary>
/// Only the participant's primary name (other tags pass).
/// </summary>
public sealed class TagSetPredicatePrimaryName : ITagSetPredicate
{
	public bool Filter(Participant participant, TagSetTag tag) => tag.Tag is not TagName || (participant?.IsPrimary ?? false);
}

/// <summary>
/// Leaves out the person's death when it is not their primary death (other tags pass).
/// </summary>
public sealed class TagSetPredicatePrimaryDeath : ITagSetPredicate
{
	public bool Filter(Participant participant, TagSetTag tag)
	{
		if (tag.Tag?.TagType.Group != TagGroup.Death || participant == null)
			return true;
		return participant.Person.Death == null || ReferenceEquals(participant.Person.Death, tag.Tag);
	}
}

/// <summary>
/// Leaves out tags that one of the principals may not be shown with.
/// </summary>
public sealed class TagSetPredicatePrincipalsShown : ITagSetPredicate
{
	private readonly PersonFilter _personFilter;

	public TagSetPredicatePrincipalsShown(PersonFilter personFilter)
	{
		_personFilter = personFilter;
	}

	public bool Filter(Participant participant, TagSetTag tag)
	{
		if (tag.Tag == null)
			return true;
		foreach (Participant principal in tag.Tag.Participants)
		{
			if (principal.IsPrincipal && !_personFilter.ShowTag(principal, tag.Tag))
				return false;
		}
		return true;
	}
}

/// <summary>
/// The tag is a family event with a partner of the subject in it.
/// </summary>
public sealed class TagPredicateHasSpouse : ITagPredicate
{
	public bool Filter(Participant subject, Tag tag) => tag.Participants.GetOtherPrincipal(subject.Person) != null;
}

/// <summary>
/// Compares text by an operator: contains, not-contains, equals, not-equals, starts-with,
/// not-starts-with, ends-with, not-ends-with, empty, not-empty, matches (a regular expression),
/// not-matches; each "not-" operator is the negation of the one it names; case is ignored.
/// </summary>
public sealed class TextPredicate
{
	private readonly string _filter;
	private readonly string _value;
	private readonly System.Text.RegularExpressions.Regex? _regex;

	public TextPredicate(string filter, string value)
	{
		_filter = filter ?? string.Empty;
		_value = value ?? string.Empty;
		if (_filter == "matches" || _filter == "not-matches")
		{
			try
			{
				_regex = new System.Text.RegularExpressions.Regex(_value, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			}
			catch (ArgumentException)
			{
				_regex = null;
			}
		}
	}

	public bool Filter(string? text)
	{
		text ??= string.Empty;
		return _filter switch
		{
			"contains" => text.IndexOf(_value, StringComparison.OrdinalIgnoreCase) >= 0,
			"not-contains" => text.IndexOf(_value, StringComparison.OrdinalIgnoreCase) < 0,
			"equals" => string.Equals(text, _value, StringComparison.OrdinalIgnoreCase),
			"not-equals" => !string.Equals(text, _value, StringComparison.OrdinalIgnoreCase),
			"starts-with" => text.StartsWith(_value, StringComparison.OrdinalIgnoreCase),
			"not-starts-with" => !text.StartsWith(_value, StringComparison.OrdinalIgnoreCase),
			"ends-with" => text.EndsWith(_value, StringComparison.OrdinalIgnoreCase),
			"not-ends-with" => !text.EndsWith(_value, StringComparison.OrdinalIgnoreCase),
			"empty" => text.Length == 0,
			"not-empty" => text.Length > 0,
			"matches" => _regex?.IsMatch(text) ?? false,
			"not-matches" => !(_regex?.IsMatch(text) ?? false),
			_ => true,
		};
	}
}
