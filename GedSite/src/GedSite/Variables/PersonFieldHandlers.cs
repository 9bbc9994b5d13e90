using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// N: the person's name, linked to the person's page. Options: SF surname first; GIVEN, Given,
/// NAMEUSED or FIRST the given names (FIRST only the first); SURNAME or Surname the surname; MI
/// middle names as initials; NS and NP are accepted for the callers that mark a name as not to be
/// replaced.
/// </summary>
internal sealed class PersonNameHandler : PersonValueHandler
{
    private enum NamePart { Full, Given, First, Surname }

    private static readonly string[] _nameParts =
        [TagName.kTitle, TagName.kGiven, TagName.kNickname, TagName.kPreSurname, TagName.kSurname, TagName.kSuffix, TagName.kOther, TagName.kType];

    private readonly NamePart _part;
    private readonly PartsFormatType _formatType = PartsFormatType.Normal;
    private readonly bool _middleInitials;

    public PersonNameHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
        var cp = new CodeAndParameters(parameters);
        while (cp.Code.Length > 0)
        {
            switch (cp.Code.ToUpperInvariant())
            {
                case "SF":
                    _formatType = PartsFormatType.SurnameFirst;
                    break;
                case "GIVEN":
                case "NAMEUSED":
                    _part = NamePart.Given;
                    break;
                case "FIRST":
                    _part = NamePart.First;
                    break;
                case "SURNAME":
                    _part = NamePart.Surname;
                    break;
                case "MI":
                    _middleInitials = true;
                    break;
            }
            cp.Reset(cp.Parameters);
        }
    }

    public override string GetPersonValue(FormatterContext context, Participant participant)
    {
        TagName name = participant.Name ?? participant.Person.Name;
        if (name is null)
            return string.Empty;

        string text = _part switch
        {
            NamePart.Given => name.Given,
            NamePart.First => name.Given.Split(' ').FirstOrDefault() ?? string.Empty,
            NamePart.Surname => name.Surname,
            _ => _middleInitials ? FormatWithMiddleInitials(name, _formatType) : name.Format(null, _formatType),
        };

        ((VariableContext)context.AppContext).LastNamed = participant.Person;
        return GetLinkedName(context, participant, text);
    }

    /// <summary>
    /// The name with the given names after the first shortened to initials ("William H. Smith").
    /// </summary>
    private static string FormatWithMiddleInitials(TagName name, PartsFormatType formatType)
    {
        var parts = new NamedParts();
        foreach (var part in _nameParts)
            parts[part] = name.Parts[part];

        var given = name.Given.Split([' '], StringSplitOptions.RemoveEmptyEntries);
        parts[TagName.kGiven] = string.Join(" ", given.Select((g, i) => i == 0 ? g : g.Substring(0, 1) + "."));
        return TagName.StandardFormatter.Format(parts, formatType);
    }
}

/// <summary>
/// PS, PP and PO: the subject, possessive or object pronoun of the people selected (he, his,
/// him), from the "strings-pronouns" strings.
/// </summary>
internal sealed class PronounHandler : PersonValueHandler
{
    private readonly string _kind;
    private readonly string _code;

    public PronounHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
        _code = context.CurrentCode;
        string field = _code.Substring(_code.LastIndexOf(':') + 1).ToUpperInvariant();
        _kind = field switch
        {
            "PP" => "possessive",
            "PO" => "object",
            _ => "subject",
        };
    }

    public override string GetPersonValue(FormatterContext context, Participant participant)
    {
        var vc = (VariableContext)context.AppContext;
        string gender = PersonSelector.Select(vc, _code).Count > 1
            ? "multiple"
            : participant.Person.Gender switch
            {
                'M' or 'm' => "male",
                'F' or 'f' => "female",
                _ => "unknown",
            };
        return vc.PropertiesContext.GetStringsValue($"strings-pronouns.{_kind}-pronoun-{gender}");
    }

    protected override List<Participant> GetParticipants(FormatterContext context, VariableContext vc)
    {
        // One pronoun stands for all the people selected.
        return [.. base.GetParticipants(context, vc).Take(1)];
    }
}

/// <summary>
/// GENDER: the gender in words ("strings-gender"), or the raw code (M, F, U) with RAW.
/// </summary>
internal sealed class PersonGenderHandler : PersonValueHandler
{
    private readonly bool _raw;

    public PersonGenderHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
        _raw = parameters.EqualsIgnoreCase("RAW");
    }

    public override string GetPersonValue(FormatterContext context, Participant participant)
    {
        string code = char.ToUpperInvariant(participant.Person.Gender) switch
        {
            'M' => "M",
            'F' => "F",
            _ => "U",
        };
        if (_raw)
            return code;
        return ((VariableContext)context.AppContext).PropertiesContext.GetStringsValue($"strings-gender.{code.ToLowerInvariant()}");
    }
}

/// <summary>
/// ID: the person's number.
/// </summary>
internal sealed class PersonIdHandler : PersonValueHandler
{
    public PersonIdHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
    }

    public override string GetPersonValue(FormatterContext context, Participant participant) => participant.Person.ID.ToString();
}

/// <summary>
/// RL: the person's role label in the tag.
/// </summary>
internal sealed class PersonRoleHandler : PersonValueHandler
{
    public PersonRoleHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
    }

    public override string GetPersonValue(FormatterContext context, Participant participant) =>
        string.IsNullOrEmpty(participant.Label) ? participant.Role : participant.Label;
}

/// <summary>
/// WRL: the role label of a witness; nothing for a principal.
/// </summary>
internal sealed class WitnessRoleHandler : PersonValueHandler
{
    public WitnessRoleHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
    }

    public override string GetPersonValue(FormatterContext context, Participant participant) =>
        participant.IsPrincipal ? string.Empty : string.IsNullOrEmpty(participant.Label) ? participant.Role : participant.Label;
}

/// <summary>
/// RLORTL: the role label of a witness, or the tag's label for a principal.
/// </summary>
internal sealed class RoleOrTagLabelHandler : PersonValueHandler
{
    public RoleOrTagLabelHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
    }

    public override string GetPersonValue(FormatterContext context, Participant participant)
    {
        if (!participant.IsPrincipal)
            return string.IsNullOrEmpty(participant.Label) ? participant.Role : participant.Label;
        return ((VariableContext)context.AppContext).Tag?.TagType.Label ?? string.Empty;
    }
}

/// <summary>
/// LED: the date the person was last edited.
/// </summary>
internal sealed class LastEditedHandler : PersonValueHandler
{
    public LastEditedHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
    }

    public override string GetPersonValue(FormatterContext context, Participant participant)
    {
        DateTime changed = participant.Person.ChangeDate.DateTime;
        return changed == default ? string.Empty : new GenDateRange(changed).Format(((VariableContext)context.AppContext).OutputContext.GenDateFormat ?? GenDateFormat.Default);
    }
}

/// <summary>
/// ATTRIBUTE:name: a flag or attribute of the person.
/// </summary>
internal sealed class PersonAttributeHandler : PersonValueHandler
{
    private readonly string _name;

    public PersonAttributeHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
        _name = parameters;
    }

    public override string GetPersonValue(FormatterContext context, Participant participant) =>
        participant.Person.Attributes.TryGetValue(_name, out var value) ? value : string.Empty;
}

/// <summary>
/// LSP: the lifespan, "(birth year–death year)"; with B, without the parentheses.
/// </summary>
internal sealed class LifespanHandler : PersonValueHandler
{
    private readonly bool _bare;

    public LifespanHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
        _bare = parameters.EqualsIgnoreCase("B");
    }

    public override string GetPersonValue(FormatterContext context, Participant participant)
    {
        int birth = participant.Person.Birth?.Date.Year ?? 0;
        int death = participant.Person.Death?.Date.Year ?? 0;
        if (birth == 0 && death == 0)
            return string.Empty;

        string span = $"{(birth == 0 ? string.Empty : birth.ToString())}–{(death == 0 ? string.Empty : death.ToString())}";
        return _bare ? span : $"({span})";
    }
}

/// <summary>
/// A: the person's age at the tag: the age recorded with the tag, else the years from the birth to
/// the tag's date, in words when "tags.expand-age" is on. Options (the List of People's age
/// columns, which have no tag): AD the age at death; L the age today of a living person; LAD the
/// one of the two that applies; NAD the age at death as a bare number.
/// </summary>
internal sealed class AgeHandler : PersonValueHandler
{
    private const string kMemoAge = "Age";

    private readonly AgeTextFormatter _formatter;
    private readonly string _option;

    public AgeHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
        _formatter = new AgeTextFormatter(((VariableContext)context.AppContext).OutputContext);
        _option = new CodeAndParameters(parameters).Code.ToUpperInvariant();
    }

    public override string GetPersonValue(FormatterContext context, Participant participant)
    {
        Person person = participant.Person;
        if (_option is "AD" or "L" or "LAD" or "NAD")
        {
            GenDateRange? birth = person.Birth?.Date;
            int? years = _option switch
            {
                "AD" or "NAD" => Ages.Years(birth, person.Death?.Date),
                "L" => person.Living ? Ages.Years(birth, DateTime.Now) : null,
                _ => person.Living ? Ages.Years(birth, DateTime.Now) : Ages.Years(birth, person.Death?.Date),
            };
            if (years is null or < 0)
                return string.Empty;
            return _option == "NAD" ? years.Value.ToString() : _formatter.FormatAgeText($"{years}y");
        }

        Tag tag = ((VariableContext)context.AppContext).Tag;
        string age = tag?.Memo[kMemoAge] ?? string.Empty;
        if (age.Length == 0 && tag is not null && tag.Date.IsRegular && participant.Person.Birth?.Date.IsRegular == true)
        {
            int years = tag.Date.Year - participant.Person.Birth.Date.Year;
            if (years >= 0)
                age = $"{years}y";
        }

        return age.Length == 0 ? string.Empty : _formatter.FormatAgeText(age);
    }
}

/// <summary>
/// PI[:width:height][:alignment]: the person's primary image as a thumbnail linked to the person's
/// page (100 by 125 pixels unless given).
/// </summary>
internal sealed class PersonImageHandler : PersonValueHandler
{
    private readonly int _width = 100;
    private readonly int _height = 125;
    private readonly string _alignment;

    public PersonImageHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
        // The sizes are the first two numbers, the alignment the first other word
        // ("100:125:inline", "center:200:250").
        int numbers = 0;
        foreach (var option in parameters.Split(':'))
        {
            if (int.TryParse(option, out int value))
            {
                if (numbers == 0)
                    _width = value;
                else if (numbers == 1)
                    _height = value;
                numbers++;
            }
            else if (option.Length > 0 && _alignment is null)
            {
                _alignment = option;
            }
        }
    }

    public override string GetPersonValue(FormatterContext context, Participant participant)
    {
        var oc = ((VariableContext)context.AppContext).OutputContext;
        var image = oc.ExhibitsHandler.GetPrimaryImage(participant.Person);
        if (image is null || !image.FileExists())
            return string.Empty;

        var primaryImage = new GedSite.ExhibitHandlers.PrimaryImage(oc) { Width = _width, Height = _height };
        if (_alignment is not null)
            primaryImage.Alignment = _alignment;
        return primaryImage.GetImageHtml(participant.Person, image);
    }
}
