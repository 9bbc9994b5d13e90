/*
 * Builds one column of a tag-set table from its property element: whether the heading is shown,
 * the heading text, the capitalization flag, the CSS class and the parsed sentence items.
 * GetColumns creates a column for each enabled column element, in document order. The sentence
 * comes from predefined keywords converted to a sentence or, when the predefined value is
 * "manual", from a raw value key. Subclasses choose both keys through the virtual methods, which
 * the base constructor calls, so overrides must not rely on subclass fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;
using CalnoVia.Xml;

using GedSite.Variables;

namespace GedSite;

internal class TableColumn
{
    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
    /// <summary>
    /// This predefined value switches the sentence source to the raw value key.
    /// </summary>
    private const string kColumnValueManual = "manual";

    private readonly OutputContext _oc;
    private readonly PropertiesContext _pc;

    private readonly bool _capitalizeFirstLetter;

    private readonly string _heading;

    private readonly bool _showHeading;
    private readonly List<IEmitter> _items;

    private readonly string _class;

    public TableColumn(OutputContext outputContext, XmlElement columnElement, string cssBaseClass)
    {
        _oc = outputContext;
        _pc = outputContext.PropertiesContext;
        // The heading text is only read when it is shown; otherwise it is an empty string.
        _showHeading = _pc.File.GetValueBoolean(columnElement, "panel.show-column-heading", false);
        if (ShowHeading)
        {
            // All aspects of columns are defined in the
            // property file, so that translations can be complete.
            _heading = _oc.ResolveTextCodes(_pc.File.GetValueString(columnElement, "panel.column-heading"));
            // [NL] markers are swapped for the break tag after text codes are resolved.
            _heading = Heading.Replace("[NL]", _oc.BreakTag);
        }
        else
        {
            _heading = string.Empty;
        }

        _capitalizeFirstLetter = _pc.File.GetValueBoolean(columnElement, "panel.capitalize-first-letter", false);

        _class = GetColumnClass(columnElement, cssBaseClass);
        _items = GetSentenceItems(columnElement);
        // Items is null only when the sentence is exactly "[SENTENCE]" or when parsing returns
        // null. The sentence is read again so that only the first case is accepted and the second
        // throws.
        if (Items == null)
        {
            // Apparently sentence was empty. Double-check that it's supposed to be empty.
            string s = GetValueSentence(columnElement);
            if (s != "[SENTENCE]")
            {
                string message = "Error parsing TableColumn template '" + s + "' in " + UserItem.GetTitlePath(columnElement);
                log.Error(message);
                throw new FormatterException(message);
            }
        }
    }

    public bool CapitalizeFirstLetter
    {
        get
        {
            return _capitalizeFirstLetter;
        }
    }

    public string Heading
    {
        get
        {
            return _heading;
        }
    }

    public bool ShowHeading
    {
        get
        {
            return _showHeading;
        }
    }

    public List<IEmitter> Items
    {
        get
        {
            return _items;
        }
    }

    public string Class
    {
        get
        {
            return _class;
        }
    }

    /// <summary>
    /// Overridable so that subclasses can read their sentence and class from other property keys.
    /// </summary>
    protected virtual string GetPredefinedValuesKey()
    {
        return "panel.column-predefined-values";
    }

    protected virtual string GetRawValueKey()
    {
        return "panel.column-value";
    }

    /// <summary>
    /// Returns null for the "[SENTENCE]" placeholder without parsing it. Otherwise the parser's
    /// items are returned, which may themselves be null.
    /// </summary>
    private List<IEmitter> GetSentenceItems(XmlElement parentElement)
    {
        string sentence = GetValueSentence(parentElement);
        log.Debug("Sentence = {0}", sentence);

        if (sentence.Equals("[SENTENCE]"))
        {
            return null;
        }
        RoleTemplate tagSection = new(sentence);
        return tagSection.GetItems(_oc.Parser);
    }

    /// <summary>
    /// An explicit column class wins. Otherwise hyphens in the predefined value become spaces
    /// before GetFirstWord is applied, and the result is appended to the base class after "-".
    /// </summary>
    private string GetColumnClass(XmlElement parentElement, string cssBaseClass)
    {
        string s = _pc.File.GetValueString(parentElement, "panel.column-class");
        if (s.IsNullOrEmpty())
        {
            string predefinedValues = _pc.File.GetValueString(parentElement, GetPredefinedValuesKey());
            s = cssBaseClass + "-" + predefinedValues.Replace('-', ' ').GetFirstWord();
        }
        return s;
    }

    protected string GetValueSentence(XmlElement parentElement)
    {
        string keywordsString = _pc.File.GetValueString(parentElement, GetPredefinedValuesKey());
        log.Info("Predefined = {0}", keywordsString);
        // The comparison is exact and case-sensitive, so only "manual" selects the raw value.
        if (keywordsString.Equals(kColumnValueManual))
        {
            return _pc.File.GetValueString(parentElement, GetRawValueKey());
        }
        return GetPredefinedValueSentence(keywordsString);
    }

    private static string GetPredefinedValueSentence(string keywordsString)
    {
        return KeywordVariables.ConvertKeywordsToSentence(keywordsString);
    }

    public static List<TableColumn> GetColumns(OutputContext outputContext, XmlElement parentElement, string cssBaseClass)
    {
        List<TableColumn> columns = [];
        PropertiesContext pc = outputContext.PropertiesContext;
        // Only column elements nested under the columns group are found. A column without
        // "item.enabled" defaults to disabled and is skipped.
        XmlNodeList xnl = parentElement.GetNodeList($"p[@k='{"pe-item-tag-set-columns"}']/p[@k='{"pe-item-tag-set-column"}']");
        foreach (XmlElement columnElement in xnl)
        {
            bool enabled = pc.File.GetValueBoolean(columnElement, "item.enabled", false);
            if (enabled)
            {
                TableColumn tableColumn = new(outputContext, columnElement, cssBaseClass);
                columns.Add(tableColumn);
            }
        }
        return columns;
    }
}
