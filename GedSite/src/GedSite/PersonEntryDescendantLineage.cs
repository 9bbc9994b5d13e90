/*
 * Shows a person's line of descent from a configured progenitor, either as a child-number path
 * (d'Aboville with dots or dashes, Henry, or modified Henry) or as a list of names. Links and
 * generation superscripts are optional. Initialize reads the settings and builds the Descendants
 * tree once from the progenitor. AddFormatData then asks that tree for the subject's line, which
 * runs from the subject at index 0 up to the progenitor at the end. The result becomes a plain
 * text record when the output type is prefix, and a titled field otherwise.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;
using CalnoVia.Collections;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Text;
using CalnoVia.Utility;

namespace GedSite;

internal sealed class PersonEntryDescendantLineage : PersonEntry
{
	private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
	
	private string _alphaGenerations;
	private string _baseClass;
	private string _cssClass;
	private bool _openNewContainer;
	private Descendants _descendants;
	private string _format;
	private string _generationFormat;
	private int _generationOffset;
	private bool _linked;
	private string _outputType;
	private Person _progenitor;
	private string _title;

	public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
	{
		base.Initialize(outputContext, valueElement, id);

		_title = _pc.File.GetValueString(valueElement, "item.title");
		_format = _pc.File.GetValueString(valueElement, "pe-item-breadcrumb.format");
		_generationFormat = _pc.File.GetValueString(valueElement, "pe-item-breadcrumb.generation-format");
		_generationOffset = _pc.File.GetValueInt(valueElement, "pe-item-breadcrumb.generation-offset", false);
		_linked = _pc.File.GetValueBoolean(valueElement, "pe-item-breadcrumb.linked", false);
		_alphaGenerations = _pc.GetStringsValue("strings-generations.alpha");
		_outputType = _pc.File.GetValueString(valueElement, "pe-item-breadcrumb.output-type");
		_cssClass = _pc.File.GetValueString(valueElement, "item.css-class");
		_openNewContainer = PersonEntry.GetOpenNewContainer(_pc, valueElement);

		_baseClass = "gs-dline";
		if (_outputType.Equals("prefix"))
		{
			// Prefix output adds gs-dline-prefix and the configured CSS class to the base class
			// that every span uses.
			_baseClass = _baseClass + " gs-dline-prefix" + _cssClass.Wrap(" ");
		}

		InitializeDescendantNodes(valueElement);
	}

	public override void AddFormatData(PersonEntrySubject subject)
	{
		// No progenitor was found in Initialize, so there is nothing to trace.
		if (_progenitor == null)
		{
			return;
		}
		
		List<IDescendantNode> line = _descendants.GetLine(subject.Person);
		
		// A line needs at least the subject and one more node; null or a single node yields no
		// record.
		if (line == null || line.Count < 2)
		{
			return;
		}
		
		string value = GetValue(subject, line);
		
		if (_outputType == "prefix")
		{
			subject.DataRecords.Add(new FormatDataText(value));
		}
		else
		{
			subject.DataRecords.Add(new FormatDataField(_title, value, _cssClass, _openNewContainer));
		}
	}

	private string GetValue(PersonEntrySubject subject, List<IDescendantNode> line)
	{
		var sb = CalnoVia.Text.StringBuilderPool.Get();
		try
		{
			// An unrecognized format leaves the builder empty, and the empty value is still added
			// as a record.
			switch (_format)
			{
				case "daboville":
					FormatdAboville(line, sb, '.');
					break;
				case "daboville-dash":
					FormatdAboville(line, sb, '-');
					break;
				case "henry":
					FormatHenry(line, sb);
					break;
				case "henry-modified":
					FormatModifiedHenry(line, sb);
					break;
				case "name-full":
					FormatFullName(line, sb);
					break;
				case "name-first":
					FormatFirst(line, sb, subject, false);
					break;
				case "name-first-surname":
					FormatFirst(line, sb, subject, true);
					break;
			}
			return sb.ToString();
		}
		finally
		{
			CalnoVia.Text.StringBuilderPool.Return(sb);
		}
	}

	private void FormatFullName(List<IDescendantNode> line, StringBuilder sb)
	{
		sb.Append("<span class=\"" + _baseClass + " gs-dline-name\">");
		// Starts at 1, skipping the subject at line[0]; names run from the subject's parent up to
		// the progenitor.
		for (int i = 1; i < line.Count; i++)
		{
			IDescendantNode descendantNode = line[i];
			if (i > 1)
			{
				sb.Append(", ");
			}
			string name = descendantNode.Person.Name.Format(null);
			// A link is written only when linking is on and GetHRef returns a non-empty address;
			// otherwise the name is plain text.
			string hRef = _linked ? _oc.PersonLink.GetHRef(_oc.CurrentPersonPage, descendantNode.Person.ID) : string.Empty;
			if (string.IsNullOrEmpty(hRef))
			{
				sb.Append(name);
			}
			else
			{
				sb.Append($"<a href=\"{hRef}\">{name}</a>");
			}
			if (!_generationFormat.Equals("none"))
			{
				sb.Append(GetGenerationValue(descendantNode));
			}
		}
		sb.Append("</span>");
	}

	private void FormatFirst(List<IDescendantNode> line, StringBuilder sb, PersonEntrySubject subject, bool showSurname)
	{
		// lastSurname starts as the subject's surname, so with showSurname on, a full name appears
		// only where the surname differs from the previous one.
		string lastSurname = subject.Person.Name.Parts["Surname"];
		sb.Append("<span class=\"" + _baseClass + " gs-dline-name\">");
		for (int i = 1; i < line.Count; i++)
		{
			IDescendantNode descendantNode = line[i];
			if (i > 1)
			{
				sb.Append(", ");
			}
			TagName name = descendantNode.Person.Name;
			string text;
			if (showSurname && !name.Parts["Surname"].Equals(lastSurname))
			{
				text = name.Format(null);
				lastSurname = name.Parts["Surname"];
			}
			else
			{
				// The given name is split once at a space and the first part kept; if that leaves
				// nothing, the full formatted name is used.
				text = name.Parts["Given"];
				if (!string.IsNullOrEmpty(text))
				{
					text.SplitOnceAt(out text, out _, ' ');
				}
				if (string.IsNullOrEmpty(text))
				{
					text = name.Format(null);
				}
			}
			string hRef = _linked ? _oc.PersonLink.GetHRef(_oc.CurrentPersonPage, descendantNode.Person.ID) : string.Empty;
			if (string.IsNullOrEmpty(hRef))
			{
				sb.Append(text);
			}
			else
			{
				sb.Append($"<a href=\"{hRef}\">{text}</a>");
			}
			if (!_generationFormat.Equals("none"))
			{
				sb.Append(GetGenerationValue(descendantNode));
			}
		}
		sb.Append("</span>");
	}

	private void FormatdAboville(List<IDescendantNode> line, StringBuilder sb, char separator)
	{
		sb.Append("<span class=\"" + _baseClass + " gs-dline-number\">");
		// Walks from the progenitor at line[Count-1] down to the subject at line[0], emitting one
		// child number per generation with ChildIndex + 1 being 1-based, e.g. 1.3.2.
		for (int i = line.Count; i > 0; i--)
		{
			IDescendantNode descendantNode = line[i - 1];
			if (i != line.Count)
			{
				sb.Append(separator);
			}
			string value = (descendantNode.ChildIndex + 1).ToString("d");
			// i == 1 is line[0], the subject, which is never linked.
			string hRef = _linked && i != 1 ? _oc.PersonLink.GetHRef(_oc.CurrentPersonPage, descendantNode.Person.ID) : string.Empty;
			if (string.IsNullOrEmpty(hRef))
			{
				sb.Append(value);
			}
			else
			{
				sb.Append($"<a href=\"{hRef}\">{value}</a>");
			}
			if (!_generationFormat.Equals("none"))
			{
				sb.Append(GetGenerationValue(descendantNode));
			}
		}
		sb.Append("</span>");
	}

	/// <summary>
	/// Henry numbers have no separator between generations, so child positions 1, 3 and 2 give 132.
	/// </summary>
	private void FormatHenry(List<IDescendantNode> line, StringBuilder sb)
	{
		sb.Append("<span class=\"" + _baseClass + " gs-dline-number\">");
		for (int i = line.Count; i > 0; i--)
		{
			IDescendantNode descendantNode = line[i - 1];
			const string ChildString = "0123456789XABCDEFGHIJKLMNOPQRSTUVW";
			string value;
			// Child positions 1 to 9 are digits, position 10 is X, positions 11 to 33 are A to W,
			// and later positions are written in parentheses, e.g. position 34 gives (34).
			if (descendantNode.ChildIndex < 9)
			{
				value = (descendantNode.ChildIndex + 1).ToString("d");
			}
			else if (descendantNode.ChildIndex + 1 < ChildString.Length)
			{
				value = ChildString.Substring(descendantNode.ChildIndex + 1, 1);
			}
			else
			{
				value = "(" + (descendantNode.ChildIndex + 1).ToString("d") + ")";
			}
			string hRef = _linked && i != 1 ? _oc.PersonLink.GetHRef(_oc.CurrentPersonPage, descendantNode.Person.ID) : string.Empty;
			if (string.IsNullOrEmpty(hRef))
			{
				sb.Append(value);
			}
			else
			{
				sb.Append($"<a href=\"{hRef}\">{value}</a>");
			}
			if (!_generationFormat.Equals("none"))
			{
				sb.Append(GetGenerationValue(descendantNode));
			}
		}
		sb.Append("</span>");
	}

	private void FormatModifiedHenry(List<IDescendantNode> line, StringBuilder sb)
	{
		sb.Append("<span class=\"" + _baseClass + " gs-dline-number\">");
		for (int i = line.Count; i > 0; i--)
		{
			IDescendantNode descendantNode = line[i - 1];
			string value;
			// Modified Henry uses digits for positions 1 to 9 and parentheses for every later one,
			// so ChildIndex 11 gives (12).
			if (descendantNode.ChildIndex < 9)
			{
				value = (descendantNode.ChildIndex + 1).ToString("d");
			}
			else
			{
				value = "(" + (descendantNode.ChildIndex + 1).ToString("d") + ")";
			}
			string hRef = _linked && i != 1 ? _oc.PersonLink.GetHRef(_oc.CurrentPersonPage, descendantNode.Person.ID) : string.Empty;
			if (string.IsNullOrEmpty(hRef))
			{
				sb.Append(value);
			}
			else
			{
				sb.Append($"<a href=\"{hRef}\">{value}</a>");
			}
			if (!_generationFormat.Equals("none"))
			{
				sb.Append(GetGenerationValue(descendantNode));
			}
		}
		sb.Append("</span>");
	}

	private string GetGenerationValue(IDescendantNode node)
	{
		// The offset shifts the stored generation, e.g. Generation 2 with offset 1 gives 3.
		// Alphabetic format takes the character at that position in the alpha string and falls
		// back to the number when the position is out of range.
		var gen = node.Generation + _generationOffset;
		string value;
		switch (_generationFormat)
		{
			case "alphabetic":
				if (gen >= 0 && gen < _alphaGenerations.Length)
				{
					value = _alphaGenerations.Substring(gen, 1);
				}
				else
				{
					value = gen.ToString();
				}
				break;
			case "numeric":
				value = gen.ToString();
				break;
			// Any other format, including none, adds nothing.
			default:
				return string.Empty;
		}
		return "<sup>" + value + "</sup>";
	}
	
	private void InitializeDescendantNodes(XmlElement valueElement)
	{
		var personID = _pc.File.GetValueInt(valueElement, "item.progenitor", false);
		// A missing progenitor is logged and leaves _progenitor null, which makes AddFormatData
		// skip every subject.
		_progenitor = Database.People.GetItemOrNull(personID);
		if (_progenitor == null)
		{
			log.Error("{0} progenitor with ID #{1} not found", _title, personID);
			return;
		}
		log.Info("Progenitor = {0} {1}", _progenitor.ID, _progenitor.Name.Format(null));
		// The descendant tree is built once here and reused for every subject this item renders.
		_descendants = new Descendants(_progenitor);
		_descendants.AddDescendants();
	}
}
