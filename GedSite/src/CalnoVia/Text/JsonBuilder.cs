using System.Text;
using CalnoVia.Genealogy;

namespace CalnoVia.Text;

/// <summary>
/// Writes the members of a person's JavaScript record for the site search, the family explorer and
/// the calendar. Names are kept in <see cref="NameStrings"/> and written as indexes into it.
/// <list type="bullet">
/// <item><c>g:group,p:page</c> locate the person's page; <c>b:year</c> and <c>d:year</c> (birth and
/// death years) follow when known, except for people whose details are limited.</item>
/// <item><c>x:"M"</c> is the gender (M, F or ?).</item>
/// <item><c>n:[[surname,given],…]</c> are the names, primary name first, as string indexes.</item>
/// </list>
/// </summary>
public class JsonBuilder
{
    private readonly bool _includeOtherNames;

    public JsonBuilder()
        : this(true)
    {
    }

    /// <param name="includeOtherNames">Writes the other names passed to AppendNames; with false only
    /// the primary name is written.</param>
    public JsonBuilder(bool includeOtherNames)
    {
        _includeOtherNames = includeOtherNames;
    }

    public JsonStringCollection NameStrings { get; set; } = new();

    /// <summary>
    /// Written for a name without a surname.
    /// </summary>
    public string MissingSurname { get; set; } = string.Empty;

    /// <summary>
    /// Written for a name without a given name.
    /// </summary>
    public string MissingGiven { get; set; } = string.Empty;

    /// <summary>
    /// Writes <c>g:group,p:page</c>, then the birth and death years when known.
    /// </summary>
    public void AppendIdentity(StringBuilder sb, Person person, PersonGroupAndPage location)
    {
        sb.Append('g').JsonAppend(':', location.Group);
        sb.Append(',').Append('p').JsonAppend(':', location.Page);
        if (person.Limited == PersonLimited.Limited)
            return;
        int born = person.Birth?.Date.Year ?? 0;
        int died = person.Death?.Date.Year ?? 0;
        if (born != 0)
            sb.Append(',').Append('b').JsonAppend(':', born);
        if (died != 0)
            sb.Append(',').Append('d').JsonAppend(':', died);
    }

    /// <summary>
    /// Writes <c>x:"M"</c>, the gender character.
    /// </summary>
    public void AppendGender(StringBuilder sb, Person person)
    {
        sb.Append('x').JsonAppend(':', person.Gender.ToString());
    }

    /// <summary>
    /// Writes <c>n:[[surname,given],…]</c>: the primary name, then the other names of the list (a
    /// null list gives the primary name alone).
    /// </summary>
    public void AppendNames(StringBuilder sb, Person person, List<TagName>? names)
    {
        sb.Append("n:[");
        AppendName(sb, person.Name);
        if (_includeOtherNames && names is not null)
        {
            foreach (TagName name in names)
            {
                if (!ReferenceEquals(name, person.Name))
                {
                    sb.Append(',');
                    AppendName(sb, name);
                }
            }
        }
        sb.Append(']');
    }

    private void AppendName(StringBuilder sb, TagName? name)
    {
        string surname = name is null ? string.Empty : name.Parts[TagName.kSurname];
        string preSurname = name is null ? string.Empty : name.Parts[TagName.kPreSurname];
        string given = name is null ? string.Empty : name.Parts[TagName.kGiven];
        if (string.IsNullOrEmpty(surname))
            surname = MissingSurname;
        else if (!string.IsNullOrEmpty(preSurname))
            surname = preSurname + " " + surname;
        if (string.IsNullOrEmpty(given))
            given = MissingGiven;
        sb.Append('[').JsonAppend(NameStrings.Add(surname)).Append(',').JsonAppend(NameStrings.Add(given)).Append(']');
    }
}
