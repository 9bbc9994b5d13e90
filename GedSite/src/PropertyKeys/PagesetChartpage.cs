/*
 * Names the settings of the chart page set. Every string starts with "pageset-chartpage.", which
 * is also the value of Item.Pageset_PagesetChartpage. The class has six script names, a layout
 * name and ten Extra names, and each Extra name has an Override twin, as ExtraCss pairs with
 * OverrideExtraCss. PagesetCustom1 holds the same twenty-seven member names under its own prefix,
 * so a name added here without its counterpart leaves the two classes out of step.
 */
namespace PropertyKeys {
	// pageset-chartpage constants
	static class PagesetChartpage {
		public const string CompilerScript = "pageset-chartpage.compiler-script";
		public const string ContentScript = "pageset-chartpage.content-script";
		public const string ExtraContent = "pageset-chartpage.extra-content";
		public const string ExtraCss = "pageset-chartpage.extra-css";
		public const string ExtraDescription = "pageset-chartpage.extra-description";
		public const string ExtraFooter = "pageset-chartpage.extra-footer";
		public const string ExtraHead = "pageset-chartpage.extra-head";
		public const string ExtraHeader = "pageset-chartpage.extra-header";
		public const string ExtraJavascript = "pageset-chartpage.extra-javascript";
		public const string ExtraKeywords = "pageset-chartpage.extra-keywords";
		public const string ExtraSection = "pageset-chartpage.extra-section";
		public const string ExtraSidebar = "pageset-chartpage.extra-sidebar";
		public const string FooterScript = "pageset-chartpage.footer-script";
		public const string HeadScript = "pageset-chartpage.head-script";
		public const string HeaderScript = "pageset-chartpage.header-script";
		public const string Layout = "pageset-chartpage.layout";
		public const string MenuScript = "pageset-chartpage.menu-script";
		/// <summary>
		/// The ten Override names follow the same order as the Extra names above, each formed by
		/// putting "override-" before the Extra tail.
		/// </summary>
		public const string OverrideExtraContent = "pageset-chartpage.override-extra-content";
		public const string OverrideExtraCss = "pageset-chartpage.override-extra-css";
		public const string OverrideExtraDescription = "pageset-chartpage.override-extra-description";
		public const string OverrideExtraFooter = "pageset-chartpage.override-extra-footer";
		public const string OverrideExtraHead = "pageset-chartpage.override-extra-head";
		public const string OverrideExtraHeader = "pageset-chartpage.override-extra-header";
		public const string OverrideExtraJavascript = "pageset-chartpage.override-extra-javascript";
		public const string OverrideExtraKeywords = "pageset-chartpage.override-extra-keywords";
		public const string OverrideExtraSection = "pageset-chartpage.override-extra-section";
		public const string OverrideExtraSidebar = "pageset-chartpage.override-extra-sidebar";
	}
}
