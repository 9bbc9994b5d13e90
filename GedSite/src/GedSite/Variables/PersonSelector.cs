using CalnoVia.Genealogy;
using CalnoVia.Text;

namespace GedSite.Variables;

/// <summary>
/// Reads the person selector at the start of a variable code and gives the participants it
/// selects from the tag being written:
/// S subject; P principals; P1, P2 first and second principal; PO other principals (PO1 the
/// first); C current principal; CO the other one; A everybody (AO all but the subject);
/// R:Role[:n|:2+|:+] those in a role (RO all but the subject); WO other witnesses. FATHER or
/// MOTHER after a selector gives the parents of those selected.
/// </summary>
internal static class PersonSelector
{
    private static readonly HashSet<string> _selectors = new(StringComparer.OrdinalIgnoreCase)
    {
        "S", "P", "P1", "P2", "PO", "PO1", "C", "CO", Constants.kAllPeopleCode, "AO", "R", "RO", "WO",
    };

    public static bool IsSelector(string code) => _selectors.Contains(code);

    /// <summary>
    /// The number of segments the selector takes from the start of <paramref name="segments"/>.
    /// </summary>
    public static int Length(IReadOnlyList<string> segments)
    {
        if (segments.Count == 0 || !IsSelector(segments[0]))
            return 0;

        int i = 1;
        if (segments[0].EqualsIgnoreCase("R") || segments[0].EqualsIgnoreCase("RO"))
        {
            if (i < segments.Count)
                i++;
            if (i < segments.Count && IsCount(segments[i]))
                i++;
        }

        if (i < segments.Count && (segments[i].EqualsIgnoreCase("FATHER") || segments[i].EqualsIgnoreCase("MOTHER")))
            i++;

        return i;
    }

    /// <summary>
    /// The participants the selector at the start of a variable code (e.g. "PO:N", "R:Witness:1:N"
    /// or "A&gt;NWRL") selects.
    /// </summary>
    public static List<Participant> Select(VariableContext vc, string code)
    {
        int arrow = code.IndexOf('>');
        if (arrow > 0 && IsSelector(code.Substring(0, arrow)))
            code = code.Substring(0, arrow);

        var segments = code.Split(':');
        int length = Length(segments);
        var selected = new List<Participant>();
        if (length == 0)
            return selected;

        Person subject = vc.OutputContext.Subject;
        Tag tag = vc.Tag;
        List<Participant> all = tag is null ? new List<Participant>() : [.. tag.Participants];
        Participant subjectParticipant = tag?.Participants.Get(subject);
        var principals = all.Where(p => p.IsPrincipal).ToList();

        switch (segments[0].ToUpperInvariant())
        {
            case "S":
                selected.Add(subjectParticipant ?? new Participant(subject, ParticipantCode.Principal, true, Participant.kRolePrincipal));
                break;
            case "P":
                selected.AddRange(principals);
                break;
            case "P1":
                selected.AddRange(principals.Take(1));
                break;
            case "P2":
                selected.AddRange(principals.Skip(1).Take(1));
                break;
            case "PO":
                selected.AddRange(principals.Where(p => p.Person != subject));
                break;
            case "PO1":
                selected.AddRange(principals.Where(p => p.Person != subject).Take(1));
                break;
            case "C":
                selected.Add(subjectParticipant is { IsPrincipal: true } ? subjectParticipant : principals.FirstOrDefault());
                break;
            case "CO":
                Participant current = subjectParticipant is { IsPrincipal: true } ? subjectParticipant : principals.FirstOrDefault();
                selected.AddRange(principals.Where(p => p != current).Take(1));
                break;
            case "A":
                selected.AddRange(all);
                break;
            case "AO":
                selected.AddRange(all.Where(p => p.Person != subject));
                break;
            case "WO":
                selected.AddRange(all.Where(p => !p.IsPrincipal && p.Person != subject));
                break;
            case "R":
            case "RO":
                string role = segments.Length > 1 ? segments[1] : string.Empty;
                var inRole = all.Where(p => p.Role.EqualsIgnoreCase(role) || p.Label.EqualsIgnoreCase(role)).ToList();
                if (segments[0].EqualsIgnoreCase("RO"))
                    inRole.RemoveAll(p => p.Person == subject);
                string count = segments.Length > 2 && IsCount(segments[2]) ? segments[2] : "+";
                if (count == "2+")
                    selected.AddRange(inRole.Count >= 2 ? inRole : []);
                else if (count == "+")
                    selected.AddRange(inRole);
                else
                    selected.AddRange(inRole.Skip(int.Parse(count) - 1).Take(1));
                break;
        }

        selected.RemoveAll(p => p is null);

        string last = segments[length - 1];
        if (last.EqualsIgnoreCase("FATHER") || last.EqualsIgnoreCase("MOTHER"))
        {
            bool father = last.EqualsIgnoreCase("FATHER");
            selected = selected
                .Select(p => father ? p.Person.Father : p.Person.Mother)
                .Where(p => p is not null)
                .Select(p => new Participant(p, ParticipantCode.Parent, false, father ? Participant.kRoleFather : Participant.kRoleMother))
                .ToList();
        }

        return selected;
    }

    private static bool IsCount(string segment) => segment == "+" || segment == "2+" || (segment.Length > 0 && segment.All(char.IsDigit));
}
