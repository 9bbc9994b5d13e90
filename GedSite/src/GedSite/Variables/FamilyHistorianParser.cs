/*
 * Translates Family Historian style sentence and citation templates into the CalnoVia variable
 * formatter's token and item model. The constructor installs this format's token characters. When
 * the base parser runs its AdjustTokens and AdjustItems hooks, the overrides here rewrite {…}
 * variables, =function calls and <br>/<para> codes, then append note tokens and a stop variable.
 * Variable names are resolved in stages: the static alias tables first, then the role pattern,
 * then %…% data references, which fall back to flag, indexed-record and citation rules. Any %…%
 * reference that no stage accepts raises UnsupportedException. Function calls go to a lazily built
 * expression lexer and parser that resolve identifiers back through this class.
 */
using GedSite.Variables.FamilyHistorian;
using CalnoVia.Text;
using CalnoVia.VariableExpression;
using CalnoVia.VariableFormatter;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Text.RegularExpressions;
using Parser = CalnoVia.VariableFormatter.Parser;
using Token = CalnoVia.VariableFormatter.Token;

namespace GedSite.Variables;

/// <summary>
/// Implements IIdentifierResolver through Resolve, so the expression lexer built in
/// ItemFromFunctionCall can map identifiers with the same tables as {…} variables.
/// </summary>
sealed internal class FamilyHistorianParser : Parser, IIdentifierResolver
{
   #region Constants

   /// <summary>
   /// Message format for the UnsupportedException thrown when a %…% reference matches no rule; {0}
   /// receives the part before any option.
   /// </summary>
   private const string kFormatVariableError = "variable '{0}'";
   private const char kOptionDelimiter = ':';
   private const string kOptionDelimiterString = ":";
   private const char kDataReferenceChar = '%';
   private const char kFunctionChar = '=';
   /// <summary>
   /// Citation references under this prefix that miss the alias table become new substitution
   /// variables in GetDataReferenceVmi.
   /// </summary>
   private const string citnPrefix = "CUR~CITN.~";

   /// <summary>
   /// Group numbers into _roleRe; Count is the total group count including group 0, and
   /// AdjustUnmappedVariable compares it with Match.Groups.Count.
   /// </summary>
   enum RoleReGroups
   {
      RoleOrOther = 1,
      SingleOrPlural = 2,
      NamePart = 3,
      RoleName = 4,
      Count = 5,
   };

   #endregion Constants

   #region Private Fields

   /// <summary>
   /// These static initializers run in textual order, and InitializeVariableMap also assigns
   /// variableMapLookup, so the lookup exists before any instance is built.
   /// </summary>
   private static readonly Dictionary<string, string> namePartMap = InitializeNamePartMap();
   private static readonly Dictionary<string, string> optionMap = InitializeOptionMap();
   private static readonly Dictionary<string, VariableMapInfo> variableMap = InitializeVariableMap();
   /// <summary>
   /// Matches role text such as "role(single):SURNAME=Witness", capturing "role", "(single)",
   /// ":SURNAME" and "Witness"; the name part keeps its leading colon, which is why namePartMap
   /// keys start with ':'.
   /// </summary>
   private static readonly Regex _roleRe = new("^(role|other)(\\((?:single|plural)\\))?(:[^=]+)?=([^\\]]+)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
   /// <summary>
   /// Assigned in InitializeVariableMap to the same dictionary instance as variableMap, so both
   /// share its entries and its case-insensitive comparer.
   /// </summary>
   private static Dictionary<string, VariableMapInfo> variableMapLookup;
   /// <summary>
   /// Created together on the first function call and reused for later calls on this instance.
   /// </summary>
   private FamilyHistorian.Lexer _functionLexer;
   private CalnoVia.VariableExpression.Parser _functionParser;
   private IAdapter _adaptor;
   private readonly bool _addNoteTokens;
   /// <summary>
   /// Segment separators AdjustUnmappedOption uses to take the last segment of a dotted or
   /// '&gt;'-linked name.
   /// </summary>
   private static readonly char[] _variableTokenDelimiters = ['.', '>'];

   #endregion Private Fields

   #region Public Constructors

   /// <summary>
   /// Replaces the base token characters with this format's set; addNoteTokens only affects fact
   /// templates, because source templates always add their note tokens.
   /// </summary>
   public FamilyHistorianParser(bool addNoteTokens)
   {
      _addNoteTokens = addNoteTokens;

      SetFamilyHistorianTokens();

      // New parsers append a stop variable in AdjustItems unless a caller clears this afterwards.
      AddStop = true;
   }

   #endregion Public Constructors

   #region Public Properties

   /// <summary>
   /// Include a "stop" variable at the end of the tokens.
   /// </summary>
   public bool AddStop { get; set; }

   /// <summary>
   /// Template is for creating a source citation.
   /// </summary>
   public bool IsSourceTemplate { get; set; }

   #endregion Public Properties

   #region Private Methods

   /// <summary>
   /// Clears the inherited character table first, so only these five characters, the backslash
   /// escape and the base symbol characters remain special.
   /// </summary>
   private void SetFamilyHistorianTokens()
   {
      tokenTypeByChar = [];

      SetTokenCharacter('<', TokenType.formattingCode);
      SetTokenCharacter('|', TokenType.optionDelimiter);
      SetTokenCharacter('>', TokenType.formattingOption);
      SetTokenCharacter('{', TokenType.curlyOpen);
      SetTokenCharacter('}', TokenType.curlyClose);
      escapeCharacter = '\\';

      SetSymbolCharacters();
   }

   #endregion Private Methods

   #region Protected Methods

   /// <summary>
   /// Reads IsSourceTemplate on every run, so it has to be set before the template is parsed.
   /// </summary>
   protected override void AdjustTokens()
   {
      if (IsSourceTemplate)
         AdjustTokensForSource();
      else
         AdjustTokensForFact();
   }

   /// <summary>
   /// Fact mode maps every {…} variable, not only %…% references, and turns a text starting with
   /// '=' into a function call.
   /// </summary>
   private void AdjustTokensForFact()
   {
      for (int i = 0; i < tokens.Count; i++)
      {
         Token token = tokens[i];
         // Text[0] is read without a length check, so each curlyText token is expected to hold at
         // least one character.
         if (token.TokenType == TokenType.curlyText && token.Text[0] == kFunctionChar)
            tokens[i] = new Token(TokenType.functionCall, token.Text.Substring(1));
         else if (token.TokenType == TokenType.curlyText)
            token.Text = MapVariable(variableMap, optionMap, kOptionDelimiter, token.Text);
         else if (token.TokenType == TokenType.formattingCode && i < tokens.Count - 2)
            AdjustFormattingCode(i);
      }

      PackTokens(0);

      // Note tokens join with ". " and use the "M:NOTE" variable; this happens only when the
      // constructor was given addNoteTokens.
      if (_addNoteTokens)
         ParserExtensions.AddNoteTokens(this, tokens, ". ", "M:NOTE");
   }

   /// <summary>
   /// Source mode maps only %…% data references; other {…} text keeps its token text unchanged.
   /// </summary>
   private void AdjustTokensForSource()
   {
      for (int i = 0; i < tokens.Count; i++)
      {
         Token token = tokens[i];
         if (token.TokenType == TokenType.curlyText && token.Text[0] == kFunctionChar)
            tokens[i] = new Token(TokenType.functionCall, token.Text.Substring(1));
         else if (token.TokenType == TokenType.curlyText && token.Text[0] == kDataReferenceChar)
            token.Text = MapVariable(variableMap, optionMap, kOptionDelimiter, token.Text);
         else if (token.TokenType == TokenType.formattingCode && i < tokens.Count - 2)
            AdjustFormattingCode(i);
      }

      PackTokens(0);

      // Runs unconditionally with an empty separator and the "SETH" variable, independent of
      // _addNoteTokens.
      ParserExtensions.AddNoteTokens(this, tokens, "", "SETH");
   }

   /// <summary>
   /// Builds a fallback option key from the last segment of the variable; "CUR_PRIN.NAME" with
   /// option "SURNAME" splits to ["CUR_PRIN", "NAME"] and returns "NAME:SURNAME".
   /// </summary>
   protected override string AdjustUnmappedOption(string variable, string option)
   {
      // Prevents a doubled colon when the variable already ends with ':'.
      string separator = variable.EndsWith(kOptionDelimiterString) ? string.Empty : kOptionDelimiterString;
      var segments = variable.Split(_variableTokenDelimiters, StringSplitOptions.RemoveEmptyEntries);

      // A single-segment variable such as "INDI" yields an empty string.
      return segments.Length > 1
         ? $"{segments[segments.Length - 1]}{separator}{option}"
         : string.Empty;
   }

   /// <summary>
   /// Handles a variable missing from the alias table in three ways: role text builds an R:/RO:
   /// adapter name, a name starting with '%' goes through GetDataReferenceVmi, and anything else
   /// becomes a literal.
   /// </summary>
   protected override VariableMapInfo AdjustUnmappedVariable(string text, string inputName, string inputOptions)
   {
      string adapterName = inputName;
      Match m = _roleRe.Match(text);
      // Gates the role branch; the count is compared against RoleReGroups.Count rather than
      // checking Success.
      if (m.Groups.Count == (int)RoleReGroups.Count)
      {
         // Specifies a role name.
         GroupCollection g = m.Groups;

         // Compared case-sensitively against lowercase "role", so any other first group gives the
         // "RO:" prefix.
         adapterName = g[(int)RoleReGroups.RoleOrOther].Value.StartsWith("role")
            ? "R:"
            : "RO:";

         // Appends the role name group; "role(single):SURNAME=Witness" builds "R:Witness" here.
         adapterName += g[(int)RoleReGroups.RoleName];
         adapterName += g[(int)RoleReGroups.SingleOrPlural].Value.EqualsIgnoreCase("(single)")
            ? ":1"
            : string.Empty;
         adapterName += g[(int)RoleReGroups.SingleOrPlural].Value.EqualsIgnoreCase("(plural)")
            ? ":2+"
            : string.Empty;
         // Continuing the example, "R:Witness" becomes "R:Witness:1" then "R:Witness:1:N"; plain
         // "other=Witness" gives "RO:Witness:N".
         adapterName += ":N";

         // With namePartMap, ":SURNAME" stays ":SURNAME" and the example finishes as
         // "R:Witness:1:N:SURNAME".
         string? namePart = g[(int)RoleReGroups.NamePart].Value;
         if (!namePart.IsNullOrEmpty())
            adapterName += AdjustRoleNamePart(namePart);
      }
      else if (inputName[0] == kDataReferenceChar)
      {
         // Uses the full token text, not inputName, so any option after ':' reaches the
         // data-reference parsing.
         return GetDataReferenceVmi(text);
      }
      else
      {
         // The braces carry the backslash escape set in SetFamilyHistorianTokens, so the unknown
         // text is kept inside literal braces rather than read as a new variable.
         return new VariableMapInfo(inputName, "LIT:\\{" + text + "\\}", false);
      }

      return new VariableMapInfo(inputName, adapterName, false);
   }

   /// <summary>
   /// Name parts missing from namePartMap pass through unchanged, colon included.
   /// </summary>
   private static string AdjustRoleNamePart(string namePart) =>
      namePartMap.TryGetValue(namePart, out string? outputName)
         ? outputName
         : namePart;

   /// <summary>
   /// Tries, in order: the whole reference, the reference without its option, _FLGS flags,
   /// [n]-indexed records and CUR~CITN.~ names; the first hit wins and no hit throws.
   /// </summary>
   private static VariableMapInfo GetDataReferenceVmi(ReadOnlySpan<char> text)
   {
      // The '%' delimiters are removed by RemoveQuotesAsSpan before any lookup.
      ReadOnlySpan<char> trimmedText = text.RemoveQuotesAsSpan(kDataReferenceChar);

      // An exact hit keeps options that belong to the key itself, such as "FACT.DATE:AGE_AT",
      // ahead of the option split.
      if (variableMapLookup.TryGetValue(trimmedText.ToString(), out VariableMapInfo? existingVmi))
         return existingVmi;

      // "CUR_PRIN.NAME:SURNAME" splits into Left "CUR_PRIN.NAME" and Right "SURNAME".
      SplitAtAsSpanResult datum = trimmedText.SplitAtAsSpan(kOptionDelimiter);

      if (variableMapLookup.TryGetValue(datum.Left.ToString(), out VariableMapInfo? basePersonVmi))
      {
         // With no option the shared entry is returned; otherwise a copy carries Right as its
         // options, which leaves the table entry untouched.
         return datum.Right.IsEmpty
            ? basePersonVmi
            : new VariableMapInfo(
               basePersonVmi.InputVariable,
               basePersonVmi.OptionMapVariable,
               basePersonVmi.OutputText,
               datum.Right.ToString(),
               basePersonVmi.IsPersonVariable
            );
      }

      // Flag references are tried before indexed records.
      VariableMapInfo? flagVmi = GetDataReferencFlagVMI(trimmedText);
      if (flagVmi is not null)
         return flagVmi;

      // Look for indexed records like "CUR_PRIN.NAME[2]:GIVEN".
      (string dataReference, int recordIndex) = GetIndexedRecord(datum.Left.ToString());
      // An index of 0, or no brackets at all, skips this rule.
      if (recordIndex > 0 && variableMap.TryGetValue(dataReference, out VariableMapInfo? indexedPersonVmi))
      {
         // Fills the table's '%' slot with the index: "CUR_PRIN.NAME[2]:GIVEN" becomes key
         // "CUR_PRIN.NAME[N]", adapter "C:NAMES:2:N" and options "GIVEN".
         string adapterName = indexedPersonVmi.OutputText.Replace(kDataReferenceChar.ToString(), recordIndex.ToString());
         return new VariableMapInfo(dataReference, adapterName, false) { InputOptions = datum.Right.ToString() };
      }

      // New substitution variable.
      if (datum.Left.ToString().StartsWithIgnoreCase(citnPrefix) && datum.Left.Length > citnPrefix.Length + 3)
      {
         // Skips the prefix and the next three characters; a Left of "CUR~CITN.~xyzPage" yields
         // adapter name "Page".
         var titledAdapterName = datum.Left.ToString().Substring(citnPrefix.Length + 3);
         return new VariableMapInfo(datum.Left.ToString(), titledAdapterName, false) { InputOptions = datum.Right.ToString() };
      }

      throw new UnsupportedException(string.Format(kFormatVariableError, datum.Left.ToString()));
   }

   /// <summary>
   /// "CUR_PRIN._FLGS.__TAG" has _FLGS at index 9; the fragment starts at 15, loses its "__" and
   /// gives "C:ATTRIBUTE:TAG".
   /// </summary>
   private static VariableMapInfo? GetDataReferencFlagVMI(ReadOnlySpan<char> span)
   {
      // The living flag is tested first because it maps to a LIVING variable rather than an
      // ATTRIBUTE one.
      if (span.EndsWith("_FLGS.__LIVING", StringComparison.OrdinalIgnoreCase))
         return GetDataReferenceLivingVMI(span);

      // Index 0 is rejected as well as -1, since a flag needs a person reference in front of it.
      int flagsIndex = span.IndexOf("_FLGS", StringComparison.OrdinalIgnoreCase);
      if (flagsIndex < 1) // _FLGS not found or not preceded by a person
         return null;

      var personReference = span[..flagsIndex];
      string mappedPerson = GetFlgsPersonVariable(personReference);
      if (mappedPerson.IsNullOrEmpty())
         return null;

      // The 6 skips the five characters of "_FLGS" plus the separator after them.
      ReadOnlySpan<char> flagFragment = span[(flagsIndex + 6)..];
      if (flagFragment.IsEmpty)
         return null;

      if (flagFragment.StartsWith("__"))
         flagFragment = flagFragment[2..];

      // The same string serves as both input and output name of the new entry.
      string variable = $"{mappedPerson}:ATTRIBUTE:{flagFragment.ToString()}";
      return new VariableMapInfo(variable, variable, false);
   }

   /// <summary>
   /// "CUR_PRIN2._FLGS.__LIVING" has person "CUR_PRIN2." and returns "CO:LIVING:TO".
   /// </summary>
   private static VariableMapInfo? GetDataReferenceLivingVMI(ReadOnlySpan<char> span)
   {
      int flagsIndex = span.IndexOf("_FLGS", StringComparison.OrdinalIgnoreCase);
      if (flagsIndex < 1) // _FLGS not found or not preceded by a person
         return null;

      var personReference = span[..flagsIndex];
      string mappedPerson = GetFlgsPersonVariable(personReference);
      if (mappedPerson.IsNullOrEmpty())
         return null;

      string variable = $"{mappedPerson}:LIVING:TO";
      return new VariableMapInfo(variable, variable, false);
   }

   /// <summary>
   /// The reference includes its trailing dot, so "CUR_PRIN" without the dot falls through to "S".
   /// </summary>
   private static string GetFlgsPersonVariable(ReadOnlySpan<char> personReference)
   {
      if (personReference.Equals("CUR_PRIN.", StringComparison.OrdinalIgnoreCase))
         return "C";

      if (personReference.Equals("CUR_PRIN2.", StringComparison.OrdinalIgnoreCase))
         return "CO";

      // Any other person reference, such as a witness, maps to the subject "S".
      return "S";
   }

   /// <summary>
   /// Replaces each bracketed number with "[N]" to form the table key; "CUR_PRIN.NAME[2]" gives
   /// ("CUR_PRIN.NAME[N]", 2).
   /// </summary>
   private static (string dataReference, int recordIndex) GetIndexedRecord(string inputName)
   {
      int recordIndex = 0;

      // With several brackets each one is replaced, and recordIndex ends as the last number
      // parsed.
      var dataReference = Regex.Replace(inputName, @"\[(\d+)\]", (m) =>
      {
         if (int.TryParse(m.Groups[1].Value, out int index))
         {
            recordIndex = index;
            return "[N]";
         }

         // A digit run too large for int is dropped from the name and leaves recordIndex
         // unchanged.
         return string.Empty;
      });

      return (dataReference, recordIndex);
   }

   /// <summary>
   /// Builds the lexer, adapter and expression parser on the first call and reuses them, so each
   /// call retokenizes that shared lexer.
   /// </summary>
   protected override IEmitter ItemFromFunctionCall(string text)
   {
      if (_functionLexer == null)
      {
         _functionLexer = new FamilyHistorian.Lexer(this);
         _adaptor = new Adapter(this);
         _functionParser = new FamilyHistorian.ExpressionParser(_adaptor);
      }

      _functionLexer.Tokenize(text);

      // The cast requires the parsed expression to implement IEmitter.
      return (IEmitter)_functionParser.ParseExpression(_functionLexer);
   }

   /// <summary>
   /// Resolves a raw expression identifier to its mapped variable text.
   /// </summary>
   public string Resolve(string rawIdentifier) => MapVariable(variableMap, optionMap, kOptionDelimiter, rawIdentifier);

   /// <summary>
   /// Rewrites the token triple '&lt;', code, '&gt;' for br and para (any case) into one variable
   /// token: "&lt;br&gt;" or "&lt;br&gt;&lt;br&gt;".
   /// </summary>
   private void AdjustFormattingCode(int index)
   {
      // Any other shape, such as '<' followed by text and no closing '>', is left for the base
      // parser.
      if (tokens[index + 1].TokenType != TokenType.variable ||
         tokens[index + 2].TokenType != TokenType.formattingOption)
      {
         return;
      }

      string formattingCode = tokens[index + 1].Text;

      if (formattingCode.EqualsIgnoreCase("br") || formattingCode.EqualsIgnoreCase("para"))
      {
         tokens[index].TokenType = TokenType.variable;
         // Both trailing tokens are set to TokenType.none so the code and its '>' are not handled
         // as tokens of their own.
         tokens[index].Text = formattingCode.EqualsIgnoreCase("br") ? "<br>" : "<br><br>";
         tokens[index + 1].TokenType = TokenType.none;
         tokens[index + 2].TokenType = TokenType.none;
      }
   }

   /// <summary>
   /// Adds a stop variable when AddStop is set and no item already is one; the name is compared
   /// without case.
   /// </summary>
   protected override void AdjustItems()
   {
      if (AddStop)
      {
         // If no item is the 'stop' token, add it
         for (int i = items.Count - 1; i >= 0; i--)
            if (items[i] is EmitVariable emitVariable && emitVariable.VariableText.EqualsIgnoreCase("stop"))
               return; // 'stop' exists

         // The stop item is inserted before the final item rather than appended.
         items.Insert(items.Count - 1, new EmitVariable("stop"));
      }
   }

   #endregion Protected Methods

   #region Private Methods

   /// <summary>
   /// Keys compare case-insensitively, so "individual" and "INDI" match whatever case a template
   /// uses.
   /// </summary>
   private static Dictionary<string, VariableMapInfo> InitializeVariableMap()
   {
      // Also used through variableMapLookup by the static data-reference methods.
      var variableMap = new Dictionary<string, VariableMapInfo>(StringComparer.OrdinalIgnoreCase);

      AddVariableMapInfo(variableMap, new("stop", "stop", false));
      AddVariableMapInfo(variableMap, new("alink", "alink", false));

      // General aliases
      AddVariableMapInfo(variableMap, new("a/an value", "M:A:Text", false));
      AddVariableMapInfo(variableMap, new("abbr", "TL", false));
      AddVariableMapInfo(variableMap, new("address", "L:I2:NG:NP", false));
      AddVariableMapInfo(variableMap, new("age range", "S:A:TORC:AT", false));
      AddVariableMapInfo(variableMap, new("age", "S:A:TEXT:AT", false));
      AddVariableMapInfo(variableMap, new("blank", "Suppress", false));
      AddVariableMapInfo(variableMap, new("cause", "M:Cause", false));
      AddVariableMapInfo(variableMap, new("'children'", "S:WCCHILDREN", false));
      AddVariableMapInfo(variableMap, new("date", "D:WP", false));
      AddVariableMapInfo(variableMap, new("him/her", "S:PO", false));
      AddVariableMapInfo(variableMap, new("his/her", "S:PP", false));
      AddVariableMapInfo(variableMap, new("label", "TL", false));
      AddVariableMapInfo(variableMap, new("place", "L:IN", false));
      AddVariableMapInfo(variableMap, new("_place", "L:NP", false));
      AddVariableMapInfo(variableMap, new("_place2", "L:I3:NP", false));
      AddVariableMapInfo(variableMap, new("role name", "S:RL", false));
      AddVariableMapInfo(variableMap, new("'spouses'", "S:WCPARTNERS", false));
      AddVariableMapInfo(variableMap, new("their age ranges", "EXPR:S:age.when-range-template", false));
      AddVariableMapInfo(variableMap, new("their ages", "EXPR:S:age.when-template", false));
      AddVariableMapInfo(variableMap, new("value", "M:Text", false));
      AddVariableMapInfo(variableMap, new("value1", "M:Text", false));
      AddVariableMapInfo(variableMap, new("value2", "M:Text2", false));
      AddVariableMapInfo(variableMap, new("value3", "M:Text3", false));
      AddVariableMapInfo(variableMap, new("value4", "M:Text4", false));
      AddVariableMapInfo(variableMap, new("value5", "M:Text5", false));
      AddVariableMapInfo(variableMap, new("value6", "M:Text6", false));
      AddVariableMapInfo(variableMap, new("value7", "M:Text7", false));
      AddVariableMapInfo(variableMap, new("value8", "M:Text8", false));
      AddVariableMapInfo(variableMap, new("value9", "M:Text9", false));
      AddVariableMapInfo(variableMap, new("note", "M:Note:PFP", false));
      AddVariableMapInfo(variableMap, new("inline-note", "M:Note", false));
      AddVariableMapInfo(variableMap, new("note1", "M:Note", false));
      AddVariableMapInfo(variableMap, new("note2", "M:Note2", false));
      AddVariableMapInfo(variableMap, new("note3", "M:Note3", false));
      AddVariableMapInfo(variableMap, new("note4", "M:Note4", false));
      AddVariableMapInfo(variableMap, new("note5", "M:Note5", false));
      AddVariableMapInfo(variableMap, new("note6", "M:Note6", false));
      AddVariableMapInfo(variableMap, new("note7", "M:Note7", false));
      AddVariableMapInfo(variableMap, new("note8", "M:Note8", false));
      AddVariableMapInfo(variableMap, new("note9", "M:Note9", false));

      AddVariableMapInfo(variableMap, new("couple", "P", true));
      AddVariableMapInfo(variableMap, new("individual", "S", true));
      AddVariableMapInfo(variableMap, new("individual's", "S:PP", true));
      AddVariableMapInfo(variableMap, new("individual/him/her", "S", true));
      AddVariableMapInfo(variableMap, new("principal", "P", true));
      AddVariableMapInfo(variableMap, new("principals", "P", true));
      AddVariableMapInfo(variableMap, new("spouse", "PO", true));
      AddVariableMapInfo(variableMap, new("spouse/her/him", "PO", true));
      AddVariableMapInfo(variableMap, new("others", "WO", true));

      // Special variables
      AddVariableMapInfo(variableMap, new("INDI", "S", true));
      AddVariableMapInfo(variableMap, new("INDI.BIRT", "S:PB", true));
      AddVariableMapInfo(variableMap, new("INDI.BIRT.DATE", "S:PB:D", true));
      AddVariableMapInfo(variableMap, new("INDI.BIRT.PLAC", "S:PB:L:NP", true));
      AddVariableMapInfo(variableMap, new("INDI.DEAT", "S:PD", true));
      AddVariableMapInfo(variableMap, new("INDI.DEAT.DATE", "S:PD:D", true));
      AddVariableMapInfo(variableMap, new("INDI.DEAT.PLAC", "S:PD:L:NP", true));
      AddVariableMapInfo(variableMap, new("INDI.NAME", "S:N", false));

      // CUR_PRIN entries map to "C" and CUR_PRIN2 entries to "CO", the same prefixes
      // GetFlgsPersonVariable returns for flag references.
      AddVariableMapInfo(variableMap, new("CUR_PRIN", "C", true));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.NAME", "C:N", false));
      // Keys containing "[N]" pair with outputs holding '%', which GetDataReferenceVmi replaces
      // with the record number; the matching unindexed TYPE keys are fixed to record 1.
      AddVariableMapInfo(variableMap, new("CUR_PRIN.NAME[N]", "C:NAMES:%:N", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.NAME.TYPE", "C:NAMES:1:TL", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.NAME[N].TYPE", "C:NAMES:%:TL", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.FAMC>HUSB>", "C:FATHER", true));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.FAMC>WIFE>", "C:MOTHER", true));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.BIRT", "C:PB:D:WP", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.BIRT.DATE", "C:PB:D:WP", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.BIRT.PLAC", "C:PB:L:NP", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.DEAT", "C:PD:D:WP", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.DEAT.DATE", "C:PD:D:WP", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.DEAT.PLAC", "C:PD:L:NP", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.DEAT.AGE", "C:PD:A:TEXT", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN.DEAT.AGE_AT", "C:PD:A:TORC", false));

      AddVariableMapInfo(variableMap, new("CUR_PRIN2", "CO", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN2.NAME", "CO:N", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN2.NAME[N]", "CO:NAMES:%:N", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN2.NAME.TYPE", "CO:NAMES:1:TL", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN2.NAME[N].TYPE", "CO:NAMES:%:TL", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN2.FAMC>HUSB>", "CO:FATHER", true));
      AddVariableMapInfo(variableMap, new("CUR_PRIN2.FAMC>WIFE>", "CO:MOTHER", true));
      AddVariableMapInfo(variableMap, new("CUR_PRIN2.BIRT.DATE", "CO:PB:D:WP", false));
      AddVariableMapInfo(variableMap, new("CUR_PRIN2.DEAT.DATE", "CO:PD:D:WP", false));

      // Witness keys exist in both '>' and '.' spellings, and both resolve to the subject "S".
      AddVariableMapInfo(variableMap, new("CUR~WITN>", "S", true));
      AddVariableMapInfo(variableMap, new("CUR~WITN>NAME", "S:N", false));
      AddVariableMapInfo(variableMap, new("CUR~WITN>NAME[N]", "S:NAMES:%:N", false));
      AddVariableMapInfo(variableMap, new("CUR~WITN>NAME.TYPE", "S:NAMES:1:TL", false));
      AddVariableMapInfo(variableMap, new("CUR~WITN>NAME[N].TYPE", "S:NAMES:%:TL", false));
      AddVariableMapInfo(variableMap, new("CUR~WITN.NAME", "S:N", false));
      AddVariableMapInfo(variableMap, new("CUR~WITN.NAME.TYPE", "S:NAMES:1:TL", false));
      AddVariableMapInfo(variableMap, new("CUR~WITN.NAME[N].TYPE", "S:NAMES:%:TL", false));
      AddVariableMapInfo(variableMap, new("CUR~WITN>FAMC>HUSB", "S:FATHER", true));
      AddVariableMapInfo(variableMap, new("CUR~WITN>FAMC>WIFE", "S:MOTHER", true));
      AddVariableMapInfo(variableMap, new("CUR~WITN>SEX", "S:GENDER", false));
      AddVariableMapInfo(variableMap, new("CUR~WITN.NOTE2", "WM", false));
      AddVariableMapInfo(variableMap, new("CUR~WITN.ROLE", "S:RL", false));

      AddVariableMapInfo(variableMap, new("FACT", "T", false));
      AddVariableMapInfo(variableMap, new("FACT.ADDR", "L:I2:RAW", false));
      AddVariableMapInfo(variableMap, new("FACT.AGE", "S:A:TEXT", false));
      AddVariableMapInfo(variableMap, new("FACT.AGE_AT", "S:A:TORC", false));
      AddVariableMapInfo(variableMap, new("FACT.DATE", "D", false));
      AddVariableMapInfo(variableMap, new("FACT.DATE:AGE_AT", "S:A:TORC", false));
      AddVariableMapInfo(variableMap, new("FACT.NOTE2", "M:Note", false));
      AddVariableMapInfo(variableMap, new("FACT.PLAC", "L:RAW", false));
      AddVariableMapInfo(variableMap, new("FACT.PLAC>LATLONG", "L:LATLONG", false));
      AddVariableMapInfo(variableMap, new("FACT.PLAC>NOTE2", "L:NOTE", false));
      AddVariableMapInfo(variableMap, new("FACT.TYPE", "M:TYPE", false));

      AddVariableMapInfo(variableMap, new("SOUR.TEXT", "TEXT", false));
      AddVariableMapInfo(variableMap, new("SOUR.DATA.TEXT", "TEXT", false));
      AddVariableMapInfo(variableMap, new("SOUR.NOTE", "NOTE", false));
      AddVariableMapInfo(variableMap, new("SOUR.NOTE2", "NOTE2", false));
      AddVariableMapInfo(variableMap, new("SOUR.NOTE3", "NOTE3", false));
      AddVariableMapInfo(variableMap, new("SOUR.NOTE4", "NOTE4", false));
      AddVariableMapInfo(variableMap, new("SOUR.NOTE5", "NOTE5", false));
      AddVariableMapInfo(variableMap, new("SOUR.NOTE6", "NOTE6", false));
      AddVariableMapInfo(variableMap, new("SOUR.NOTE7", "NOTE7", false));
      AddVariableMapInfo(variableMap, new("SOUR.NOTE8", "NOTE8", false));
      AddVariableMapInfo(variableMap, new("SOUR.NOTE9", "NOTE9", false));
      AddVariableMapInfo(variableMap, new("SOUR.TITL", "TITLE", false));

      AddVariableMapInfo(variableMap, new("SOUR.REPO>", "Repository.Name", false));
      AddVariableMapInfo(variableMap, new("SOUR.REPO>ADDR", "Repository.Address", false));
      AddVariableMapInfo(variableMap, new("SOUR.REPO>CALN", "Repository.CallNumber", false));
      AddVariableMapInfo(variableMap, new("SOUR.REPO.CALN", "Repository.CallNumber", false));
      AddVariableMapInfo(variableMap, new("SOUR.REPO>NOTE", "Repository.Note", false));
      AddVariableMapInfo(variableMap, new("SOUR.REPO.NOTE", "Repository.Note", false));
      AddVariableMapInfo(variableMap, new("SOUR.REPO>PHON", "Repository.Phone", false));
      AddVariableMapInfo(variableMap, new("SOUR.REPO.PHON", "Repository.Phone", false));
      AddVariableMapInfo(variableMap, new("SOUR.REPO>REFN", "Repository.ReferenceNumber", false));
      AddVariableMapInfo(variableMap, new("SOUR.REPO.REFN", "Repository.ReferenceNumber", false));

      // CUR~CITN keys listed here are found by the exact lookup before the citation prefix rule is
      // tried.
      AddVariableMapInfo(variableMap, new("CUR~CITN.NOTE2", "CitationNote", false));
      AddVariableMapInfo(variableMap, new("CUR~CITN.DATA.DATE", "EntryDate:Date", false));
      AddVariableMapInfo(variableMap, new("CUR~CITN.DATA.TEXT", "TEXT", false));

      // The lookup GetDataReferenceVmi searches; it shares the map's case-insensitive comparer.
      variableMapLookup = variableMap;

      // The dictionary is returned after the lookup alias is set, so variableMap and
      // variableMapLookup refer to the same instance.
      return variableMap;
   }

   /// <summary>
   /// Keys join a name segment and an option with ':', the shape AdjustUnmappedOption builds, e.g.
   /// "NAME:SURNAME" or, from "CUR_PRIN.NAME[N]", "NAME[N]:GIVEN".
   /// </summary>
   private static Dictionary<string, string> InitializeOptionMap()
   {
      // Matching ignores case; "DATE:DAY_OF_WEEK" maps to "IGNORE" and the several date styles
      // share "NP".
      return new(StringComparer.OrdinalIgnoreCase)
      {
         { "DATE:YEAR", "Y:NP" },
         { "DATE:FULL", "NP" },
         { "DATE:LONG", "NP" },
         { "DATE:ABBREV", "NP" },
         { "DATE:ABBREV2", "NP" },
         { "DATE:ABBREV4", "NP" },
         { "DATE:DAY_OF_WEEK", "IGNORE" },

         { "NAME:FIRST", "FIRST" },
         { "NAME:FULL", "NP" },
         { "NAME:GIVEN", "NAMEUSED" },
         { "NAME:GIVEN_ALL", "GIVEN" },
         { "NAME:MIDDLE", "MIDDLE" },
         { "NAME:PREFERRED", "NP:FULLUSED" },
         { "NAME:SURNAME", "SURNAME" },
         { "NAME[N]:FIRST", "FIRST" },
         { "NAME[N]:FULL", "NP" },
         { "NAME[N]:GIVEN", "NAMEUSED" },
         { "NAME[N]:GIVEN_ALL", "GIVEN" },
         { "NAME[N]:MIDDLE", "MIDDLE" },
         { "NAME[N]:PREFERRED", "NP:FULLUSED" },
         { "NAME[N]:SURNAME", "SURNAME" },

         { "FACT.ADDR:TIDY", "CLEAN:NP:NS" },
         { "FACT.PLAC:TIDY", "CLEAN:NP:NS" },

         { "VALUE:A", "A" },
         { "VALUE1:A", "A" },
         { "VALUE2:A", "A" },
         { "VALUE3:A", "A" },
         { "VALUE4:A", "A" },
         { "VALUE5:A", "A" },
         { "VALUE6:A", "A" },
         { "VALUE7:A", "A" },
         { "VALUE8:A", "A" },
         { "VALUE9:A", "A" },
      };
   }

   /// <summary>
   /// Translates the ":part" captured by the role pattern into adapter name parts;
   /// AdjustRoleNamePart passes unlisted parts through unchanged.
   /// </summary>
   private static Dictionary<string, string> InitializeNamePartMap()
   {
      // Keys and values keep the leading colon, so results are appended directly after ":N".
      return new(StringComparer.OrdinalIgnoreCase)
      {
         { ":FIRST", ":FIRST" },
         { ":FULL", ":NP" },
         { ":GIVEN", ":NAMEUSED" },
         { ":GIVEN_ALL", ":GIVEN" },
         { ":MIDDLE", ":MIDDLE" },
         { ":PREFERRED", ":NP:FULLUSED" },
         { ":SURNAME", ":SURNAME" },
      };
   }

   #endregion Private Methods
}
