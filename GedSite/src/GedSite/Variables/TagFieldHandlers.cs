using System.Globalization;
using CalnoVia.Genealogy;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;
using GedSite.Mapping;

namespace GedSite.Variables;

/// <summary>
/// D: the tag's date, by default with its preposition ("on 3 May 1850", "in 1850"). Options: NP
/// no preposition; WP with it; Y the year only.
/// </summary>
internal sealed class TagDateHandler : TagValueHandler
{
    private readonly bool _preposition = true;
    private readonly bool _yearOnly;

    public TagDateHandler(FormatterContext context, string parameters)
    {
        var cp = new CodeAndParameters(parameters);
        while (cp.Code.Length > 0)
        {
            switch (cp.Code.ToUpperInvariant())
            {
                case "NP":
                    _preposition = false;
                    break;
                case "WP":
                    _preposition = true;
                    break;
                case "Y":
                    _yearOnly = true;
                    break;
            }
            cp.Reset(cp.Parameters);
        }
    }

    public override string GetTagValue(FormatterContext context, Participant participant, Tag tag)
    {
        GenDateRange date = tag.Date;
        if (date is null || date.IsEmpty)
            return string.Empty;

        if (_yearOnly)
            return date.Year == 0 ? string.Empty : date.Year.ToString();

        var oc = ((VariableContext)context.AppContext).OutputContext;
        IGenDateFormatInformation information = oc.Date1FormatInformation ?? GenDateFormatInformation.English;
        string text = date.Format(oc.GenDateFormat ?? GenDateFormat.Default, information, oc.Date2FormatInformation ?? information);
        if (!_preposition || date.RangeType != GenDateRangeType.Exact || text.Length == 0)
            return text;

        string preposition = date.Date1.Day != 0 ? information.BeforeDay
            : date.Date1.Month != 0 ? information.BeforeMonth
            : information.BeforeYear;
        return preposition.Wrap(string.Empty, " ") + text;
    }
}

/// <summary>
/// L: the tag's place, followed by its map and place-page links. Options: IN with the "in" prefix
/// of the place strings, NP without (the default); I2 or I3 the tag's second or third place, with
/// the first place after it (CG) or not (NG), by default as places.add-p1-to-p2 says; RAW the text
/// as entered, CLEAN with empty parts taken out, LATLONG the latitude and longitude, NOTE the
/// place's note, each with no links.
/// </summary>
internal sealed class TagPlaceHandler : TagValueHandler
{
    private readonly bool _prefix;
    private readonly int _index = 1;
    private readonly string _form = string.Empty;
    private readonly bool? _addFirst;

    public TagPlaceHandler(FormatterContext context, string parameters)
    {
        var cp = new CodeAndParameters(parameters);
        while (cp.Code.Length > 0)
        {
            string code = cp.Code.ToUpperInvariant();
            if (code is "IN" or "NP")
                _prefix = code == "IN";
            else if (code is "I2" or "I3")
                _index = code[1] - '0';
            else if (code is "RAW" or "CLEAN" or "LATLONG" or "NOTE")
                _form = code;
            else if (code is "CG" or "NG")
                _addFirst = code == "CG";
            cp.Reset(cp.Parameters);
        }
    }

    public override string GetTagValue(FormatterContext context, Participant participant, Tag tag)
    {
        Place? place = tag.Place?.GetPlaceByIndex(_index);
        if (place is null)
            return string.Empty;
        string text = _form switch
        {
            "RAW" => place.Parts[Place.kText] ?? string.Empty,
            "CLEAN" => Place.GetCleanedPlace(place.Parts[Place.kText]),
            "LATLONG" => place.HasLatLong ? string.Format(CultureInfo.InvariantCulture, "{0}, {1}", place.LatLong.Latitude, place.LatLong.Longitude) : string.Empty,
            "NOTE" => place.Parts[Place.kNote] ?? string.Empty,
            _ => place.Format(),
        };
        if (text.Length == 0)
            return text;

        var vc = (VariableContext)context.AppContext;
        IPlaceLinks links = vc.OutputContext.MapLinks;
        if (_form.Length == 0 && _index > 1 && (_addFirst ?? links.AddP1toP2) && tag.Place!.GetPlaceByIndex(1) is Place first)
            text += ", " + first.Format();
        if (_prefix)
            text = vc.PropertiesContext.GetStringsValue("strings-places.prefix-in").Wrap(string.Empty, " ") + text;
        if (_form.Length == 0 && tag is TagEvent tagEvent)
            text += links.GetLinks(tagEvent, place, true, true).Trim((char)2, (char)1);
        return text;
    }
}

/// <summary>
/// M[:part]: a part of the tag's memo, "Text" by default (Text2…, Note, Cause, …).
/// </summary>
internal sealed class TagMemoHandler : TagValueHandler
{
    private readonly string _part = Tag.kMemoText;

    public TagMemoHandler(FormatterContext context, string parameters)
    {
        var cp = new CodeAndParameters(parameters);
        if (cp.Code.Length > 0)
            _part = cp.Code;
    }

    public override string GetTagValue(FormatterContext context, Participant participant, Tag tag)
    {
        return tag.Memo[_part] ?? string.Empty;
    }
}

/// <summary>
/// N: the name a name tag holds; for another tag, the participant's name.
/// </summary>
internal sealed class TagNameFieldHandler : TagValueHandler
{
    public TagNameFieldHandler(FormatterContext context, string parameters)
    {
    }

    public override string GetTagValue(FormatterContext context, Participant participant, Tag tag)
    {
        TagName name = tag as TagName ?? participant.Name ?? participant.Person.Name;
        return name?.Format() ?? string.Empty;
    }
}
