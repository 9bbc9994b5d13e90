/*
 * Maps a card term keyword to a CSS class name and a template string. A single lazily created
 * instance, guarded by a lock, holds the keyword-to-class table. GetClassAndTemplate treats
 * "sentence" specially; for any other keyword it pairs the table's class with a template from
 * KeywordVariables.ConvertKeywordToSentence. A keyword missing from the table raises
 * ArgumentException, so a new keyword must be added to the table as well.
 */
using System;
using System.Collections.Generic;
using GedSite.Variables;

namespace GedSite.Cards
	{
	/// <summary>
	/// Provide the associated CSS and template for a keyword. Uses a Singleton pattern to avoid
	/// costly recomputation each time a built-in map is needed.
	/// </summary>
	/// <remarks>
	/// This class contains a static initializer.
	/// </remarks>
	internal sealed class TermClassAndTemplate
		{
		private readonly Dictionary<string, string>					_keywordClasses;

		#region Public Interface
		public static TermClassAndTemplate GetInstance()
			{
			// The lock ensures only one instance is created even when several threads call at
			// once; every call takes the lock, including after creation.
			lock(padlock)
				{
				if(instance == null)
					{
					instance= new TermClassAndTemplate();
					}
				return instance;
				}
			}
		#endregion

		#region Construction
		TermClassAndTemplate()
			{
			_keywordClasses= GetKeywordClasses();
			}

		static Dictionary<string, string> GetKeywordClasses()
			{
			// Uses the default comparer, so lookup is case-sensitive: "date" gives "date" but
			// "Date" throws. Several keywords share a class; for example, place2 and place3 both
			// map to place.
			return new Dictionary<string, string>(32)
				{
					{ "age", "age" },
					{ "age-text", "age" },
					{ "age-torc", "age" },
					{ "citations", "citations" },
					{ "date", "date" },
					{ "exhibits", "exhibits" },
					{ "exhibits-embedded", "exhibits" },
					{ "exhibits-linked", "exhibits" },
					{ "label", "label" },
					{ "label-or-role", "label" },
					{ "memo", "memo" },
					{ "name-tag", "name" },
					{ "other-people", "people" },
					{ "other-principal", "people" },
					{ "other-principal-image", "image" },
					{ "other-principals", "people" },
					{ "other-principals-nrl", "people" },
					{ "other-principals-orp", "people" },
					{ "people", "people" },
					{ "place", "place" },
					{ "place2", "place" },
					{ "place3", "place" },
					{ "principals", "people" },
					{ "role", "label" },
					{ "sentence", "memo" },
					{ "spouse", "spouse" },
					{ "spouse-with-picture", "spouse" },
					{ "tag-note", "memo" },
					{ "tag-text", "memo" },
					{ "witness-role", "label" },
					{ "year", "date" },
				};
			}
		#endregion

		#region Public Interface
		public (string cssClass, string template) GetClassAndTemplate(string term)
			{
			// Case-insensitive here, unlike the table. Returns an empty class and the [SENTENCE]
			// template without consulting the table.
			if(term.Equals("sentence", StringComparison.OrdinalIgnoreCase))
				{
				return (String.Empty, "[SENTENCE]");
				}
			// Looked up first, so an unknown keyword throws before any template conversion is
			// attempted.
			string cssClass= GetCssClass(term);
			string template= KeywordVariables.ConvertKeywordToSentence(term);
			return (cssClass, template);
			}
		#endregion

		#region Object Properties
		String GetCssClass(string keyword)
			{
			if(_keywordClasses.TryGetValue(keyword, out string?cssClass))
				{
				return cssClass;
				}
			else
				{
				throw new ArgumentException("Unknown item keyword '" + keyword + "'");
				}	
			}
		#endregion

		#region Instance variables
		/// <summary>
		/// The singleton instance
		/// </summary>
		static TermClassAndTemplate? instance= null;

		private static readonly object padlock= new object();
		#endregion
		}
	}
