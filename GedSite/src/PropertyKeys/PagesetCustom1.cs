/*
 * Names the settings of the custom1 page set. Every string starts with "pageset-custom1.", which
 * is the value of Item.Pageset_PagesetCustom1. Its twenty-seven members match PagesetChartpage
 * name for name: six scripts, a layout and ten Extra names, each with an Override partner. Because
 * only the prefix differs, a string from one class never equals one from the other, even where the
 * identifiers are the same.
 */
namespace PropertyKeys {
	// pageset-custom1 constants
	static class PagesetCustom1 {
		/// <summary>
		/// The six script names (compiler, content, footer, head, header and menu) each end in
		/// "-script", and head-script differs from header-script only by the two letters "er".
		/// </summary>
		public const string CompilerScript = "pageset-custom1.compiler-script";
		public const string ContentScript = "pageset-custom1.content-script";
		public const string ExtraContent = "pageset-custom1.extra-content";
		public const string ExtraCss = "pageset-custom1.extra-css";
		public const string ExtraDescription = "pageset-custom1.extra-description";
		public const string ExtraFooter = "pageset-custom1.extra-footer";
		public const string ExtraHead = "pageset-custom1.extra-head";
		public const string ExtraHeader = "pageset-custom1.extra-header";
		public const string ExtraJavascript = "pageset-custom1.extra-javascript";
		public const string ExtraKeywords = "pageset-custom1.extra-keywords";
		public const string ExtraSection = "pageset-custom1.extra-section";
		public const string ExtraSidebar = "pageset-custom1.extra-sidebar";
		public const string FooterScript = "pageset-custom1.footer-script";
		public const string HeadScript = "pageset-custom1.head-script";
		public const string HeaderScript = "pageset-custom1.header-script";
		public const string Layout = "pageset-custom1.layout";
		public const string MenuScript = "pageset-custom1.menu-script";
		public const string OverrideExtraContent = "pageset-custom1.override-extra-content";
		public const string OverrideExtraCss = "pageset-custom1.override-extra-css";
		public const string OverrideExtraDescription = "pageset-custom1.override-extra-description";
		public const string OverrideExtraFooter = "pageset-custom1.override-extra-footer";
		public const string OverrideExtraHead = "pageset-custom1.override-extra-head";
		public const string OverrideExtraHeader = "pageset-custom1.override-extra-header";
		public const string OverrideExtraJavascript = "pageset-custom1.override-extra-javascript";
		public const string OverrideExtraKeywords = "pageset-custom1.override-extra-keywords";
		public const string OverrideExtraSection = "pageset-custom1.override-extra-section";
		public const string OverrideExtraSidebar = "pageset-custom1.override-extra-sidebar";
	}
}
