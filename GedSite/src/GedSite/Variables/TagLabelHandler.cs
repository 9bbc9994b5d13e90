/*
 * Builds the display label for a tag, using options parsed once in the constructor and applied to
 * each tag in GetTagValue. By default the text is the tag type's label, or its name when the
 * variable code ends in "TN". A name tag's "_type" part replaces that text. The steps run in a
 * fixed order: lowercasing, lowercasing the first non-space character, stripping a leading or
 * trailing year, then appending the primary marker.
 */
using System;
using System.Text.RegularExpressions;
using CalnoVia.Genealogy;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

internal partial class TagLabelHandler : TagValueHandler
{
    private const string kOptionLowercase = "L";
    private const string kOptionLowercaseFirst = "LF";
    private const string kOptionPrimaryMarker = "PM";
    private const string kOptionRemoveYear = "RY";
    private const string kOptionFromNameTag = "N";
    private const string kVariableTagName = "TN";

    private readonly bool _lowercase;
    private readonly bool _lowercaseFirst;
    private readonly bool _primaryMarker;
    private readonly string _marker;
    private readonly bool _fromNameTag;
    private readonly bool _removeYear;
    private readonly Regex? _removeYearReX;
    private readonly bool _tagName;

    public TagLabelHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        _tagName = context.CurrentCode.EndsWith(kVariableTagName, StringComparison.OrdinalIgnoreCase);

        // Each pass reads one option code, and Reset moves on to the rest of the parameters.
        // Unrecognised codes are skipped.
        var parms = new CodeAndParameters(parameters);
        while (parms.Code.Length > 0)
        {
            string parm = parms.Parameters;
            switch (parms.Code)
            {
                case kOptionFromNameTag:
                    _fromNameTag = true;
                    break;
                case kOptionLowercase:
                    _lowercase = true;
                    break;
                case kOptionLowercaseFirst:
                    _lowercaseFirst = true;
                    break;
                case kOptionPrimaryMarker:
                    _primaryMarker = true;
                    OutputContext outputContext = (context.AppContext as VariableContext).OutputContext;
                    // The marker string is looked up only when "PM" is given. It is used only
                    // while _primaryMarker is set.
                    _marker = outputContext.PropertiesContext.GetStringsValue("strings-person-entry.primary-indicator");
                    break;
                case kOptionRemoveYear:
                    _removeYear = true;
                    _removeYearReX = RemoveYearRe();
                    break;
            }
            parms.Reset(parm);
        }
    }

    /// <summary>
    /// Matches four digits at the very start or end. For example, "1900 Census" becomes " Census",
    /// and the leading space stays.
    /// </summary>
    private static readonly Regex _removeYearRegex = new(@"(?:^\d{4}|\d{4}$)", RegexOptions.Compiled);
    private static Regex RemoveYearRe() => _removeYearRegex;

    public override string GetTagValue(FormatterContext context, Participant participant, Tag tag)
    {
        // With "N", an event tag is swapped for the participant's name tag, or failing that the
        // person's name. The participant becomes that name tag's first participant, so the primary
        // check uses the name tag.
        if (_fromNameTag && tag is TagEvent)
        {
            tag = participant.Name ?? participant.Person.Name;
            participant = tag.Participants[0];
        }

        string s = _tagName ? tag.TagType.Name : tag.TagType.Label;
        if (tag is TagName tn)
        {
            // A non-empty "_type" on a name tag overrides both the label and the "TN" type name.
            string typeModifier = tn.Parts["_type"];
            if (!typeModifier.IsNullOrEmpty())
            {
                s = typeModifier;
            }
        }

        if (_lowercase)
        {
            s = s.ToLower();
        }

        if (_lowercaseFirst)
        {
            s = s.LowercaseFirstNonSpace();
        }

        if (_removeYear && _removeYearReX is not null)
        {
            s = _removeYearReX.Replace(s, "");
        }

        // The marker is appended last, so the lowercasing and year removal never change it.
        if (_primaryMarker && participant.IsPrimary)
        {
            s += _marker;
        }

        return s;
    }
}
