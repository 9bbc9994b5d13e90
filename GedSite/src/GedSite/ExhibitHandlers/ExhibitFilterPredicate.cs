/*
 * Six gallery filters, each testing one text of an exhibit: file name, full path, raw note, title,
 * image caption or image short title. Each constructor reads an operator setting from the gallery
 * item's XML element. "no-filter" (compared ignoring case) leaves Filter null, so AddFilter drops
 * the predicate. Any other operator is paired with its filter-text setting in a TextPredicate, and
 * Filter is bound to EvaluateText. When Filter is null, textFilter also stays null, but
 * EvaluateText is never reached in that case.
 */
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Text;
using System.IO;
using System.Xml;

namespace GedSite.ExhibitHandlers;

internal sealed class ExhibitFileNamePredicate : IExhibitPredicate
{
    private readonly TextPredicate textFilter;
    public ExhibitFileNamePredicate(PropertiesContext context, XmlElement valueElement)
    {
        string filter = context.File.GetValueString(valueElement, "item-gallery-exhibits.filename-operator");
        if (!filter.EqualsIgnoreCase("no-filter"))
        {
            string value = context.File.GetValueString(valueElement, "item-gallery-exhibits.filename-filter-text");
            textFilter = new TextPredicate(filter, value);
            Filter = EvaluateText;
        }
    }

    public ExhibitPredicate? Filter { get; }

    private bool EvaluateText(ExhibitReference reference)
    {
        // Only the last path segment is tested, so "C:\media\a.jpg" is matched as "a.jpg" and
        // directory names cannot match.
        string fileName = Path.GetFileName(reference.Exhibit.FilePath)!;
        return textFilter.Filter(fileName);
    }
}

internal sealed class ExhibitFilePathPredicate : IExhibitPredicate
{
    private readonly TextPredicate textFilter;
    public ExhibitFilePathPredicate(PropertiesContext context, XmlElement valueElement)
    {
        string filter = context.File.GetValueString(valueElement, "item-gallery-exhibits.filepath-operator");
        if (!filter.EqualsIgnoreCase("no-filter"))
        {
            string value = context.File.GetValueString(valueElement, "item-gallery-exhibits.filepath-filter-text");
            textFilter = new TextPredicate(filter, value);
            Filter = EvaluateText;
        }
    }

    public ExhibitPredicate? Filter { get; }

    private bool EvaluateText(ExhibitReference reference)
    {
        // The whole path is tested, so filter text can match a directory name as well as the file
        // name.
        return textFilter.Filter(reference.Exhibit.FilePath!);
    }
}

internal sealed class ExhibitNotePredicate : IExhibitPredicate
{
    private readonly TextPredicate textFilter;
    public ExhibitNotePredicate(PropertiesContext context, XmlElement valueElement)
    {
        string filter = context.File.GetValueString(valueElement, "item-gallery-exhibits.note-operator");
        if (!filter.EqualsIgnoreCase("no-filter"))
        {
            string value = context.File.GetValueString(valueElement, "item-gallery-exhibits.note-filter-text");
            textFilter = new TextPredicate(filter, value);
            Filter = EvaluateText;
        }
    }

    public ExhibitPredicate? Filter { get; }

    private bool EvaluateText(ExhibitReference reference)
    {
        // The raw note is used, before any HTML or variable formatting is applied.
        return textFilter.Filter(reference.Exhibit.RawNote!);
    }
}

internal sealed class ExhibitTitlePredicate : IExhibitPredicate
{
    private readonly TextPredicate textFilter;
    public ExhibitTitlePredicate(PropertiesContext context, XmlElement valueElement)
    {
        string filter = context.File.GetValueString(valueElement, "item-gallery-exhibits.title-operator");
        if (!filter.EqualsIgnoreCase("no-filter"))
        {
            string value = context.File.GetValueString(valueElement, "item-gallery-exhibits.title-filter-text");
            textFilter = new TextPredicate(filter, value);
            Filter = EvaluateText;
        }
    }

    public ExhibitPredicate? Filter { get; }

    private bool EvaluateText(ExhibitReference reference)
    {
        return textFilter.Filter(reference.Exhibit.Title!);
    }
}

internal sealed class ExhibitCaptionPredicate : IExhibitPredicate
{
    private readonly TextPredicate textFilter;
    private readonly ImageCaptionPreference captionPreference;
    public ExhibitCaptionPredicate(PropertiesContext context, XmlElement valueElement)
    {
        string filter = context.File.GetValueString(valueElement, "item-gallery-exhibits.caption-operator");
        if (!filter.EqualsIgnoreCase("no-filter"))
        {
            string value = context.File.GetValueString(valueElement, "item-gallery-exhibits.caption-filter-text");
            textFilter = new TextPredicate(filter, value);
            Filter = EvaluateText;
            // The caption preference comes from the site-wide exhibits setting, read without the
            // item element, so every gallery uses the same caption choice.
            captionPreference = ImageExhibit.GetCaptionPreferenceFromKey(context.File.GetValueString("exhibits.caption-preference"));
        }
    }

    public ExhibitPredicate? Filter { get; }

    private bool EvaluateText(ExhibitReference reference)
    {
        if (reference.Exhibit is ImageExhibit exhibit)
        {
            return textFilter.Filter(exhibit.Caption(captionPreference));
        }
        // Exhibits that are not images are tested as empty text. Whether they pass therefore
        // depends only on how the operator treats an empty string.
        return textFilter.Filter(string.Empty);
    }
}

internal sealed class ExhibitShortTitlePredicate : IExhibitPredicate
{
    private readonly TextPredicate textFilter;
    private readonly ImageCaptionPreference captionPreference;
    public ExhibitShortTitlePredicate(PropertiesContext context, XmlElement valueElement)
    {
        string filter = context.File.GetValueString(valueElement, "item-gallery-exhibits.short-title-operator");
        if (!filter.EqualsIgnoreCase("no-filter"))
        {
            string value = context.File.GetValueString(valueElement, "item-gallery-exhibits.short-title-filter-text");
            textFilter = new TextPredicate(filter, value);
            Filter = EvaluateText;
            captionPreference = ImageExhibit.GetCaptionPreferenceFromKey(context.File.GetValueString("exhibits.caption-preference"));
        }
    }

    public ExhibitPredicate? Filter { get; }

    private bool EvaluateText(ExhibitReference reference)
    {
        if (reference.Exhibit is ImageExhibit exhibit)
        {
            // Only image exhibits have a short title; every other exhibit falls through to the
            // empty-string test below.
            return textFilter.Filter(exhibit.ShortTitle);
        }
        return textFilter.Filter(string.Empty);
    }
}
