/*
 * Dialog handler for a tag set column. It blocks saving when the predefined-values setting is
 * "manual" and the column value is empty or whitespace. The other hooks do nothing.
 */
using System;
using System.IO;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Text;
using CalnoVia.Utility;

namespace GedSite
{
    public sealed class TagSetColumnDialogHandler : IGroupDialogHandler
    {
        private readonly PropertiesContext _pc;

        public TagSetColumnDialogHandler(PropertiesContext propertiesContext, string key, bool newItem)
        {
            _pc = propertiesContext;
        }

        public bool CanSave()
        {
            return (ColumnValueIsNotEmpty());
        }

        private bool ColumnValueIsNotEmpty()
        {
            // "manual" with a value of "  " gives false. Any other setting gives true whatever the
            // value. The comparison with "manual" is ordinal and case-sensitive.
            return (!
                (_pc.File.GetValueString(_pc.ParentElement, "panel.column-predefined-values").Equals("manual")
                    && string.IsNullOrWhiteSpace(_pc.File.GetValueString(_pc.ParentElement, "panel.column-value")))
                );
        }

        public void DialogOpen()
        {
        }

        public void PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
        }

        public void DialogClose(bool saving)
        {
        }
    }
}
