/*
 * Names the main slideshow settings under item-slideshow-main., with value constants for control
 * location, effect and time per slide. The effect and time values differ in form from the
 * lowercase words of ControlLocation, as noted at their groups.
 */
namespace PropertyKeys {
	// See also item-slideshow-thumbnails
	static class ItemSlideshowMain {
		public const string AutoStart = "item-slideshow-main.auto-start";
		public const string CaptionHeight = "item-slideshow-main.caption-height";
		/// <summary>
		/// The four locations none, top, top-bottom and bottom are the same strings as four of
		/// Item's Menu values.
		/// </summary>
		public const string ControlLocation = "item-slideshow-main.control-location";
		public const string ControlLocation_None = "none";
		public const string ControlLocation_Top = "top";
		public const string ControlLocation_TopBottom = "top-bottom";
		public const string ControlLocation_Bottom = "bottom";
		/// <summary>
		/// The effect values keep mixed case, such as "blindX" and "scrollHorz", and there are
		/// twenty-six of them besides "none". A lowercased copy such as "blindx" no longer equals
		/// its constant under an ordinal, case-sensitive comparison.
		/// </summary>
		public const string Effect = "item-slideshow-main.effect";
		public const string Effect_None = "none";
		public const string Effect_BlindX = "blindX";
		public const string Effect_BlindY = "blindY";
		public const string Effect_Cover = "cover";
		public const string Effect_CurtainX = "curtainX";
		public const string Effect_CurtainY = "curtainY";
		public const string Effect_Fade = "fade";
		public const string Effect_FadeZoom = "fadeZoom";
		public const string Effect_GrowX = "growX";
		public const string Effect_GrowY = "growY";
		public const string Effect_ScrollDown = "scrollDown";
		public const string Effect_ScrollHorz = "scrollHorz";
		public const string Effect_ScrollLeft = "scrollLeft";
		public const string Effect_ScrollRight = "scrollRight";
		public const string Effect_ScrollUp = "scrollUp";
		public const string Effect_ScrollVert = "scrollVert";
		public const string Effect_Shuffle = "shuffle";
		public const string Effect_SlideX = "slideX";
		public const string Effect_SlideY = "slideY";
		public const string Effect_Toss = "toss";
		public const string Effect_TurnDown = "turnDown";
		public const string Effect_TurnLeft = "turnLeft";
		public const string Effect_TurnRight = "turnRight";
		public const string Effect_TurnUp = "turnUp";
		public const string Effect_Uncover = "uncover";
		public const string Effect_Wipe = "wipe";
		public const string Effect_Zoom = "zoom";
		public const string Height = "item-slideshow-main.height";
		public const string Parameters = "item-slideshow-main.parameters";
		public const string PauseOnHover = "item-slideshow-main.pause-on-hover";
		public const string ShowImageCaption = "item-slideshow-main.show-image-caption";
		/// <summary>
		/// The twelve time values are digit strings from "1000" to "15000", so any numeric use
		/// needs them parsed first. Sorted as text, they run 1000, 10000, 1500, 15000, 2000 instead
		/// of in numeric order.
		/// </summary>
		public const string TimePerSlide = "item-slideshow-main.time-per-slide";
		public const string TimePerSlide_1000 = "1000";
		public const string TimePerSlide_1500 = "1500";
		public const string TimePerSlide_2000 = "2000";
		public const string TimePerSlide_2500 = "2500";
		public const string TimePerSlide_3000 = "3000";
		public const string TimePerSlide_3500 = "3500";
		public const string TimePerSlide_4000 = "4000";
		public const string TimePerSlide_4500 = "4500";
		public const string TimePerSlide_5000 = "5000";
		public const string TimePerSlide_7500 = "7500";
		public const string TimePerSlide_10000 = "10000";
		public const string TimePerSlide_15000 = "15000";
		public const string Width = "item-slideshow-main.width";
	}
}
