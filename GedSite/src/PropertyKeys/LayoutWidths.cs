/*
 * Names width and offset settings under layout-widths.. Extra, sidebar and subtitle each have a
 * fixed and a percent form, and subtitle also has an offset form. FixedContainerWidth has no
 * percent counterpart, and BorderImageOffset stands alone.
 */
namespace PropertyKeys {
	// Used in layout templates
	static class LayoutWidths {
		public const string BorderImageOffset = "layout-widths.border-image-offset";
		public const string FixedContainerWidth = "layout-widths.fixed-container-width";
		public const string FixedExtraWidth = "layout-widths.fixed-extra-width";
		public const string FixedSidebarWidth = "layout-widths.fixed-sidebar-width";
		public const string FixedSubtitle = "layout-widths.fixed-subtitle";
		public const string OffsetSubtitle = "layout-widths.offset-subtitle";
		public const string PercentExtraWidth = "layout-widths.percent-extra-width";
		public const string PercentSidebarWidth = "layout-widths.percent-sidebar-width";
		public const string PercentSubtitle = "layout-widths.percent-subtitle";
	}
}
