/*
 * Adds a person entry's fixed text. Initialize reads the item's text and its new-container setting
 * once. AddFormatData then resolves the text's codes for each subject and adds the result, wrapped
 * in a div, as one text record.
 */
using System.Xml;

namespace GedSite
{
    /// <summary>
    /// The item's text ("item.text"), with its text codes resolved for the subject; an empty result
    /// adds nothing.
    /// </summary>
    internal sealed class PersonEntryText : PersonEntry
    {
        private string _text = string.Empty;
        private bool _openNewContainer;

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);
            _text = _pc.File.GetValueString(valueElement, "item.text");
            _openNewContainer = GetOpenNewContainer(_pc, valueElement);
        }

        public override void AddFormatData(PersonEntrySubject subject)
        {
            // A blank setting returns before the subject stack is touched.
            if (_text.Length == 0)
            {
                return;
            }
            // The person is pushed so the text codes resolve against them. The finally block pops
            // it even if resolving throws, which keeps the stack balanced.
            _oc.SubjectPush(subject.Person);
            try
            {
                string text = _oc.ResolveTextCodes(_text);
                // Codes can resolve to nothing, so emptiness is checked again after resolving.
                if (text.Length > 0)
                {
                    // The div carries the shared class plus one keyed by ID, and _openNewContainer
                    // is passed on to the record.
                    subject.DataRecords.Add(new FormatDataText("<div class=\"gs-pe-text " + GetCssClassKey(ID) + "\">" + text + "</div>", _openNewContainer));
                }
            }
            finally
            {
                _oc.SubjectPop();
            }
        }
    }
}
