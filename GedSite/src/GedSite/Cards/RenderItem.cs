/*
 * Holds the title, markup wrappers, separator and template for one card field, as built by Field.
 * The six-argument constructor parses the template into emitters with the output context's parser,
 * except for [SENTENCE] or empty templates, which leave Items null. The four-argument constructor
 * serves the special templates: it lowercases the template and builds no emitters.
 * ItemTitleCardinality lazily splits the title into plural and singular forms. Neither constructor
 * sets IsLiteral to true.
 */
using System;
using GedSite;
using System.Collections.Generic;
using GedSite.Variables;
using CalnoVia.Genealogy;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;

namespace GedSite.Cards
	{
	/// <summary>
	/// Describes what to render when a tag set card item is rendered.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("RenderItem {DebuggerDisplay()}")]
	internal sealed class RenderItem
		{
		/// <summary>
		/// Cached title forms, filled on the first ItemTitleCardinality call; a null plural means
		/// they have not been computed yet.
		/// </summary>
		string?				_titlePlural;
		string?				_titleSingular;
		readonly bool					isLiteral;
		readonly string					itemTitle;
		readonly string					lPrefix;
		readonly string					separator;
		readonly string					lSuffix;
		readonly string					template;
		readonly List<IEmitter>? items;
		readonly string					literal;

		public RenderItem(OutputContext outputContext, 
						string itemTitle,
						string prefix,
						string separator,
						string template,
						string suffix)
			{
			isLiteral= false;
			this.itemTitle= itemTitle;
			lPrefix= prefix;
			this.separator= separator;
			this.template= template;
			// Reads the template field assigned just above. "[SENTENCE]" in any letter case and
			// with any padding skips parsing and leaves items null.
			if(!Template.Trim().EqualsIgnoreCase("[sentence]"))
				{
				items= GetItems(outputContext, template);
				}
			lSuffix= suffix;
			literal= String.Empty;
			}

		public RenderItem(
			string itemTitle,
			string prefix,
			string template,
			string suffix)
			{
			isLiteral= false;
			this.itemTitle= itemTitle;
			lPrefix= prefix;
			separator= String.Empty;
			this.template= template.ToLower();
			lSuffix= suffix;
			literal= String.Empty;
			}
		public bool IsLiteral		{ get { return isLiteral; } }
		public string ItemTitle		{ get { return itemTitle; } }
		public string Prefix		{ get { return lPrefix; } }
		public string Separator		{ get { return separator; } }
		public string Suffix		{ get { return lSuffix; } }
		public string Template		{ get { return template; } }
		public List<IEmitter>? Items	{ get { return items; } }
		public string Text			{ get { return literal; } }
		
		static List<IEmitter>? GetItems(OutputContext outputContext, string template)
			{
			if(template.Equals("[SENTENCE]") || template.IsNullOrEmpty())
				{
				return null;
				}

			return new RoleTemplate(template).GetItems(outputContext.Parser);
			}

		/// <param name="plural">If true, return the plural title,  otherwise the singular title.</param>
		public string ItemTitleCardinality(bool plural)
			{
			if(_titlePlural == null)
				{
				(string itemTitle, string itemTitleSingular, _)= ItemTitle.SplitAt("||");
				_titlePlural= itemTitle;
				_titleSingular= itemTitleSingular;

				_titlePlural= _titlePlural.Trim();
				_titleSingular= _titleSingular.Trim();

				if(_titleSingular.IsNullOrEmpty())
					{
					_titleSingular= _titlePlural;
					}
				}

			if(plural)
				{
				return _titlePlural;
				}

			// Non-null here, because the branch above sets it whenever the plural was still null.
			return _titleSingular!;
			}


		string DebuggerDisplay()
			{
			if(IsLiteral)
				{
				return ItemTitle + ", L:" + Text;
				}
			else
				{
				return ItemTitle + ", T:" + Template;
				}
			}
		}
	}
