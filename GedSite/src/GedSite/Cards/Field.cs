/*
 * A leaf card item that renders one field of a tag through an IRenderItem. The constructor reads
 * the title, term keyword, separator and CSS settings from the property file, resolves the keyword
 * to a CSS class and a template, and packs the markup into a RenderItem. The spouse keywords also
 * get an extra has-spouse predicate. Filter requires the configured tag criteria and, when that
 * predicate exists, the predicate as well. Block fields use a div container and always render as
 * though nothing was output before them.
 */
using GedSite;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Properties;
using CalnoVia.Text;
using GedSite.Variables;
using System;
using System.Xml;

namespace GedSite.Cards
	{
	[System.Diagnostics.DebuggerDisplay("Cards.Field {_renderItem.ItemTitle}")]
	internal sealed class Field: ICardItem
		{
		#region Constants

		const string kPredefinedValuesKey= "item.card-list-values";
		const string kValueKey= "item.card-list-value";

		#endregion

		#region Private Members

		readonly TagPredicateCriteria	_fieldFilter;
		readonly ITagPredicate? _termFilter;
		readonly bool					_isBlockField;
		readonly OutputContext			_outputContext;
		readonly RenderItem				_renderItem;
		readonly PropertiesContext		_propertiesContext;

		#endregion

		#region Constructions and Destructors
		/// <summary>
		/// _propertiesContext must be assigned before GetTermInfo and GetRenderItem run, because
		/// both read the property file through it.
		/// </summary>
		public Field(OutputContext outputContext, XmlElement item, bool isBlockField)
			{
			_isBlockField= isBlockField;
			_outputContext= outputContext;
			_propertiesContext= outputContext.PropertiesContext;

			string itemTitle= _propertiesContext.File.GetValueString(item, "item.title");
			(string predefinedValue, string termClass, string template)= GetTermInfo(item, kPredefinedValuesKey, kValueKey);
			// A non-empty term class gets the gs-cl- prefix, so "date" becomes "gs-cl-date"; an
			// empty class stays empty.
			_renderItem= GetRenderItem(item, itemTitle, termClass.IsNullOrEmpty() ? "" : "gs-cl-" + termClass, template);
			_fieldFilter= new TagPredicateCriteria(outputContext.PropertiesContext, item);

			_termFilter= GetTermFilter(predefinedValue);
			}

		(string predefinedValue, string termClass, string template) GetTermInfo(XmlElement parentElement, string predefinedValuesKey, string rawValueKey)
			{
			string predefinedValues= _propertiesContext.File.GetValueString(parentElement, predefinedValuesKey);
			// "manual" takes the template verbatim from item.card-list-value and has no term
			// class. "sentence" is fixed to the memo class and the [SENTENCE] template. Any other
			// value goes to the keyword table, which throws ArgumentException for an unknown
			// keyword.
			if(predefinedValues.Equals("manual"))
				{
				return (predefinedValues, "", _propertiesContext.File.GetValueString(parentElement, rawValueKey));
				}
			else if(predefinedValues.Equals("sentence"))
				{
				return (predefinedValues, "memo", "[SENTENCE]");
				}
			else
				{
				(string cssClass, string template)= TermClassAndTemplate.GetInstance().GetClassAndTemplate(predefinedValues);
				return (predefinedValues, cssClass, template);
				}
			}	

		RenderItem GetRenderItem(XmlElement item, string itemTitle, string termClass, string template)
			{
			string separator=
				AdjustSeparator(_propertiesContext.File.GetValueString(item, "item.separator"));
			string fieldClass= GetFieldClass(_propertiesContext, item);
			// Trim removes the joining space when either part is empty, so "gs-cl-date" plus an
			// empty field class gives "gs-cl-date".
			string css= (termClass + " " + fieldClass).Trim();

			// The [CITATIONS], [EXHIBITS}, [EXHIBITS-EMBEDDED], and [EXHIBITS-LINKED] are special cases because they aren't
			// simple text replacement actions.
			if(IsSpecialTemplate(template))
				{
				// Special template members don't have a pre or post span
				return new RenderItem(itemTitle, _isBlockField ? fieldClass : String.Empty, template, String.Empty);
				}
			// Block fields use a div and all other fields use a span; the prefix and suffix
			// bracket each rendered value.
			string container= _isBlockField ? "div" : "span";
			string prefix= "<" + container + css.Wrap(" class=\"", "\"") + ">";
			string suffix= "</" + container + ">";
			
			// The usual case
			return new RenderItem(_outputContext, itemTitle, prefix, separator, template, suffix);
			}

		static bool IsSpecialTemplate(string template)
			{
			// Trimmed and lowercased before comparing, so " [Exhibits] " counts as special.
			string templateLower= template.Trim().ToLower();
			if(templateLower == "[citations]"
				|| templateLower == "[exhibits]"
				|| templateLower == "[exhibits-embedded]"
				|| templateLower == "[exhibits-linked]"
				)
				{
				return true;
				}
			return false;
			}

		static ITagPredicate? GetTermFilter(string term)
			{
			ITagPredicate? filter;
			// Only these two keywords add a predicate; for every other term _termFilter stays null
			// and Filter relies on the field criteria alone.
			if(term == "spouse" || term == "spouse-with-picture")
				{
				filter= new TagPredicateHasSpouse();
				}
			else
				{
				filter= null;
				}
			return filter;
			}

		#endregion

		#region ICardItem Members

		public bool Filter(Participant subject, Tag tag)
			{
			bool fieldResult= _fieldFilter.Filter(subject, tag);
			
			// A failing field criteria is returned directly, without consulting the term filter.
			if(!fieldResult || _termFilter == null)
				{
				return fieldResult;
				}
			
			return _termFilter.Filter(subject, tag);
			}

		public bool RenderItem(CardContext context, IRenderItem renderer, bool priorOutput)
			{
			// Block fields always pass false, so the renderer treats each one as the first output.
			return renderer.RenderItem(context, _renderItem, (_isBlockField ? false : priorOutput));
			}
		#endregion

		/// <summary>
		/// Adjusts the user-input field separator to include leading and trailing blanks
		/// if appropriate.
		/// </summary>
		/// <param name="userValue">The raw user-input from the WYSIWYG Editor.</param>
		/// <returns>The adjusted item separator appropriate for inclusion in HTML markup.</returns>
		public static string AdjustSeparator(string userValue)
			{
			// Examples: an empty value gives " "; "," gives ", "; "and" gives " and "; " ; " trims
			// to ";" and gives "; ".
			userValue= userValue.Trim();
			if(userValue.IsNullOrEmpty())
				{
				return " ";
				}

			char lastChar= userValue[userValue.Length - 1];
			if("!:;,.?".IndexOf(lastChar) != -1)
				{
				return userValue + " ";
				}
			return " " + userValue + " ";
			}

		public static string GetFieldClass(PropertiesContext propertiesContext, XmlElement element)
			{
			string value= propertiesContext.File.GetValueString(element, "pe-item-tag-set-card.field-css");
			// "none" in any letter case suppresses the class and returns empty, so Block falls
			// back to gs-cl-block and Field adds no field class.
			if(value.EqualsIgnoreCase("none"))
				{
				return String.Empty;
				}
			return value;
			}
		}
	}
