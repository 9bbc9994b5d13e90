using CalnoVia.Genealogy;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// Base of the handlers that write a value of a tag: the tag being written ("T:D", "D"), or the
/// birth or death of the people a selector picks ("S:PB:D").
/// </summary>
internal abstract class TagValueHandler : IVariableHandler
{
    private const string kPrimaryBirth = "PB";
    private const string kPrimaryDeath = "PD";

    protected TagValueHandler()
    {
        Handler = this;
    }

    public IVariableHandler Handler { get; protected set; }

    public bool IncludePrefix { get; set; }

    /// <summary>
    /// The value of the tag for the participant; empty when there is none.
    /// </summary>
    public abstract string GetTagValue(FormatterContext context, Participant participant, Tag tag);

    public bool Emit(FormatterContext context, string parameters)
    {
        var vc = (VariableContext)context.AppContext;
        string value = string.Empty;
        foreach (var (participant, tag) in GetTags(vc, context.CurrentCode))
        {
            value = GetTagValue(context, participant, tag);
            if (!string.IsNullOrEmpty(value))
                break;
        }

        if (string.IsNullOrEmpty(value))
            return false;

        context.StringBuilder.Append(value);
        return true;
    }

    private static IEnumerable<(Participant participant, Tag tag)> GetTags(VariableContext vc, string code)
    {
        var segments = code.Split(':');
        int length = PersonSelector.Length(segments);
        if (length > 0 && length < segments.Length
            && (segments[length] == kPrimaryBirth || segments[length] == kPrimaryDeath))
        {
            foreach (var participant in PersonSelector.Select(vc, code))
            {
                Tag tag = segments[length] == kPrimaryBirth ? participant.Person.Birth : participant.Person.Death;
                if (tag is not null)
                    yield return (tag.Participants.Get(participant.Person) ?? participant, tag);
            }
            yield break;
        }

        if (vc.Tag is null)
            yield break;

        Person subject = vc.OutputContext.Subject;
        Participant subjectParticipant = vc.Tag.Participants.Get(subject)
            ?? vc.Tag.Participants.FirstOrDefault()
            ?? new Participant(subject, ParticipantCode.Principal, true, Participant.kRolePrincipal);
        yield return (subjectParticipant, vc.Tag);
    }
}
