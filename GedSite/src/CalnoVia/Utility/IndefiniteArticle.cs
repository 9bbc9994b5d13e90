/*
 * Picks a function that returns the indefinite article for a piece of text, chosen by culture.
 * English cultures get a lookup on the text's first word, and every other culture just echoes the
 * caller's default value.
 */
using System;
using System.Collections.Generic;

using AvsAnLib;

namespace CalnoVia.Utility;

public static class IndefiniteArticle
{
	private static HashSet<string>? _englishStopWords;

	public static IndefiniteArticleHandler GetHandler ( string culture )
		{
		// Only these exact lowercase strings match, so "EN-US" or "en-CA" fall through to the
		// default handler.
		if ( culture is "en" or "en-au" or "en-gb" or "en-us" )
			{
			// This must run before EnUs is returned, because EnUs reads the stop-word set without
			// a null check.
			SetEnglishStopWords ();
			return EnUs;
			}
		return DefaultValueHandler;
		}


	private static string GetWord ( string text )
		{
		int index = text.IndexOf ( ' ' );
		if ( index != -1 )
			{
			return text [ ..index ];
			}
		else
			{
			return text;
			}
		}


	private static void SetEnglishStopWords ()
		{
		_englishStopWords = new ()
			{
			"a" , "an" , "in" , "on" , "the"
			};
		}


	private static string EnUs ( string text , string defaultValue )
		{
		string word = GetWord ( text ).ToLower ();
		// The first word is lowercased before testing. For example, "Singing lessons" becomes
		// "singing" and returns an empty string, and "The Hall" returns empty as a stop word.
		if ( _englishStopWords!.Contains ( word ) || word.EndsWith ( "ing" ))
			{
			return string.Empty;
			}
		else
			{
			return AvsAn.Query ( word ).Article;
			}
		}

	private static string DefaultValueHandler ( string text , string defaultValue )
		{
		return defaultValue;
		}
}
