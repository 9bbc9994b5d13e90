#pragma warning disable RS0016

namespace PropertyKeys
{
	/// <summary>
	/// Holds twenty-seven keys under "pageset-custom2.". These are the seventeen base keys that
	/// every page-set class shares, plus one OverrideExtra key for each of the ten Extra keys.
	/// </summary>
	internal static class PagesetCustom2
	{
		/// <summary>
		/// Lookups match the string, not the C# name. Editing a value, even one letter of the
		/// prefix, changes what every use of this constant compares against or looks up. Renaming
		/// the member alone changes nothing at run time. Because const values are copied into the
		/// using code at compile time, a changed value takes effect only where that code is
		/// rebuilt.
		/// </summary>
		public const string CompilerScript = "pageset-custom2.compiler-script";
		public const string ContentScript = "pageset-custom2.content-script";
		public const string ExtraContent = "pageset-custom2.extra-content";
		public const string ExtraCss = "pageset-custom2.extra-css";
		public const string ExtraDescription = "pageset-custom2.extra-description";
		/// <summary>
		/// The ten Extra keys cover content, css, description, footer, head, header, javascript,
		/// keywords, section and sidebar. That same list appears in every page-set class in this
		/// file.
		/// </summary>
		public const string ExtraFooter = "pageset-custom2.extra-footer";
		public const string ExtraHead = "pageset-custom2.extra-head";
		public const string ExtraHeader = "pageset-custom2.extra-header";
		public const string ExtraJavascript = "pageset-custom2.extra-javascript";
		public const string ExtraKeywords = "pageset-custom2.extra-keywords";
		public const string ExtraSection = "pageset-custom2.extra-section";
		public const string ExtraSidebar = "pageset-custom2.extra-sidebar";
		public const string FooterScript = "pageset-custom2.footer-script";
		/// <summary>
		/// HeadScript gives "head-script" and HeaderScript gives "header-script". The two differ
		/// only by "er", so each needs its own exact comparison; a test for text starting with
		/// "pageset-custom2.head" would match both.
		/// </summary>
		public const string HeadScript = "pageset-custom2.head-script";
		public const string HeaderScript = "pageset-custom2.header-script";
		public const string Layout = "pageset-custom2.layout";
		public const string MenuScript = "pageset-custom2.menu-script";
		/// <summary>
		/// Each OverrideExtra key is its Extra key with "override-" inserted after the dot. For
		/// example, "pageset-custom2.extra-css" pairs with "pageset-custom2.override-extra-css".
		/// The pair stays linked only while both strings keep the same part name after that word.
		/// </summary>
		public const string OverrideExtraContent = "pageset-custom2.override-extra-content";
		public const string OverrideExtraCss = "pageset-custom2.override-extra-css";
		public const string OverrideExtraDescription = "pageset-custom2.override-extra-description";
		public const string OverrideExtraFooter = "pageset-custom2.override-extra-footer";
		public const string OverrideExtraHead = "pageset-custom2.override-extra-head";
		public const string OverrideExtraHeader = "pageset-custom2.override-extra-header";
		public const string OverrideExtraJavascript = "pageset-custom2.override-extra-javascript";
		public const string OverrideExtraKeywords = "pageset-custom2.override-extra-keywords";
		public const string OverrideExtraSection = "pageset-custom2.override-extra-section";
		public const string OverrideExtraSidebar = "pageset-custom2.override-extra-sidebar";
	}

	/// <summary>
	/// Holds only the seventeen base keys under "pageset-default.". Unlike the other eight page-set
	/// classes it has no OverrideExtra keys and no IncludePrevNext. Code that names
	/// PagesetDefault.OverrideExtraCss or PagesetDefault.IncludePrevNext will not compile.
	/// </summary>
	internal static class PagesetDefault
	{
		public const string CompilerScript = "pageset-default.compiler-script";
		public const string ContentScript = "pageset-default.content-script";
		/// <summary>
		/// These are the same ten Extra keys as in the other page-set classes. Here they have no
		/// matching "override-extra-" key under this prefix.
		/// </summary>
		public const string ExtraContent = "pageset-default.extra-content";
		public const string ExtraCss = "pageset-default.extra-css";
		public const string ExtraDescription = "pageset-default.extra-description";
		public const string ExtraFooter = "pageset-default.extra-footer";
		public const string ExtraHead = "pageset-default.extra-head";
		public const string ExtraHeader = "pageset-default.extra-header";
		public const string ExtraJavascript = "pageset-default.extra-javascript";
		public const string ExtraKeywords = "pageset-default.extra-keywords";
		public const string ExtraSection = "pageset-default.extra-section";
		public const string ExtraSidebar = "pageset-default.extra-sidebar";
		public const string FooterScript = "pageset-default.footer-script";
		public const string HeadScript = "pageset-default.head-script";
		public const string HeaderScript = "pageset-default.header-script";
		/// <summary>
		/// Layout appears in every page-set class and always takes the form
		/// "&lt;prefix&gt;.layout". Only the text before the dot tells the nine copies apart.
		/// </summary>
		public const string Layout = "pageset-default.layout";
		public const string MenuScript = "pageset-default.menu-script";
	}

	/// <summary>
	/// Matches PagesetCustom2 member for member, with twenty-seven keys under "pageset-imagepage.".
	/// A member present in one class can be swapped for the same member of the other just by
	/// changing the class name.
	/// </summary>
	internal static class PagesetImagepage
	{
		public const string CompilerScript = "pageset-imagepage.compiler-script";
		public const string ContentScript = "pageset-imagepage.content-script";
		public const string ExtraContent = "pageset-imagepage.extra-content";
		public const string ExtraCss = "pageset-imagepage.extra-css";
		public const string ExtraDescription = "pageset-imagepage.extra-description";
		public const string ExtraFooter = "pageset-imagepage.extra-footer";
		public const string ExtraHead = "pageset-imagepage.extra-head";
		public const string ExtraHeader = "pageset-imagepage.extra-header";
		public const string ExtraJavascript = "pageset-imagepage.extra-javascript";
		public const string ExtraKeywords = "pageset-imagepage.extra-keywords";
		public const string ExtraSection = "pageset-imagepage.extra-section";
		public const string ExtraSidebar = "pageset-imagepage.extra-sidebar";
		public const string FooterScript = "pageset-imagepage.footer-script";
		public const string HeadScript = "pageset-imagepage.head-script";
		public const string HeaderScript = "pageset-imagepage.header-script";
		public const string Layout = "pageset-imagepage.layout";
		public const string MenuScript = "pageset-imagepage.menu-script";
		/// <summary>
		/// Each of these ten override keys has an extra key above it under the same prefix, with
		/// the same part name after "override-".
		/// </summary>
		public const string OverrideExtraContent = "pageset-imagepage.override-extra-content";
		public const string OverrideExtraCss = "pageset-imagepage.override-extra-css";
		public const string OverrideExtraDescription = "pageset-imagepage.override-extra-description";
		public const string OverrideExtraFooter = "pageset-imagepage.override-extra-footer";
		public const string OverrideExtraHead = "pageset-imagepage.override-extra-head";
		public const string OverrideExtraHeader = "pageset-imagepage.override-extra-header";
		public const string OverrideExtraJavascript = "pageset-imagepage.override-extra-javascript";
		public const string OverrideExtraKeywords = "pageset-imagepage.override-extra-keywords";
		public const string OverrideExtraSection = "pageset-imagepage.override-extra-section";
		public const string OverrideExtraSidebar = "pageset-imagepage.override-extra-sidebar";
	}

	/// <summary>
	/// Matches PagesetCustom2 member for member, with twenty-seven keys under "pageset-mainpage.".
	/// </summary>
	internal static class PagesetMainpage
	{
		public const string CompilerScript = "pageset-mainpage.compiler-script";
		public const string ContentScript = "pageset-mainpage.content-script";
		public const string ExtraContent = "pageset-mainpage.extra-content";
		public const string ExtraCss = "pageset-mainpage.extra-css";
		public const string ExtraDescription = "pageset-mainpage.extra-description";
		public const string ExtraFooter = "pageset-mainpage.extra-footer";
		public const string ExtraHead = "pageset-mainpage.extra-head";
		public const string ExtraHeader = "pageset-mainpage.extra-header";
		public const string ExtraJavascript = "pageset-mainpage.extra-javascript";
		public const string ExtraKeywords = "pageset-mainpage.extra-keywords";
		public const string ExtraSection = "pageset-mainpage.extra-section";
		public const string ExtraSidebar = "pageset-mainpage.extra-sidebar";
		public const string FooterScript = "pageset-mainpage.footer-script";
		public const string HeadScript = "pageset-mainpage.head-script";
		public const string HeaderScript = "pageset-mainpage.header-script";
		public const string Layout = "pageset-mainpage.layout";
		public const string MenuScript = "pageset-mainpage.menu-script";
		/// <summary>
		/// The ten override keys follow the same pattern as PagesetCustom2's, so
		/// "pageset-mainpage.extra-head" pairs with "pageset-mainpage.override-extra-head".
		/// </summary>
		public const string OverrideExtraContent = "pageset-mainpage.override-extra-content";
		public const string OverrideExtraCss = "pageset-mainpage.override-extra-css";
		public const string OverrideExtraDescription = "pageset-mainpage.override-extra-description";
		public const string OverrideExtraFooter = "pageset-mainpage.override-extra-footer";
		public const string OverrideExtraHead = "pageset-mainpage.override-extra-head";
		public const string OverrideExtraHeader = "pageset-mainpage.override-extra-header";
		public const string OverrideExtraJavascript = "pageset-mainpage.override-extra-javascript";
		public const string OverrideExtraKeywords = "pageset-mainpage.override-extra-keywords";
		public const string OverrideExtraSection = "pageset-mainpage.override-extra-section";
		public const string OverrideExtraSidebar = "pageset-mainpage.override-extra-sidebar";
	}

	/// <summary>
	/// Holds twenty-eight keys under "pageset-name-index.": the PagesetCustom2 set plus
	/// IncludePrevNext. The two words of the class name become "name-index", following the same
	/// kebab rule used for member names.
	/// </summary>
	internal static class PagesetNameIndex
	{
		public const string CompilerScript = "pageset-name-index.compiler-script";
		public const string ContentScript = "pageset-name-index.content-script";
		public const string ExtraContent = "pageset-name-index.extra-content";
		public const string ExtraCss = "pageset-name-index.extra-css";
		public const string ExtraDescription = "pageset-name-index.extra-description";
		public const string ExtraFooter = "pageset-name-index.extra-footer";
		public const string ExtraHead = "pageset-name-index.extra-head";
		public const string ExtraHeader = "pageset-name-index.extra-header";
		public const string ExtraJavascript = "pageset-name-index.extra-javascript";
		public const string ExtraKeywords = "pageset-name-index.extra-keywords";
		public const string ExtraSection = "pageset-name-index.extra-section";
		public const string ExtraSidebar = "pageset-name-index.extra-sidebar";
		public const string FooterScript = "pageset-name-index.footer-script";
		public const string HeadScript = "pageset-name-index.head-script";
		public const string HeaderScript = "pageset-name-index.header-script";
		/// <summary>
		/// IncludePrevNext exists only here and in PagesetNames, PagesetPersonpage and
		/// PagesetSourcepage. Each copy differs only in its prefix, for example
		/// "pageset-names.include-prev-next" and "pageset-sourcepage.include-prev-next".
		/// </summary>
		public const string IncludePrevNext = "pageset-name-index.include-prev-next";
		public const string Layout = "pageset-name-index.layout";
		public const string MenuScript = "pageset-name-index.menu-script";
		public const string OverrideExtraContent = "pageset-name-index.override-extra-content";
		public const string OverrideExtraCss = "pageset-name-index.override-extra-css";
		public const string OverrideExtraDescription = "pageset-name-index.override-extra-description";
		public const string OverrideExtraFooter = "pageset-name-index.override-extra-footer";
		public const string OverrideExtraHead = "pageset-name-index.override-extra-head";
		public const string OverrideExtraHeader = "pageset-name-index.override-extra-header";
		public const string OverrideExtraJavascript = "pageset-name-index.override-extra-javascript";
		public const string OverrideExtraKeywords = "pageset-name-index.override-extra-keywords";
		public const string OverrideExtraSection = "pageset-name-index.override-extra-section";
		public const string OverrideExtraSidebar = "pageset-name-index.override-extra-sidebar";
	}

	/// <summary>
	/// Holds the same twenty-eight members as PagesetNameIndex under "pageset-names.". Both
	/// prefixes begin with "pageset-name", so a test that matched keys by that leading text rather
	/// than by full equality would take in both classes.
	/// </summary>
	internal static class PagesetNames
	{
		public const string CompilerScript = "pageset-names.compiler-script";
		public const string ContentScript = "pageset-names.content-script";
		public const string ExtraContent = "pageset-names.extra-content";
		public const string ExtraCss = "pageset-names.extra-css";
		public const string ExtraDescription = "pageset-names.extra-description";
		public const string ExtraFooter = "pageset-names.extra-footer";
		public const string ExtraHead = "pageset-names.extra-head";
		public const string ExtraHeader = "pageset-names.extra-header";
		public const string ExtraJavascript = "pageset-names.extra-javascript";
		public const string ExtraKeywords = "pageset-names.extra-keywords";
		public const string ExtraSection = "pageset-names.extra-section";
		public const string ExtraSidebar = "pageset-names.extra-sidebar";
		public const string FooterScript = "pageset-names.footer-script";
		public const string HeadScript = "pageset-names.head-script";
		public const string HeaderScript = "pageset-names.header-script";
		/// <summary>
		/// This class's IncludePrevNext is "pageset-names.include-prev-next". It differs from
		/// PagesetNameIndex's version only by "s" versus "-index" in the prefix.
		/// </summary>
		public const string IncludePrevNext = "pageset-names.include-prev-next";
		public const string Layout = "pageset-names.layout";
		public const string MenuScript = "pageset-names.menu-script";
		public const string OverrideExtraContent = "pageset-names.override-extra-content";
		public const string OverrideExtraCss = "pageset-names.override-extra-css";
		public const string OverrideExtraDescription = "pageset-names.override-extra-description";
		public const string OverrideExtraFooter = "pageset-names.override-extra-footer";
		public const string OverrideExtraHead = "pageset-names.override-extra-head";
		public const string OverrideExtraHeader = "pageset-names.override-extra-header";
		public const string OverrideExtraJavascript = "pageset-names.override-extra-javascript";
		public const string OverrideExtraKeywords = "pageset-names.override-extra-keywords";
		public const string OverrideExtraSection = "pageset-names.override-extra-section";
		public const string OverrideExtraSidebar = "pageset-names.override-extra-sidebar";
	}

	/// <summary>
	/// Holds twenty-eight keys under "pageset-personpage.", the same members as PagesetNameIndex
	/// and PagesetNames.
	/// </summary>
	internal static class PagesetPersonpage
	{
		public const string CompilerScript = "pageset-personpage.compiler-script";
		public const string ContentScript = "pageset-personpage.content-script";
		public const string ExtraContent = "pageset-personpage.extra-content";
		public const string ExtraCss = "pageset-personpage.extra-css";
		public const string ExtraDescription = "pageset-personpage.extra-description";
		public const string ExtraFooter = "pageset-personpage.extra-footer";
		public const string ExtraHead = "pageset-personpage.extra-head";
		public const string ExtraHeader = "pageset-personpage.extra-header";
		public const string ExtraJavascript = "pageset-personpage.extra-javascript";
		public const string ExtraKeywords = "pageset-personpage.extra-keywords";
		public const string ExtraSection = "pageset-personpage.extra-section";
		public const string ExtraSidebar = "pageset-personpage.extra-sidebar";
		public const string FooterScript = "pageset-personpage.footer-script";
		public const string HeadScript = "pageset-personpage.head-script";
		public const string HeaderScript = "pageset-personpage.header-script";
		public const string IncludePrevNext = "pageset-personpage.include-prev-next";
		public const string Layout = "pageset-personpage.layout";
		public const string MenuScript = "pageset-personpage.menu-script";
		/// <summary>
		/// These ten override keys pair with the ten extra keys above under "pageset-personpage.",
		/// one pair per part name.
		/// </summary>
		public const string OverrideExtraContent = "pageset-personpage.override-extra-content";
		public const string OverrideExtraCss = "pageset-personpage.override-extra-css";
		public const string OverrideExtraDescription = "pageset-personpage.override-extra-description";
		public const string OverrideExtraFooter = "pageset-personpage.override-extra-footer";
		public const string OverrideExtraHead = "pageset-personpage.override-extra-head";
		public const string OverrideExtraHeader = "pageset-personpage.override-extra-header";
		public const string OverrideExtraJavascript = "pageset-personpage.override-extra-javascript";
		public const string OverrideExtraKeywords = "pageset-personpage.override-extra-keywords";
		public const string OverrideExtraSection = "pageset-personpage.override-extra-section";
		public const string OverrideExtraSidebar = "pageset-personpage.override-extra-sidebar";
	}

	/// <summary>
	/// Holds twenty-eight keys under "pageset-sourcepage.", the same members as PagesetPersonpage.
	/// </summary>
	internal static class PagesetSourcepage
	{
		public const string CompilerScript = "pageset-sourcepage.compiler-script";
		public const string ContentScript = "pageset-sourcepage.content-script";
		public const string ExtraContent = "pageset-sourcepage.extra-content";
		public const string ExtraCss = "pageset-sourcepage.extra-css";
		public const string ExtraDescription = "pageset-sourcepage.extra-description";
		public const string ExtraFooter = "pageset-sourcepage.extra-footer";
		public const string ExtraHead = "pageset-sourcepage.extra-head";
		public const string ExtraHeader = "pageset-sourcepage.extra-header";
		public const string ExtraJavascript = "pageset-sourcepage.extra-javascript";
		public const string ExtraKeywords = "pageset-sourcepage.extra-keywords";
		public const string ExtraSection = "pageset-sourcepage.extra-section";
		public const string ExtraSidebar = "pageset-sourcepage.extra-sidebar";
		public const string FooterScript = "pageset-sourcepage.footer-script";
		public const string HeadScript = "pageset-sourcepage.head-script";
		public const string HeaderScript = "pageset-sourcepage.header-script";
		/// <summary>
		/// This is the fourth and last IncludePrevNext key in the file, spelled
		/// "pageset-sourcepage.include-prev-next".
		/// </summary>
		public const string IncludePrevNext = "pageset-sourcepage.include-prev-next";
		public const string Layout = "pageset-sourcepage.layout";
		public const string MenuScript = "pageset-sourcepage.menu-script";
		public const string OverrideExtraContent = "pageset-sourcepage.override-extra-content";
		public const string OverrideExtraCss = "pageset-sourcepage.override-extra-css";
		public const string OverrideExtraDescription = "pageset-sourcepage.override-extra-description";
		public const string OverrideExtraFooter = "pageset-sourcepage.override-extra-footer";
		public const string OverrideExtraHead = "pageset-sourcepage.override-extra-head";
		public const string OverrideExtraHeader = "pageset-sourcepage.override-extra-header";
		public const string OverrideExtraJavascript = "pageset-sourcepage.override-extra-javascript";
		public const string OverrideExtraKeywords = "pageset-sourcepage.override-extra-keywords";
		public const string OverrideExtraSection = "pageset-sourcepage.override-extra-section";
		public const string OverrideExtraSidebar = "pageset-sourcepage.override-extra-sidebar";
	}

	/// <summary>
	/// Holds twenty-seven keys under "pageset-userpage.". It has the PagesetCustom2 set and no
	/// IncludePrevNext.
	/// </summary>
	internal static class PagesetUserpage
	{
		public const string CompilerScript = "pageset-userpage.compiler-script";
		public const string ContentScript = "pageset-userpage.content-script";
		public const string ExtraContent = "pageset-userpage.extra-content";
		public const string ExtraCss = "pageset-userpage.extra-css";
		public const string ExtraDescription = "pageset-userpage.extra-description";
		public const string ExtraFooter = "pageset-userpage.extra-footer";
		public const string ExtraHead = "pageset-userpage.extra-head";
		public const string ExtraHeader = "pageset-userpage.extra-header";
		public const string ExtraJavascript = "pageset-userpage.extra-javascript";
		public const string ExtraKeywords = "pageset-userpage.extra-keywords";
		public const string ExtraSection = "pageset-userpage.extra-section";
		public const string ExtraSidebar = "pageset-userpage.extra-sidebar";
		public const string FooterScript = "pageset-userpage.footer-script";
		public const string HeadScript = "pageset-userpage.head-script";
		public const string HeaderScript = "pageset-userpage.header-script";
		public const string Layout = "pageset-userpage.layout";
		public const string MenuScript = "pageset-userpage.menu-script";
		public const string OverrideExtraContent = "pageset-userpage.override-extra-content";
		public const string OverrideExtraCss = "pageset-userpage.override-extra-css";
		public const string OverrideExtraDescription = "pageset-userpage.override-extra-description";
		public const string OverrideExtraFooter = "pageset-userpage.override-extra-footer";
		public const string OverrideExtraHead = "pageset-userpage.override-extra-head";
		public const string OverrideExtraHeader = "pageset-userpage.override-extra-header";
		public const string OverrideExtraJavascript = "pageset-userpage.override-extra-javascript";
		public const string OverrideExtraKeywords = "pageset-userpage.override-extra-keywords";
		public const string OverrideExtraSection = "pageset-userpage.override-extra-section";
		public const string OverrideExtraSidebar = "pageset-userpage.override-extra-sidebar";
	}

	/// <summary>
	/// Holds panel keys, each starting with "panel.", plus the strings grouped under
	/// ColumnPredefinedValues, set off by blank lines. Those grouped strings have no "panel."
	/// prefix, so none of them can equal any key in this class.
	/// </summary>
	internal static class Panel
	{
		/// <summary>
		/// CapitalizeFirstLetter becomes "panel.capitalize-first-letter", with each capital in the
		/// member name starting a new hyphenated word.
		/// </summary>
		public const string CapitalizeFirstLetter = "panel.capitalize-first-letter";
		/// <summary>
		/// Class is a C# keyword only in lower case, so Class is a legal member name; its text is
		/// simply "panel.class".
		/// </summary>
		public const string Class = "panel.class";
		public const string ColumnClass = "panel.column-class";
		public const string ColumnHeading = "panel.column-heading";

		/// <summary>
		/// The strings after this key are single words, hyphenated words, or several words joined
		/// by single spaces. In the C# name, each space becomes an underscore and each hyphenated
		/// word becomes PascalCase. For example, ColumnPredefinedValues_Date_Place_Memo is "date
		/// place memo" and ColumnPredefinedValues_LabelOrRole is "label-or-role".
		/// </summary>
		public const string ColumnPredefinedValues = "panel.column-predefined-values";
		public const string ColumnPredefinedValues_Manual = "manual";
		public const string ColumnPredefinedValues_Label = "label";
		public const string ColumnPredefinedValues_Role = "role";
		public const string ColumnPredefinedValues_WitnessRole = "witness-role";
		/// <summary>
		/// Word order is part of the text. "label role" and "role label" are two different strings,
		/// so exact comparison tells them apart, and "label-or-role" matches neither.
		/// </summary>
		public const string ColumnPredefinedValues_Label_Role = "label role";
		public const string ColumnPredefinedValues_Role_Label = "role label";
		/// <summary>
		/// "witness-role" is one hyphenated token, so "label witness-role" has two space-separated
		/// words, not three.
		/// </summary>
		public const string ColumnPredefinedValues_Label_WitnessRole = "label witness-role";
		public const string ColumnPredefinedValues_WitnessRole_Label = "witness-role label";
		public const string ColumnPredefinedValues_LabelOrRole = "label-or-role";
		public const string ColumnPredefinedValues_Subject = "subject";
		public const string ColumnPredefinedValues_Principal = "principal";
		public const string ColumnPredefinedValues_OtherPrincipal = "other-principal";
		/// <summary>
		/// "other-principals" is the start of both "other-principals-nrl" and
		/// "other-principals-orp", and "principal" is the start of "principals". Only full-string
		/// comparison keeps these five strings apart.
		/// </summary>
		public const string ColumnPredefinedValues_Principals = "principals";
		public const string ColumnPredefinedValues_OtherPrincipals = "other-principals";
		public const string ColumnPredefinedValues_OtherPrincipalsNrl = "other-principals-nrl";
		public const string ColumnPredefinedValues_OtherPrincipalsOrp = "other-principals-orp";
		/// <summary>
		/// "people" also ends "other-people", so an ends-with test would match both.
		/// </summary>
		public const string ColumnPredefinedValues_People = "people";
		public const string ColumnPredefinedValues_OtherPeople = "other-people";
		/// <summary>
		/// "age", "age-text" and "age-torc" share the leading word "age". Tracing "age-torc"
		/// through a starts-with test for "age" gives a match, while exact equality does not.
		/// </summary>
		public const string ColumnPredefinedValues_Age = "age";
		public const string ColumnPredefinedValues_AgeText = "age-text";
		public const string ColumnPredefinedValues_AgeTorc = "age-torc";
		/// <summary>
		/// Date and Year each appear alone and with place, memo, or both, always in the order date
		/// or year, then place, then memo. No "memo place" or "place date" string exists.
		/// </summary>
		public const string ColumnPredefinedValues_Date = "date";
		public const string ColumnPredefinedValues_Date_Place = "date place";
		public const string ColumnPredefinedValues_Date_Memo = "date memo";
		public const string ColumnPredefinedValues_Date_Place_Memo = "date place memo";
		public const string ColumnPredefinedValues_Year = "year";
		public const string ColumnPredefinedValues_Year_Place = "year place";
		public const string ColumnPredefinedValues_Year_Memo = "year memo";
		public const string ColumnPredefinedValues_Year_Place_Memo = "year place memo";
		public const string ColumnPredefinedValues_Place = "place";
		/// <summary>
		/// "place2" and "place3" are whole words, not "place" plus a separate number. "place
		/// place2" and "place2 place" again differ only in order.
		/// </summary>
		public const string ColumnPredefinedValues_Place2 = "place2";
		public const string ColumnPredefinedValues_Place3 = "place3";
		public const string ColumnPredefinedValues_Place_Place2 = "place place2";
		public const string ColumnPredefinedValues_Place2_Place = "place2 place";
		/// <summary>
		/// "place memo" follows the same place-then-memo order as the date and year combinations
		/// above.
		/// </summary>
		public const string ColumnPredefinedValues_Place_Memo = "place memo";
		public const string ColumnPredefinedValues_Memo = "memo";
		/// <summary>
		/// "sentence" is also the text of PeItemFamilySections.HeadingOption_Sentence. An equality
		/// test against either constant matches the same input.
		/// </summary>
		public const string ColumnPredefinedValues_Sentence = "sentence";
		/// <summary>
		/// "tag-text" and "tag-note" share "tag-" and differ only in the last word.
		/// </summary>
		public const string ColumnPredefinedValues_TagText = "tag-text";
		public const string ColumnPredefinedValues_TagNote = "tag-note";

		/// <summary>
		/// ColumnValue and ListValue are distinct keys; "panel.column-value" and "panel.list-value"
		/// differ only in the middle word.
		/// </summary>
		public const string ColumnValue = "panel.column-value";
		public const string ListPredefinedValues = "panel.list-predefined-values";
		public const string ListValue = "panel.list-value";
		/// <summary>
		/// ShowColumnHeading is singular and ShowHeadings is plural, giving two unrelated keys.
		/// </summary>
		public const string ShowColumnHeading = "panel.show-column-heading";
		public const string ShowHeadings = "panel.show-headings";
	}

	/// <summary>
	/// Holds three keys under "pe-item-ancestor-lineage.". Format has four grouped strings; Linked
	/// and OutputType have none here.
	/// </summary>
	internal static class PeItemAncestorLineage
	{
		public const string Format = "pe-item-ancestor-lineage.format";
		/// <summary>
		/// The three name-* strings below are the same text as PeItemBreadcrumb's Format_NameFull,
		/// Format_NameFirst and Format_NameFirstSurname. "name-first" is also the start of
		/// "name-first-surname", so only exact comparison separates those two.
		/// </summary>
		public const string Format_Ahnentafel = "ahnentafel";
		public const string Format_NameFull = "name-full";
		public const string Format_NameFirst = "name-first";
		public const string Format_NameFirstSurname = "name-first-surname";
		public const string Linked = "pe-item-ancestor-lineage.linked";
		public const string OutputType = "pe-item-ancestor-lineage.output-type";
	}

	/// <summary>
	/// Holds four keys under "pe-item-attribute.", none with grouped strings.
	/// </summary>
	internal static class PeItemAttribute
	{
		public const string Label = "pe-item-attribute.label";
		public const string Name = "pe-item-attribute.name";
		public const string ShowValue = "pe-item-attribute.show-value";
		public const string Text = "pe-item-attribute.text";
	}

	/// <summary>
	/// Holds five keys under "pe-item-breadcrumb.". Format, GenerationFormat and OutputType carry
	/// grouped strings; GenerationOffset and Linked do not.
	/// </summary>
	internal static class PeItemBreadcrumb
	{
		public const string Format = "pe-item-breadcrumb.format";
		/// <summary>
		/// "daboville" is the start of "daboville-dash", and "henry" is the start of
		/// "henry-modified". Each pair needs full-string comparison to stay apart.
		/// </summary>
		public const string Format_Daboville = "daboville";
		public const string Format_DabovilleDash = "daboville-dash";
		public const string Format_Henry = "henry";
		public const string Format_HenryModified = "henry-modified";
		public const string Format_NameFull = "name-full";
		public const string Format_NameFirst = "name-first";
		public const string Format_NameFirstSurname = "name-first-surname";
		public const string GenerationFormat = "pe-item-breadcrumb.generation-format";
		/// <summary>
		/// "none" is also the text of PeItemFamilySections.FsnEvent_None,
		/// PeItemTagSetBlocksMain.GroupBy_None and PeItemTagSetCard.FieldCss_None. An equality test
		/// passes for any of the four.
		/// </summary>
		public const string GenerationFormat_None = "none";
		public const string GenerationFormat_Alphabetic = "alphabetic";
		public const string GenerationFormat_Numeric = "numeric";
		public const string GenerationOffset = "pe-item-breadcrumb.generation-offset";
		public const string Linked = "pe-item-breadcrumb.linked";
		public const string OutputType = "pe-item-breadcrumb.output-type";
		/// <summary>
		/// "field" equals PeItemDynPed.OutputType_Field, so these two grouped strings match the
		/// same input.
		/// </summary>
		public const string OutputType_Field = "field";
		public const string OutputType_Prefix = "prefix";
	}

	/// <summary>
	/// Holds one key, "pe-item-citation-list.show-title". PeItemFamilySections and
	/// PeItemPersonExhibits each have their own ShowTitle key under their own prefix.
	/// </summary>
	internal static class PeItemCitationList
	{
		public const string ShowTitle = "pe-item-citation-list.show-title";
	}

	/// <summary>
	/// Holds one key and three grouped strings. "left", "right" and "both" are also valid values of
	/// the CSS clear property.
	/// </summary>
	internal static class PeItemClear
	{
		public const string Clear = "pe-item-clear.clear";
		public const string Clear_Left = "left";
		public const string Clear_Right = "right";
		public const string Clear_Both = "both";
	}

	/// <summary>
	/// Holds two keys under "pe-item-dyn-ped.". Only OutputType has grouped strings; ButtonFormat
	/// has none.
	/// </summary>
	internal static class PeItemDynPed
	{
		public const string ButtonFormat = "pe-item-dyn-ped.button-format";
		public const string OutputType = "pe-item-dyn-ped.output-type";
		public const string OutputType_Button = "button";
		public const string OutputType_Field = "field";
		/// <summary>
		/// "text" equals PeItemFamilyExplorer.Format_Text, so the same input matches both.
		/// </summary>
		public const string OutputType_Text = "text";
	}

	/// <summary>
	/// Holds two keys under "pe-item-ethnicity.". Tag is "pe-item-ethnicity.tag", and
	/// UnknownEthnicity is "pe-item-ethnicity.unknown-ethnicity".
	/// </summary>
	internal static class PeItemEthnicity
	{
		public const string Tag = "pe-item-ethnicity.tag";
		public const string UnknownEthnicity = "pe-item-ethnicity.unknown-ethnicity";
	}

	/// <summary>
	/// Holds two keys, Format and NameFormat, each followed by its grouped strings.
	/// </summary>
	internal static class PeItemFamilyExplorer
	{
		public const string Format = "pe-item-family-explorer.format";
		public const string Format_Icon = "icon";
		public const string Format_Text = "text";
		/// <summary>
		/// "icon-and-text" starts with "icon", so a starts-with test for "icon" would also match
		/// it. Exact equality treats the three Format strings as separate.
		/// </summary>
		public const string Format_IconAndText = "icon-and-text";
		public const string NameFormat = "pe-item-family-explorer.name-format";
		public const string NameFormat_GivenNameFirst = "given-name-first";
		public const string NameFormat_SurnameFirst = "surname-first";
	}

	/// <summary>
	/// Holds eight keys under "pe-item-family-sections.". Five carry grouped strings:
	/// ChildListFormat with six, FsnEvent with one, HeadingOption with three, PrefixFor with three
	/// and Spouses with two.
	/// </summary>
	internal static class PeItemFamilySections
	{
		public const string ChildListFormat = "pe-item-family-sections.child-list-format";
		public const string ChildListFormat_Default = "default";
		/// <summary>
		/// Each "numbered-" string is one of the plain strings with that word in front. For
		/// example, "numbered-grid" is "grid" plus the prefix, giving three plain and three
		/// numbered strings.
		/// </summary>
		public const string ChildListFormat_NumberedDefault = "numbered-default";
		public const string ChildListFormat_Grid = "grid";
		public const string ChildListFormat_NumberedGrid = "numbered-grid";
		public const string ChildListFormat_List = "list";
		public const string ChildListFormat_NumberedList = "numbered-list";
		public const string FsnEvent = "pe-item-family-sections.fsn-event";
		/// <summary>
		/// FsnEvent has only this one grouped string, "none".
		/// </summary>
		public const string FsnEvent_None = "none";
		public const string HeadingLabel = "pe-item-family-sections.heading-label";
		public const string HeadingOption = "pe-item-family-sections.heading-option";
		public const string HeadingOption_ChildrenOf = "children-of";
		/// <summary>
		/// "family-n" is hyphenated text as written; the member name FamilyN follows the same kebab
		/// rule.
		/// </summary>
		public const string HeadingOption_FamilyN = "family-n";
		public const string HeadingOption_Sentence = "sentence";
		public const string HeadingSentence = "pe-item-family-sections.heading-sentence";
		public const string PrefixFor = "pe-item-family-sections.prefix-for";
		public const string PrefixFor_All = "all";
		public const string PrefixFor_Children = "children";
		/// <summary>
		/// PrefixFor_Spouses is "spouses", while the Spouses key is
		/// "pe-item-family-sections.spouses". The grouped string has no prefix, so it never equals
		/// the key.
		/// </summary>
		public const string PrefixFor_Spouses = "spouses";
		public const string ShowTitle = "pe-item-family-sections.show-title";
		public const string Spouses = "pe-item-family-sections.spouses";
		/// <summary>
		/// "all-spouses" and "spouses-with-children" both contain "spouses", so only exact
		/// comparison tells them apart.
		/// </summary>
		public const string Spouses_AllSpouses = "all-spouses";
		public const string Spouses_SpousesWithChildren = "spouses-with-children";
	}

	/// <summary>
	/// Holds three keys under "pe-item-person-exhibits.", none with grouped strings.
	/// </summary>
	internal static class PeItemPersonExhibits
	{
		public const string Float = "pe-item-person-exhibits.float";
		public const string Primary = "pe-item-person-exhibits.primary";
		public const string ShowTitle = "pe-item-person-exhibits.show-title";
	}

	/// <summary>
	/// Holds four keys under "pe-item-person-references.". TypeSelections becomes
	/// "type-selections".
	/// </summary>
	internal static class PeItemPersonReferences
	{
		public const string Chart = "pe-item-person-references.chart";
		public const string Link = "pe-item-person-references.link";
		public const string List = "pe-item-person-references.list";
		public const string TypeSelections = "pe-item-person-references.type-selections";
	}

	/// <summary>
	/// Holds four keys under "pe-item-relationships.". IncludeTargetPartnerRelations contains the
	/// words of IncludePartnerRelations with "target" added, giving two separate keys.
	/// </summary>
	internal static class PeItemRelationships
	{
		public const string DistantRelationTemplate = "pe-item-relationships.distant-relation-template";
		public const string IncludePartnerRelations = "pe-item-relationships.include-partner-relations";
		public const string IncludeTargetPartnerRelations = "pe-item-relationships.include-target-partner-relations";
		public const string NotRelatedTemplate = "pe-item-relationships.not-related-template";
	}

	/// <summary>
	/// Holds four keys under "pe-item-silhouette.". ToolTip becomes "tool-tip", with the capital T
	/// starting a new word.
	/// </summary>
	internal static class PeItemSilhouette
	{
		public const string Height = "pe-item-silhouette.height";
		public const string Image = "pe-item-silhouette.image";
		public const string ToolTip = "pe-item-silhouette.tool-tip";
		public const string Width = "pe-item-silhouette.width";
	}

	/// <summary>
	/// Holds four keys under "pe-item-summary.", none with grouped strings. Id becomes
	/// "pe-item-summary.id".
	/// </summary>
	internal static class PeItemSummary
	{
		public const string Gender = "pe-item-summary.gender";
		public const string Id = "pe-item-summary.id";
		public const string Lifespan = "pe-item-summary.lifespan";
		public const string Living = "pe-item-summary.living";
	}

	/// <summary>
	/// Holds eight keys under "pe-item-tag-set-blocks-main.". Only GroupBy has grouped strings.
	/// </summary>
	internal static class PeItemTagSetBlocksMain
	{
		public const string CellContent = "pe-item-tag-set-blocks-main.cell-content";
		public const string CellHeading = "pe-item-tag-set-blocks-main.cell-heading";
		/// <summary>
		/// "cell-heading-empty" starts with "cell-heading", so the two keys differ only by the
		/// added word.
		/// </summary>
		public const string CellHeadingEmpty = "pe-item-tag-set-blocks-main.cell-heading-empty";
		/// <summary>
		/// The four size keys each end in "-max" or "-min", one pair for height and one for width.
		/// </summary>
		public const string CellHeightMax = "pe-item-tag-set-blocks-main.cell-height-max";
		public const string CellHeightMin = "pe-item-tag-set-blocks-main.cell-height-min";
		public const string CellWidthMax = "pe-item-tag-set-blocks-main.cell-width-max";
		public const string CellWidthMin = "pe-item-tag-set-blocks-main.cell-width-min";
		public const string GroupBy = "pe-item-tag-set-blocks-main.group-by";
		public const string GroupBy_None = "none";
		/// <summary>
		/// "by-date", "by-year" and "by-decade" all start with "by-"; "none" does not.
		/// </summary>
		public const string GroupBy_ByDate = "by-date";
		public const string GroupBy_ByYear = "by-year";
		public const string GroupBy_ByDecade = "by-decade";
		public const string ShowCitations = "pe-item-tag-set-blocks-main.show-citations";
		public const string ShowExhibits = "pe-item-tag-set-blocks-main.show-exhibits";
	}

	/// <summary>
	/// Holds one key, FieldCss, followed by thirteen grouped strings. Every string except "none"
	/// begins with "gs-cl-", which the C# names show as GsCl.
	/// </summary>
	internal static class PeItemTagSetCard
	{
		public const string FieldCss = "pe-item-tag-set-card.field-css";
		public const string FieldCss_None = "none";
		public const string FieldCss_GsClAge = "gs-cl-age";
		public const string FieldCss_GsClCitations = "gs-cl-citations";
		public const string FieldCss_GsClDate = "gs-cl-date";
		public const string FieldCss_GsClExhibits = "gs-cl-exhibits";
		public const string FieldCss_GsClImage = "gs-cl-image";
		public const string FieldCss_GsClLabel = "gs-cl-label";
		public const string FieldCss_GsClMemo = "gs-cl-memo";
		public const string FieldCss_GsClName = "gs-cl-name";
		public const string FieldCss_GsClPeople = "gs-cl-people";
		public const string FieldCss_GsClPlace = "gs-cl-place";
		public const string FieldCss_GsClSpouse = "gs-cl-spouse";
		public const string FieldCss_GsClVirtual = "gs-cl-virtual";
	}

	/// <summary>
	/// Holds one key, "pe-item-tag-set-cards-options.themed". The plural "cards" in this prefix
	/// differs from PeItemTagSetCard's "card".
	/// </summary>
	internal static class PeItemTagSetCardsOptions
	{
		public const string Themed = "pe-item-tag-set-cards-options.themed";
	}

	/// <summary>
	/// Holds six keys under "pe-item-tag-set-virtual.": Enabled plus five death or birth keys, none
	/// with grouped strings.
	/// </summary>
	internal static class PeItemTagSetVirtual
	{
		public const string ChildBirth = "pe-item-tag-set-virtual.child-birth";
		public const string ChildDeath = "pe-item-tag-set-virtual.child-death";
		public const string Enabled = "pe-item-tag-set-virtual.enabled";
		public const string ParentDeath = "pe-item-tag-set-virtual.parent-death";
		public const string PartnerDeath = "pe-item-tag-set-virtual.partner-death";
		public const string SpouseDeath = "pe-item-tag-set-virtual.spouse-death";
	}

	/// <summary>
	/// Holds twenty-six keys under "people.". Most are short forms that join "exc" or "inc", then
	/// "lim" or "unl", then a subject word.
	/// </summary>
	internal static class People
	{
		/// <summary>
		/// Member names spell out their text. For example, ExcLimPrincMarriage becomes
		/// "people.exc-lim-princ-marriage", and ExcUnlPrimImg becomes "people.exc-unl-prim-img".
		/// </summary>
		public const string ExcLimChild = "people.exc-lim-child";
		public const string ExcLimLabel = "people.exc-lim-label";
		public const string ExcLimParent = "people.exc-lim-parent";
		public const string ExcLimPrimImg = "people.exc-lim-prim-img";
		public const string ExcLimPrincBdb = "people.exc-lim-princ-bdb";
		public const string ExcLimPrincMarriage = "people.exc-lim-princ-marriage";
		public const string ExcLimPrincOther = "people.exc-lim-princ-other";
		public const string ExcLimWitness = "people.exc-lim-witness";
		public const string ExcUnlChild = "people.exc-unl-child";
		public const string ExcUnlLabel = "people.exc-unl-label";
		public const string ExcUnlParent = "people.exc-unl-parent";
		public const string ExcUnlPrimImg = "people.exc-unl-prim-img";
		public const string ExcUnlPrincBdb = "people.exc-unl-princ-bdb";
		public const string ExcUnlPrincMarriage = "people.exc-unl-princ-marriage";
		public const string ExcUnlPrincOther = "people.exc-unl-princ-other";
		public const string ExcUnlWitness = "people.exc-unl-witness";
		/// <summary>
		/// ExcludeLiving is spelled out in full. "people.exclude-living" starts with "people.exc",
		/// so a starts-with test on that text without the hyphen would also take it in.
		/// </summary>
		public const string ExcludeLiving = "people.exclude-living";
		/// <summary>
		/// The inc keys come only in the lim group, with eight of them to match the eight exc-lim
		/// keys. There is no "people.inc-unl-" key.
		/// </summary>
		public const string IncLimChild = "people.inc-lim-child";
		public const string IncLimLabel = "people.inc-lim-label";
		public const string IncLimParent = "people.inc-lim-parent";
		public const string IncLimPrimImg = "people.inc-lim-prim-img";
		public const string IncLimPrincBdb = "people.inc-lim-princ-bdb";
		public const string IncLimPrincMarriage = "people.inc-lim-princ-marriage";
		public const string IncLimPrincOther = "people.inc-lim-princ-other";
		public const string IncLimWitness = "people.inc-lim-witness";
		public const string LimitDetails = "people.limit-details";
		public const string ShowNonPrimaryParents = "people.show-non-primary-parents";
	}

	/// <summary>
	/// Holds one key, "person-entry.pe-items".
	/// </summary>
	internal static class PersonEntry
	{
		public const string PeItems = "person-entry.pe-items";
	}

	/// <summary>
	/// Holds nine keys under "places.". LatLongPosition and NotePosition each carry grouped
	/// strings.
	/// </summary>
	internal static class Places
	{
		/// <summary>
		/// Digits stay attached to the letters before them, so AddP1ToP2 becomes
		/// "places.add-p1-to-p2".
		/// </summary>
		public const string AddP1ToP2 = "places.add-p1-to-p2";
		public const string LatLongPosition = "places.lat-long-position";
		public const string LatLongPosition_Top = "top";
		public const string LatLongPosition_Bottom = "bottom";
		/// <summary>
		/// "places.map-link-services" and "places.map-links" share "places.map-link" and are
		/// otherwise distinct keys.
		/// </summary>
		public const string MapLinkServices = "places.map-link-services";
		public const string MapLinks = "places.map-links";
		public const string NotePosition = "places.note-position";
		/// <summary>
		/// All three NotePosition strings end in "-exhibits" and differ only in their first word.
		/// </summary>
		public const string NotePosition_AboveExhibits = "above-exhibits";
		public const string NotePosition_NextToExhibits = "next-to-exhibits";
		public const string NotePosition_BelowExhibits = "below-exhibits";
		public const string OnlyWithLatLong = "places.only-with-lat-long";
		/// <summary>
		/// "places.place-info" is the start of "places.place-info-pages", so only exact comparison
		/// separates them.
		/// </summary>
		public const string PlaceInfo = "places.place-info";
		public const string PlaceInfoPages = "places.place-info-pages";
	}

	/// <summary>
	/// Holds six keys under "post-make-command.", none with grouped strings.
	/// </summary>
	internal static class PostMakeCommand
	{
		public const string Arguments = "post-make-command.arguments";
		public const string Enabled = "post-make-command.enabled";
		public const string File = "post-make-command.file";
		public const string RunNow = "post-make-command.run-now";
		public const string SecondsToWait = "post-make-command.seconds-to-wait";
		/// <summary>
		/// UseShellExecute becomes "post-make-command.use-shell-execute", with each capital
		/// starting a new hyphenated word.
		/// </summary>
		public const string UseShellExecute = "post-make-command.use-shell-execute";
	}
}
