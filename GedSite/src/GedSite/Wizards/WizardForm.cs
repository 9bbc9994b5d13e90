/*
 * Shows a modal property editor for a wizard key, editing a new "p" element that callers read
 * afterward through Data. Show works on a shallow copy of the context pointed at that element, so
 * the shared context keeps its own parent and group. The load and closing handlers restore and
 * save the editor's window placement and splitter position in the shared context.
 */
using CalnoVia.PropertyControls;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Windows;
using System.Reflection;
using System.Xml;

namespace GedSite.Wizards
{
    internal class WizardForm
    {
        private readonly PropertiesContext _pc;

        public WizardForm(PropertiesContext propertiesContext)
        {
            _pc = propertiesContext;
        }
        public XmlElement Data { get; private set; }
        private XmlElement GetDataElement(string key)
        {
            // The element is created in the properties file's document but is not attached to it,
            // so edits stay in Data until the caller uses them.
            XmlElement element = _pc.File.DocumentElement.OwnerDocument.CreateElement("p");

            element.SetAttribute("k", key);

            return element;
        }
        public DialogResult Show(string key)
        {
            DialogResult dialogResult = DialogResult.Cancel;

            // Data is replaced on each call, so it holds the element from the most recent dialog,
            // whether it was accepted or cancelled.
            Data = GetDataElement(key);
            var pc = _pc.ShallowCopy();
            pc.DefinitionsGroupKey = key;
            pc.ParentElement = Data;
            // The copy is rooted at the new element at depth 0, so the editor shows only the
            // definitions for this key.
            pc.DepthInTreeItem = 0;
            using var form = new FormPropertyEditor();
            form.Load += new EventHandler(FormPropertyEditor_Load);
            form.FormClosing += new FormClosingEventHandler(FormPropertyEditor_FormClosing);
            form.Text = _pc.GetName(key);
            form.Initialize(pc);
            // The file's changed flag is saved before the dialog opens because editing the
            // detached element can set it.
            var changed = _pc.File.Changed;
            dialogResult = form.ShowDialog();
            log.Debug("ShowPropertiesForm result={0} for {1}", dialogResult.ToString(), key);
            _pc.File.Changed = changed; // prevent the "Save File" dialog
            return dialogResult;
        }
        private void FormPropertyEditor_FormClosing(object? sender, FormClosingEventArgs e)
        {
            var form = sender as FormPropertyEditor;
            // Placement is saved while the window handle still exists, and the next Show restores
            // it in the load handler.
            _pc.ItemEditorWindowPlacement = WindowPlacement.GetPlacement(form.Handle);
            _pc.EditorWindowSplitterDistance = form.SplitterDistance;
        }
        private void FormPropertyEditor_Load(object? sender, EventArgs e)
        {
            var form = sender as FormPropertyEditor;
            // Saved placement is applied only when present, and the form is then moved back on
            // screen if needed; the splitter distance is restored either way.
            if (!string.IsNullOrEmpty(_pc.ItemEditorWindowPlacement))
            {
                WindowPlacement.SetPlacement(form.Handle, _pc.ItemEditorWindowPlacement);
                WindowVisible.EnsureVisible(form, 50, 50);
            }
            form.SplitterDistance = _pc.EditorWindowSplitterDistance;
        }
        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
    }

}
