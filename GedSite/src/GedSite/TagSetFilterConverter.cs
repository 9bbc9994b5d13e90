/*
 * Rewrites tag set definitions in the app property file from their older embedded tag-type filter
 * options into criteria XML. For each of six tag set keys, every matching element at any depth is
 * read into TagSetFilterConverterOptions. Each is turned into an "<items>" block holding accept
 * flags and events and names criteria trees. The old tag list child is removed and the new items
 * are inserted into the same element.
 */
using System.Reflection;
using System.Text;
using System.Xml;

using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace GedSite;

internal sealed class TagSetFilterConverter
{
    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
    private readonly PropertyFile _appFile;

    public TagSetFilterConverter(PropertyFile appFile)
    {
        _appFile = appFile;
    }

    public void ConvertTagSetFilterCriteria()
    {
        // Covers all six tag set kinds, including the no-output kind.
        string[] tagSetTypes =
        [
            "pe-item-tag-set-body",
            "pe-item-tag-set-cards",
            "pe-item-tag-set-list",
            "pe-item-tag-set-narrative",
            "pe-item-tag-set-table",
            "pe-item-tag-set-no-output"
        ];
        for (int i = 0; i < tagSetTypes.Length; i++)
        {
            // Process each tag set type
            ConvertTagSetFilterCriteria(tagSetTypes[i]);
        }
    }

    private void ConvertTagSetFilterCriteria(string key)
    {
        // Example key = pe-item-tag-set-body
        string xpath = "//p[@k='" + key + "']";
        // The "//" path matches tag sets at any depth in the document.
        XmlNodeList tagSetList = _appFile.DocumentElement.GetNodeList(xpath);
        if (tagSetList.Count == 0)
        {
            return; // Nothing to convert
        }
        foreach (XmlElement tagSetElem in tagSetList)
        {
            string tagSetTitle = PropertyFile.GetXmlValue(tagSetElem, "p[@k='item.title']");
            log.Info("Converting Tag Type Filters in Tag Set '" + tagSetTitle + "'");
            // Get the embedded criteria from within the property file
            TagSetFilterConverterOptions options = GetOptionsFromTagSet(tagSetElem);
            // Convert the old criteria to the new XML text
            string criteriaXml = ConvertTagSetFilterCriteria(options);
            // Get rid of the old.
            if (options.TagList != null)
            {
                // The old list is removed only after its OuterXml has been copied into
                // criteriaXml; removing it earlier would drop the selected tag types.
                tagSetElem.RemoveChild(options.TagList);
            }
            // Insert the replacement.
            PropertyFile.AddXmlItemsToParent(tagSetElem, criteriaXml);
        }
    }

    private static TagSetFilterConverterOptions GetOptionsFromTagSet(XmlElement tagSet)
    {
        return new TagSetFilterConverterOptions(tagSet);
    }

    /// <summary>
    /// The events tree is always written, and it is empty when events are not accepted. EventsOnly
    /// drops both accept flags and the whole names section. Names never get a witnessed criterion
    /// or the bmdb-only group, so with "bmdb-only" the names tree holds at most the primary
    /// criterion.
    /// </summary>
    public static string ConvertTagSetFilterCriteria(TagSetFilterConverterOptions options)
    {
        StringBuilder sb = StringBuilderPool.Get();
        try
        {
            sb.AppendLine("<items>");

            if (!options.EventsOnly)
            {
                // Add criteria for accepting events
                sb.AppendPropertyTag("criteria.accept-events", options.AcceptEvents.ZeroOrOne());
            }
            sb.AppendPropertyTagOpen("criteria-tree-events");
            if (options.AcceptEvents)
            {
                if (!options.Primary.IsNullOrEmpty())
                {
                    AppendCriteriaTagPrimary(sb, options.Primary);
                }
                if (!options.Witnessed.IsNullOrEmpty())
                {
                    AppendCriteriaEventPrincipal(sb, options.Witnessed);
                }
                // "bmdb-only" adds a fixed OR group of event groups. "selected" copies the old
                // list, but only if one exists; any other filter type adds no tag type criteria.
                if (options.TagFilterType.Equals("bmdb-only"))
                {
                    AppendCriteriaTagTypesBmdbOnly(sb);
                }
                else if (options.TagFilterType.Equals("selected") && options.TagList != null)
                {
                    AppendCriteriaTagTypesSelected(sb, options.TagList.OuterXml, "item.tag-filter-event-list", "criteria-event-tag-type");
                }
            }
            // Closes the events tree opened above, whether or not anything was added to it.
            sb.AppendPropertyTagClose();

            if (!options.EventsOnly)
            {
                // Add criteria for accepting names
                sb.AppendPropertyTag("criteria.accept-names", options.AcceptNames.ZeroOrOne());
                sb.AppendPropertyTagOpen("criteria-tree-names");
                if (options.AcceptNames)
                {
                    if (!options.Primary.IsNullOrEmpty())
                    {
                        AppendCriteriaTagPrimary(sb, options.Primary);
                    }
                    if (options.TagFilterType.Equals("selected") && options.TagList != null)
                    {
                        AppendCriteriaTagTypesSelected(sb, options.TagList.OuterXml, "item.tag-filter-name-list", "criteria-name-tag-type");
                    }
                }
                sb.AppendPropertyTagClose();
            }

            sb.AppendLine("</items>");
            return sb.ToString();
        }
        finally
        {
            StringBuilderPool.Return(sb);
        }
    }

    /// <summary>
    /// Wraps the primary value in its own criteria element.
    /// </summary>
    private static StringBuilder AppendCriteriaTagPrimary(StringBuilder sb, string value)
    {
        sb.AppendPropertyTagOpen("criteria-tag-primary");
        sb.AppendPropertyTag("item.tag-filter-primary", value);
        sb.AppendPropertyTagClose();
        return sb;
    }

    private static StringBuilder AppendCriteriaEventPrincipal(StringBuilder sb, string value)
    {
        sb.AppendPropertyTagOpen("criteria-event-principal");
        sb.AppendPropertyTag("item.tag-filter-witnessed", value);
        sb.AppendPropertyTagClose();
        return sb;
    }

    /// <summary>
    /// Builds an OR group with one event group criterion each for Birth, Marriage, Divorce, Death
    /// and Burial.
    /// </summary>
    private static StringBuilder AppendCriteriaTagTypesBmdbOnly(StringBuilder sb)
    {
        sb.AppendPropertyTagOpen("criteria-and-or", true);
        sb.AppendPropertyTag("criteria.operator-boolean", "or");

        sb.AppendPropertyTagOpen("criteria-event-group");
        sb.AppendPropertyTag("item.title", "Event Group Equals Birth");
        sb.AppendPropertyTag("criteria-event-group.group", "Birth");
        sb.AppendPropertyTagClose();
        sb.AppendPropertyTagOpen("criteria-event-group");
        sb.AppendPropertyTag("item.title", "Event Group Equals Marriage");
        sb.AppendPropertyTag("criteria-event-group.group", "Marriage");
        sb.AppendPropertyTagClose();
        sb.AppendPropertyTagOpen("criteria-event-group");
        sb.AppendPropertyTag("item.title", "Event Group Equals Divorce");
        sb.AppendPropertyTag("criteria-event-group.group", "Divorce");
        sb.AppendPropertyTagClose();
        sb.AppendPropertyTagOpen("criteria-event-group");
        sb.AppendPropertyTag("item.title", "Event Group Equals Death");
        sb.AppendPropertyTag("criteria-event-group.group", "Death");
        sb.AppendPropertyTagClose();
        sb.AppendPropertyTagOpen("criteria-event-group");
        sb.AppendPropertyTag("item.title", "Event Group Equals Burial");
        sb.AppendPropertyTag("criteria-event-group.group", "Burial");
        sb.AppendPropertyTagClose();

        sb.AppendPropertyTagClose();
        return sb;
    }

    /// <summary>
    /// Copies the old list XML and renames its "item.tag-filter-tag-list" key to itemKey. This is a
    /// plain text replace, so every occurrence of that key in the list is renamed. The result is
    /// wrapped in groupKey with its type set to "selected".
    /// </summary>
    private static StringBuilder AppendCriteriaTagTypesSelected(StringBuilder sb, string list, string itemKey, string groupKey)
    {
        sb.AppendPropertyTagOpen(groupKey);

        sb.AppendPropertyTag("item.tag-filter-type", "selected");
        sb.AppendPropertyTag("item.title", "Selected Tag Types");

        sb.AppendLine(list.Replace("item.tag-filter-tag-list", itemKey));

        sb.AppendPropertyTagClose();
        return sb;
    }
}
