/*
 * Builds a link to a person for a formatter variable, working the whole result out once in the
 * constructor. Leading codes H (href only), T (text only) and NP (strip a leading "../") are read
 * in order until the first numeric code, which is taken as the person ID; whatever follows it
 * becomes the link text. The result is a bare href, plain text or an HTML anchor, stored in
 * _value. Emit appends that stored value, or, if it is empty, falls back to the current subject
 * person and emits that person's href or formatted name.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;
using System;
using System.Diagnostics;

namespace GedSite.Variables
{
    internal sealed class PersonLinkHandler : IVariableHandler
    {
        private readonly string _value;
        private bool _hrefOnly;
        private bool _noParent;
        private bool _includePrefix;
        public PersonLinkHandler(FormatterContext context, string parameters)
        {
            this.Handler = this;
            this._value = string.Empty;
            var anInt = 0;
            var textOnly = false;
            var foundId = false;
            string parametersOfInterest = string.Empty;
            CodeAndParameters cap = new(parameters);
            // Codes are taken one at a time, and Reset re-parses the remaining parameters so that
            // the next code comes up on the next pass.
            while (cap.Code.Length > 0)
            {
                switch (cap.Code)
                {
                    case "H":
                        this._hrefOnly = true;
                        break;
                    case "T":
                        textOnly = true;
                        // T also clears H, but an H that comes after T sets it again, so the last
                        // of the two wins.
                        this._hrefOnly = false;
                        break;
                    case "NP":
                        this._noParent = true;
                        break;
                    default:
                        // A code that is neither a flag nor a number stops construction with
                        // _value empty, so Emit falls back to the subject person.
                        if (!int.TryParse(cap.Code, out var value))
                            return;
                        anInt = value;
                        parametersOfInterest = cap.Parameters;
                        foundId = true;
                        break;
                }
                // The loop stops at the ID so that the parameters after it stay as link text and
                // are not read as more codes.
                if (foundId)
                    break;
                cap.Reset(cap.Parameters);
            }
            if (context.AppContext is not VariableContext lc || lc.OutputContext is not OutputContext occ)
                return;
            var href = occ.PersonLink.GetFullHRef(anInt);
            if (_hrefOnly)
            {
                // Only one leading "../" is removed, so "../../x" becomes "../x".
                if (_noParent && href.StartsWith("../"))
                    href = href.Substring(3);
                this._value = href;
            }
            else
            {
                if (string.IsNullOrEmpty(parametersOfInterest))
                {
                    // With no explicit text, the person's formatted name is used instead; an
                    // unknown ID leaves _value empty.
                    if (!Database.People.TryGetItem(anInt, out var person))
                        return;
                    parametersOfInterest = person.Name.Format();
                }
                // An empty href means there is no page to link to, so the text is emitted plain.
                if (textOnly || string.IsNullOrEmpty(href))
                    this._value = parametersOfInterest;
                else
                {
                    var builder = new HtmlBuilder();
                    builder.TagOpenStart("a").Attribute("href", href).TagOpenEnd().Append(parametersOfInterest).TagClose();
                    this._value = builder.ToString();
                }
            }
        }
        public IVariableHandler Handler { get; }

        public bool IncludePrefix
        {
            [DebuggerStepThrough]
            get => _includePrefix;
            set => _includePrefix = value;
        }

        public bool Emit(FormatterContext context, string parameters)
        {
            if (this._value.IsNullOrEmpty())
            {
                // This is the fallback path, and it works only when the output subject is a
                // Person.
                if (context.AppContext is not VariableContext lc || lc.OutputContext.Subject is not Person p)
                    return false;

                if (_hrefOnly)
                {
                    var href = lc.OutputContext.PersonLink.GetFullHRef(p.ID);
                    if (_noParent && href.StartsWith("../"))
                        href = href.Substring(3);

                    context.StringBuilder.Append(href);
                    // The href is appended even when it is empty, but only a non-empty href counts
                    // as output.
                    return !href.IsNullOrEmpty();
                }

                var functionResult = p.Name.Format();
                context.StringBuilder.Append(functionResult);
                return !functionResult.IsNullOrEmpty();
            }
            else
            {
                context.StringBuilder.Append(_value);
                return true;
            }
        }
    }
}
