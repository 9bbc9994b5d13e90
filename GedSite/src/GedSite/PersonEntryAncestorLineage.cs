/*
 * Shows how a person descends from a configured progenitor. Initialize reads the item's format,
 * generation style and output settings, then builds AncestorNodes from the progenitor given by
 * "item.subject". AddFormatData asks those nodes for the subject's line and, when it is long
 * enough, formats it either as an Ahnentafel number or as a comma-separated list of names. The
 * result goes in as bare text in "prefix" mode, and otherwise as a labelled field.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Reflection;

using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace GedSite
{
	internal sealed class PersonEntryAncestorLineage : PersonEntry
	{
		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

		string _alphaGenerations;
		AncestorNodes _ancestors;
		string _baseClass;
		string _cssClass;
		string _format;
		string _generationFormat;
		int _generationOffset;
		bool _linked;
		int _minimumLineCount;
		string _outputType;
		bool _openNewContainer;
		Person _target;
		string _title;

		/// <summary>
		/// The minimum line count is 2 for name formats, which list entries from index 1, and 1 for
		/// Ahnentafel, which reads only line[0]. For Ahnentafel the configured generation offset is
		/// replaced: 1 when generations are numeric, 0 otherwise.
		/// </summary>
		public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
		{
			base.Initialize(outputContext, valueElement, id);
			_title = _pc.File.GetValueString(valueElement, "item.title");
			_format = _pc.File.GetValueString(valueElement, "pe-item-ancestor-lineage.format");
			_generationFormat = _pc.File.GetValueString(valueElement, "pe-item-breadcrumb.generation-format");
			_generationOffset = _pc.File.GetValueInt(valueElement, "pe-item-breadcrumb.generation-offset", false);
			_linked = _pc.File.GetValueBoolean(valueElement, "pe-item-ancestor-lineage.linked", false);
			_alphaGenerations = _pc.GetStringsValue("strings-generations.alpha");
			_outputType = _pc.File.GetValueString(valueElement, "pe-item-ancestor-lineage.output-type");
			_openNewContainer = GetOpenNewContainer(_pc, valueElement);

			_cssClass = _pc.File.GetValueString(valueElement, "item.css-class");
			_baseClass = "gs-aline";

			// Only prefix output folds the item's CSS class into the span class. Field output
			// passes _cssClass to FormatDataField instead.
			if (_outputType.Equals("prefix"))
			{
				_baseClass = _baseClass + " gs-aline-prefix" + _cssClass.Wrap(" ");
			}

			_minimumLineCount = 2;

			if (_format.Equals("ahnentafel"))
			{
				_minimumLineCount = 1;

				if (_generationFormat.Equals("numeric"))
				{
					_generationOffset = 1;
				}
				else
				{
					_generationOffset = 0;
				}
			}

			InitializeAncestorNodes(valueElement);
		}

		/// <summary>
		/// Adds nothing when the progenitor was not found, when the subject has no line, or when
		/// the line is shorter than the minimum for the format.
		/// </summary>
		public override void AddFormatData(PersonEntrySubject subject)
		{
			if (_target == null)
			{
				return;
			}

			List<IAncestorNode>	line = _ancestors.GetLine(subject.Person);
			if (line == null || line.Count < _minimumLineCount)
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

		/// <summary>
		/// The builder is pooled and returned in finally. A format other than the four handled here
		/// yields an empty string.
		/// </summary>
		private string GetValue(PersonEntrySubject subject, List<IAncestorNode> line)
		{
			StringBuilder sb = StringBuilderPool.Get();
			string textOut;

			try
			{
				switch (_format)
				{
					case "ahnentafel":
						FormatAhnentafel(line, sb);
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

				textOut = sb.ToString();
			}
			finally
			{
				StringBuilderPool.Return(sb);
			}

			return textOut;
		}

		/// <summary>
		/// Example: with numeric generations, line[0] at generation 2 and the forced offset 1, the
		/// text is "3-" followed by line[0]'s Ahnentafel number. With "none", only the number is
		/// written.
		/// </summary>
		private void FormatAhnentafel(List<IAncestorNode> line, StringBuilder sb)
		{
			sb.Append("<span class=\"" + _baseClass + " gs-aline-number\">");

			if (!_generationFormat.Equals("none"))
			{
				sb.Append(GetGenerationValue(line[0]));
				sb.Append('-');
			}

			sb.Append(line[0].Ahnentafel);
			sb.Append("</span>");
		}

		/// <summary>
		/// Names from index 1 on are joined with ", ". Each is wrapped in a link when linking is on
		/// and PersonLink returns an href for it, and is followed by its generation as a
		/// superscript unless the generation format is "none".
		/// </summary>
		private void FormatFullName(List<IAncestorNode> line, StringBuilder sb)
		{
			sb.Append("<span class=\"" + _baseClass + "  gs-aline-name\">");

			for (int idx = 1; idx < line.Count; ++idx)
			{
				IAncestorNode node = line[idx];
				if (idx > 1)
				{
					sb.Append(", ");
				}

				string name = node.Person.Name.Format(null, PartsFormatType.Closed);
				string href = _linked ? _oc.PersonLink.GetHRef(_oc.CurrentPersonPage, node.Person.ID) : string.Empty;
				if (string.IsNullOrEmpty(href))
				{
					sb.Append(name);
				}
				else
				{
					sb.Append($@"<a href=""{href}"">{name}</a>");
				}

				if (!_generationFormat.Equals("none"))
				{
					sb.Append(GetGenerationValue(node));
				}
			}

			sb.Append("</span>");
		}

		private void FormatFirst(List<IAncestorNode> line, StringBuilder sb, PersonEntrySubject subject, bool showSurname)
		{
			// The surname is tracked starting from the subject's own, so with showSurname a full
			// name appears only where the surname changes. Example: for a subject named Smith, a
			// Smith father shows only his first given name and a Jones grandmother shows her full
			// name.
			string lastSurname = subject.Person.Name.Parts["Surname"];
			sb.Append("<span class=\"" + _baseClass + "  gs-aline-name\">");

			for (int idx = 1; idx < line.Count; ++idx)
			{
				IAncestorNode node = line[idx];
				if (idx > 1)
				{
					sb.Append(", ");
				}

				TagName name = node.Person.Name;
				string text;
				if (showSurname && !name.Parts["Surname"].Equals(lastSurname))
				{
					text = name.Format(null, PartsFormatType.Closed);
					lastSurname = name.Parts["Surname"];
				}
				else
				{
					// Keeps the first word of the given name, and falls back to the full name when
					// there is no given name.
					text = name.Parts["Given"];

					if (!string.IsNullOrEmpty(text))
					{
						text.SplitOnceAt(out text, out _, ' ');
					}

					if (string.IsNullOrEmpty(text))
					{
						text = name.Format(null, PartsFormatType.Closed);
					}
				}

				string href = _linked ? _oc.PersonLink.GetHRef(_oc.CurrentPersonPage, node.Person.ID) : string.Empty;
				if (string.IsNullOrEmpty(href))
				{
					sb.Append(text);
				}
				else
				{
					sb.Append($@"<a href=""{href}"">{text}</a>");
				}

				if (!_generationFormat.Equals("none"))
				{
					sb.Append(GetGenerationValue(node));
				}
			}

			sb.Append("</span>");
		}

		/// <summary>
		/// Alphabetic generations pick one character of the "strings-generations.alpha" string by
		/// index, falling back to the number when the index is outside that string. Any other
		/// format, including "none", returns empty. Name formats wrap the text in sup, while
		/// Ahnentafel uses it bare before the hyphen.
		/// </summary>
		private string GetGenerationValue(IAncestorNode node)
		{
			int generation = node.Generation + _generationOffset;

			string text;
			switch (_generationFormat)
			{
				case "alphabetic":
					if (generation >= 0 && generation < _alphaGenerations.Length)
					{
						text = _alphaGenerations.Substring(generation, 1);
					}
					else
					{
						text = generation.ToString();
					}
					break;

				case "numeric":
					text = generation.ToString();
					break;

				default:
					return string.Empty;
			}

			if (_format.Equals("ahnentafel"))
			{
				return text;
			}
			else
			{
				return "<sup>" + text + "</sup>";
			}
		}

		/// <summary>
		/// When no person has the "item.subject" ID, an error is logged and _target stays null, so
		/// AddFormatData adds nothing for any subject.
		/// </summary>
		private void InitializeAncestorNodes(XmlElement valueElement)
		{
			int progenitor = _pc.File.GetValueInt(valueElement, "item.subject", false);
			_target = Database.People.GetItemOrNull(progenitor);
			if (_target == null)
			{
				log.Error("{0} progenitor with ID #{1} not found", _title, progenitor.ToString());
				return;
			}

			log.Info("Progenitor = {0} {1}", _target.ID, _target.Name.Format(null, PartsFormatType.Closed));

			_ancestors = new AncestorNodes();
			_ancestors.AddAncestors(_target);
		}
	}
}
