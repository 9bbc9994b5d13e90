using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// Base of the handlers that write a value of each person the variable's selector picks (e.g.
/// "PO:N"): the values are joined into a list with the sentence strings' conjunctions.
/// </summary>
internal abstract class PersonValueHandler : IVariableHandler
{
    private readonly string _code;

    protected PersonValueHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        _code = context.CurrentCode;
    }

    public IVariableHandler Handler { get; protected set; }

    public bool IncludePrefix { get; set; }

    /// <summary>
    /// The value for one person; empty when there is none.
    /// </summary>
    public abstract string GetPersonValue(FormatterContext context, Participant participant);

    public bool Emit(FormatterContext context, string parameters)
    {
        var vc = (VariableContext)context.AppContext;
        var values = new List<string>();
        foreach (var participant in GetParticipants(context, vc))
        {
            string value = GetPersonValue(context, participant);
            if (!string.IsNullOrEmpty(value))
                values.Add(value);
        }

        if (values.Count == 0)
            return false;

        AppendList(context.StringBuilder, vc, values);
        return true;
    }

    /// <summary>
    /// The people the variable is about.
    /// </summary>
    protected virtual List<Participant> GetParticipants(FormatterContext context, VariableContext vc)
    {
        return PersonSelector.Select(vc, _code);
    }

    /// <summary>
    /// The name, linked to the person's page where people are linked.
    /// </summary>
    protected string GetLinkedName(FormatterContext context, Participant participant, string name)
    {
        var oc = ((VariableContext)context.AppContext).OutputContext;
        if (oc.NoPersonLinks || oc.PersonLink is null || string.IsNullOrEmpty(name))
            return name;
        return oc.PersonLink.GetLinkOrName(participant.Person.ID, name);
    }

    /// <summary>
    /// "a", "a and b", "a, b and c", with the separators of the sentence strings.
    /// </summary>
    private static void AppendList(StringBuilder sb, VariableContext vc, List<string> values)
    {
        var pc = vc.PropertiesContext;
        for (int i = 0; i < values.Count; i++)
        {
            if (i > 0)
            {
                if (i < values.Count - 1)
                    sb.Append(pc.GetStringsValue("strings-sentences.punctuation-between-items"));
                else if (values.Count == 2)
                    sb.Append(pc.GetStringsValue("strings-sentences.conjunction-two-items"));
                else
                    sb.Append(pc.GetStringsValue("strings-sentences.conjunction-more-items"));
            }
            sb.Append(values[i]);
        }
    }
}
