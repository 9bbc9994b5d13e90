namespace CalnoVia.Genealogy;

/// <summary>
/// A sentence template of a role.
/// </summary>
public partial interface IRoleTemplate
{
	string Template { get; }
}

/// <summary>
/// A role's sentence template, parsed into emitters when it is first used.
/// </summary>
public sealed partial class RoleTemplate : IRoleTemplate
{
	/// <summary>
	/// Marks where the heading starts in the text of a family section note.
	/// </summary>
	public const string kFsnHeadingCode = "@@HEADING@@";

	/// <summary>
	/// Marks where the note starts in the text of a family section note.
	/// </summary>
	public const string kFsnNoteCode = "@@NOTE@@";

	public RoleTemplate(string template)
	{
		Template = template ?? string.Empty;
	}

	public string Template { get; }

	public override string ToString() => Template;
}
