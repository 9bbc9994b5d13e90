/*
 * Gathers the CSS class names, and a few selector fragments, as compile-time string constants on
 * one static class, so code can name a constant instead of repeating its literal text. Most
 * constant names are their value in Pascal case with the hyphens dropped: GsPeLiChild holds
 * "gs-pe-li-child". Constants ending in _Prefix hold the shared start of a family of names. Values
 * that contain a colon carry a pseudo-class or pseudo-element and only make sense inside selector
 * text. C# copies const values into each place that uses them at build time, so a changed value
 * reaches every use only after a rebuild, and it must still match the stylesheet spelling exactly.
 */
namespace PropertyKeys {
    /// <summary>
    /// A static class cannot be instantiated. A top-level class with no access modifier is
    /// internal, so these constants can be used only inside this assembly.
    /// </summary>
    static class CssClass {
        /// <summary>
        /// Class selectors match case-sensitively in standards-mode HTML. The camel-case spelling
        /// here, like that of ActiveSlide and the ssSearch values further down, must be kept letter
        /// for letter as any stylesheet or script writes it.
        /// </summary>
        public const string HasMenu= "hasMenu";
        public const string Summary= "summary";
        public const string Threshold= "threshold";
        public const string Cdt= "cdt";
        public const string Cov= "cov";
        /// <summary>
        /// From here on, most values start with "gs-", and the segment after it groups related
        /// names, for example gs-pe-, gs-cal- and gs-slideshow-. Searching for that segment finds
        /// the whole family at once.
        /// </summary>
        public const string GsWelcome= "gs-welcome";
        public const string GsHeader= "gs-header";
        public const string GsFooter= "gs-footer";
        public const string GsExtra= "gs-extra";
        public const string GsMenubar= "gs-menubar";
        public const string GsLayout= "gs-layout";
        public const string GsSidebar= "gs-sidebar";
        public const string GsSidemenu= "gs-sidemenu";
        public const string GsSc= "gs-sc";
        public const string GsContainer= "gs-container";
        public const string GsCaption= "gs-caption";
        public const string GsCenter= "gs-center";
        public const string GsCf= "gs-cf";
        public const string GsCharacterIndex= "gs-character-index";
        public const string GsPIndent= "gs-p-indent";
        public const string GsPageBreak= "gs-page-break";
        public const string GsPagesetImagepage= "gs-pageset-imagepage";
        public const string GsMenutop= "gs-menutop";
        public const string GsMenubottom= "gs-menubottom";
        public const string GsToc= "gs-toc";
        /// <summary>
        /// Each prefix constant ends with a hyphen and equals the start of the names that share it.
        /// "gs-toc-" followed by "h1" gives the same text as GsTocH1, and the same holds for each
        /// level up to GsTocH6. The base GsToc has no trailing hyphen, so it does not begin with
        /// this prefix.
        /// </summary>
        public const string GsToc_Prefix= "gs-toc-";
        public const string GsIndent= "gs-indent";
        public const string GsTocH1= "gs-toc-h1";
        public const string GsTocH2= "gs-toc-h2";
        public const string GsTocH3= "gs-toc-h3";
        public const string GsTocH4= "gs-toc-h4";
        public const string GsTocH5= "gs-toc-h5";
        public const string GsTocH6= "gs-toc-h6";
        /// <summary>
        /// The gs-aline and gs-dline groups mirror each other part for part: a base class, then
        /// -number, -prefix and -name. A renamed part in one group leaves its twin in the other
        /// unchanged.
        /// </summary>
        public const string GsAline= "gs-aline";
        public const string GsAlineNumber= "gs-aline-number";
        public const string GsAlinePrefix= "gs-aline-prefix";
        public const string GsAlineName= "gs-aline-name";
        public const string GsDline= "gs-dline";
        public const string GsDlineNumber= "gs-dline-number";
        public const string GsDlinePrefix= "gs-dline-prefix";
        public const string GsDlineName= "gs-dline-name";
        public const string GsMenu= "gs-menu";
        public const string GsMenuItem= "gs-menu-item";
        /// <summary>
        /// This value and GsMenuItemhover hold a class followed by a pseudo-class. Such text acts
        /// as a focus or hover rule only inside a selector. In an HTML class attribute, the colon
        /// would simply be part of one class token, and no rule for gs-menu-item would match it.
        /// </summary>
        public const string GsMenuItemfocus= "gs-menu-item:focus";
        public const string GsMenuItemhover= "gs-menu-item:hover";
        public const string GsMenuBanner= "gs-menu-banner";
        public const string GsMenuDisabledItem= "gs-menu-disabled-item";
        public const string GsMenuItemPage= "gs-menu-item-page";
        /// <summary>
        /// Like ActiveSlide, Disabled and Hidden further down, this is a short plain word with no
        /// "gs-" start, so a search for "gs-" will not find it.
        /// </summary>
        public const string Current= "current";
        public const string GsPe= "gs-pe";
        public const string GsPeHeading= "gs-pe-heading";
        public const string GsPeP= "gs-pe-p";
        public const string GsPeUl= "gs-pe-ul";
        /// <summary>
        /// Holds the gs-pe class with the :after pseudo-element in its single-colon form, which CSS
        /// still accepts for compatibility. Like the :focus and :hover values, it is selector text,
        /// not a class token.
        /// </summary>
        public const string GsPeafter= "gs-pe:after";
        public const string GsPeOl= "gs-pe-ol";
        public const string GsPeLi= "gs-pe-li";
        public const string GsPeLabel= "gs-pe-label";
        public const string GsPeValue= "gs-pe-value";
        public const string GsPeTag= "gs-pe-tag";
        public const string GsPeTagInternal= "gs-pe-tag-internal";
        public const string GsPeGil= "gs-pe-gil";
        public const string GsPeFsn= "gs-pe-fsn";
        public const string GsPeId= "gs-pe-id";
        public const string GsPeGender= "gs-pe-gender";
        public const string GsPeLifespan= "gs-pe-lifespan";
        public const string GsPeLiving= "gs-pe-living";
        public const string GsPeOtherLifespan= "gs-pe-other-lifespan";
        public const string GsPePersonPrefix= "gs-pe-person-prefix";
        public const string GsPeChildName= "gs-pe-child-name";
        /// <summary>
        /// These three share the start "gs-pe-clear-", which GsPeClear_Prefix further down holds on
        /// its own. "gs-pe-clear-" followed by "both" gives the value of GsPeClearBoth.
        /// </summary>
        public const string GsPeClearRight= "gs-pe-clear-right";
        public const string GsPeClearLeft= "gs-pe-clear-left";
        public const string GsPeClearBoth= "gs-pe-clear-both";
        public const string GsPePersonchild= "gs-pe-personchild";
        public const string GsPeLiChild= "gs-pe-li-child";
        public const string GsPeFamily= "gs-pe-family";
        public const string GsPeParents= "gs-pe-parents";
        public const string GsPeParent= "gs-pe-parent";
        public const string GsPeParentValue= "gs-pe-parent-value";
        public const string GsPeParentLabel= "gs-pe-parent-label";
        public const string GsPeParentName= "gs-pe-parent-name";
        public const string GsPeIpTextLink= "gs-pe-ip-text-link";
        public const string GsPeIpButton= "gs-pe-ip-button";
        public const string GsPeIpButtonIcon= "gs-pe-ip-button-icon";
        public const string GsPeIpButtonIconAndText= "gs-pe-ip-button-icon-and-text";
        public const string GsPeIpField= "gs-pe-ip-field";
        public const string GsPeIpFieldLink= "gs-pe-ip-field-link";
        public const string GsPePanBph= "gs-pe-pan-bph";
        public const string GsPePanBpc= "gs-pe-pan-bpc";
        public const string GsPePanBpt= "gs-pe-pan-bpt";
        public const string GsPePanBpb= "gs-pe-pan-bpb";
        public const string GsPePanBphe= "gs-pe-pan-bphe";
        public const string GsPePanBpbe= "gs-pe-pan-bpbe";
        public const string GsPl= "gs-pl";
        public const string GsPlaceLocationTop= "gs-place-location-top";
        public const string GsPlaceLocationBottom= "gs-place-location-bottom";
        public const string GsGallery= "gs-gallery";
        /// <summary>
        /// The slideshow alignment names sit here, apart from GsSlideshow_Prefix further down.
        /// "gs-slideshow-" followed by "left" gives this value. That same start also begins
        /// GsSlideshowControls, GsSlideshowTitle, GsSlideshowContainer and the thumbs names, so a
        /// test on the prefix alone matches all of them, not just the alignments.
        /// </summary>
        public const string GsSlideshowLeft= "gs-slideshow-left";
        public const string GsSlideshowRight= "gs-slideshow-right";
        public const string GsSlideshowCenter= "gs-slideshow-center";
        public const string GsIconsTable= "gs-icons-table";
        public const string GsLocationButton= "gs-location-button";
        public const string GsLocationButtonImage= "gs-location-button-image";
        public const string GsMapTitle= "gs-map-title";
        public const string GsMapMap= "gs-map-map";
        public const string GsMapInfoBox= "gs-map-info-box";
        public const string GsMapInfoBoxCaption= "gs-map-info-box-caption";
        public const string GsMapPlaceNote= "gs-map-place-note";
        public const string GsMapCaption= "gs-map-caption";
        public const string GsMapItemList= "gs-map-item-list";
        public const string GsMapOc= "gs-map-oc";
        /// <summary>
        /// "gs-map-oc-" followed by "center", "left" or "right" gives the three names below. The
        /// base GsMapOc has no trailing hyphen, so it does not itself begin with this prefix.
        /// </summary>
        public const string GsMapOc_Prefix= "gs-map-oc-";
        public const string GsMapOcCenter= "gs-map-oc-center";
        public const string GsMapOcLeft= "gs-map-oc-left";
        public const string GsMapOcRight= "gs-map-oc-right";
        public const string GsNameIndex= "gs-name-index";
        public const string GsContinued= "gs-continued";
        public const string GsNameIndexNames= "gs-name-index-names";
        public const string GsIndexNames= "gs-index-names";
        public const string GsIndexSurnames= "gs-index-surnames";
        public const string GsSurnameList= "gs-surname-list";
        public const string GsNameIcon= "gs-name-icon";
        public const string GsNameIconBefore= "gs-name-icon-before";
        public const string GsNameIconAfter= "gs-name-icon-after";
        public const string GsExhIcons= "gs-exh-icons";
        public const string GsExhTextLink= "gs-exh-text-link";
        public const string GsExhText= "gs-exh-text";
        public const string GsPersonExhibits= "gs-person-exhibits";
        public const string GsPersonExhibitsInline= "gs-person-exhibits-inline";
        public const string GsPersonExhibitsListFormat= "gs-person-exhibits-list-format";
        public const string GsPersonExhibitsCenter= "gs-person-exhibits-center";
        public const string GsPersonExhibitsLeft= "gs-person-exhibits-left";
        public const string GsPersonExhibitsRight= "gs-person-exhibits-right";
        /// <summary>
        /// This prefix lies inside the shorter GsPersonExhibits_Prefix further down. Every name
        /// starting with "gs-person-exhibits-float-" also starts with "gs-person-exhibits-". The
        /// reverse does not hold: GsPersonExhibitsLeft and GsPersonExhibitsInline begin only with
        /// the shorter one.
        /// </summary>
        public const string GsPersonExhibitsFloat_Prefix= "gs-person-exhibits-float-";
        public const string GsPersonExhibitsFloatLeft= "gs-person-exhibits-float-left";
        public const string GsPersonExhibitsFloatRight= "gs-person-exhibits-float-right";
        public const string GsParentExhibits= "gs-parent-exhibits";
        public const string GsParentExhibitsLeft= "gs-parent-exhibits-left";
        public const string GsFamilyExhibits= "gs-family-exhibits";
        public const string GsFamilyExhibitsLeft= "gs-family-exhibits-left";
        public const string GsSlideshow= "gs-slideshow";
        public const string GsSlideshow_Prefix= "gs-slideshow-";
        public const string GsSlideshowControls= "gs-slideshow-controls";
        public const string GsSlideshowControlsTop= "gs-slideshow-controls-top";
        public const string GsSlideshowControlsBot= "gs-slideshow-controls-bot";
        public const string GsSlideshowTitle= "gs-slideshow-title";
        public const string GsSlideshowCaption= "gs-slideshow-caption";
        public const string GsSlideshowContainer= "gs-slideshow-container";
        public const string ActiveSlide= "activeSlide";
        public const string GsSlideshowThumbs= "gs-slideshow-thumbs";
        /// <summary>
        /// "gs-slideshow-thumbs-" followed by "left" or "right" gives the two names below. This
        /// text itself begins with GsSlideshow_Prefix, so any name matching this prefix matches
        /// that one as well.
        /// </summary>
        public const string GsSlideshowThumbs_Prefix= "gs-slideshow-thumbs-";
        public const string GsSlideshowThumbsLeft= "gs-slideshow-thumbs-left";
        public const string GsSlideshowThumbsRight= "gs-slideshow-thumbs-right";
        public const string GsCredit= "gs-credit";
        public const string GsButton= "gs-button";
        /// <summary>
        /// "gs-button-" followed by "left" gives GsButtonLeft. The same start also begins
        /// GsButtonOpen, GsButtonGallery and GsButtonLink, while GsButtons, with its "s" before any
        /// hyphen, does not begin with it.
        /// </summary>
        public const string GsButton_Prefix= "gs-button-";
        public const string GsButtonLeft= "gs-button-left";
        public const string GsButtonRight= "gs-button-right";
        public const string GsButtons= "gs-buttons";
        public const string GsButtonOpen= "gs-button-open";
        public const string GsButtonGallery= "gs-button-gallery";
        public const string GsButtonLink= "gs-button-link";
        public const string GsVideo= "gs-video";
        public const string GsVideoTitle= "gs-video-title";
        public const string GsAudio= "gs-audio";
        public const string GsAudioTitle= "gs-audio-title";
        /// <summary>
        /// The fex, fexsd, fexci and fexo names from here to FexoBoth form their own family without
        /// the "gs-" start.
        /// </summary>
        public const string FexClose= "fex-close";
        public const string FexOpen= "fex-open";
        public const string FexOpenIcon= "fex-open-icon";
        public const string FexOpenText= "fex-open-text";
        public const string FexContainer= "fex-container";
        public const string SectFex= "sect-fex";
        public const string Fexsd= "fexsd";
        public const string FexsdB= "fexsd-b";
        public const string FexsdA= "fexsd-a";
        public const string FexsdTitle= "fexsd-title";
        public const string FexsdHorzLine= "fexsd-horz-line";
        /// <summary>
        /// The digit runs are part of each class's text, with no hyphen before them.
        /// "fexsd-horz-line" followed by "1011" gives FexsdHorzLine1011. Because the base
        /// FexsdHorzLine is the start of every numbered horizontal-line name, a prefix test on it
        /// matches all of them.
        /// </summary>
        public const string FexsdHorzLine1= "fexsd-horz-line1";
        public const string FexsdHorzLine89= "fexsd-horz-line89";
        public const string FexsdHorzLine1011= "fexsd-horz-line1011";
        public const string FexsdHorzLine1213= "fexsd-horz-line1213";
        public const string FexsdHorzLine1415= "fexsd-horz-line1415";
        public const string FexsdCuplLine23= "fexsd-cupl-line23";
        public const string FexsdCuplLine45= "fexsd-cupl-line45";
        public const string FexsdCuplLine67= "fexsd-cupl-line67";
        public const string FexsdCuplLine89= "fexsd-cupl-line89";
        public const string FexsdCuplLine1011= "fexsd-cupl-line1011";
        public const string FexsdCuplLine1213= "fexsd-cupl-line1213";
        public const string FexsdCuplLine1415= "fexsd-cupl-line1415";
        public const string FexsdCuplLine= "fexsd-cupl-line";
        public const string Fexci= "fexci";
        /// <summary>
        /// The numbered values run from "fexci1" to "fexci15" without a gap. Each one is "fexci"
        /// with the number appended directly, so "fexci" and 12 give Fexci12.
        /// </summary>
        public const string Fexci1= "fexci1";
        public const string Fexci2= "fexci2";
        public const string Fexci3= "fexci3";
        public const string Fexci4= "fexci4";
        public const string Fexci5= "fexci5";
        public const string Fexci6= "fexci6";
        public const string Fexci7= "fexci7";
        public const string Fexci8= "fexci8";
        public const string Fexci9= "fexci9";
        public const string Fexci10= "fexci10";
        public const string Fexci11= "fexci11";
        public const string Fexci12= "fexci12";
        public const string Fexci13= "fexci13";
        public const string Fexci14= "fexci14";
        public const string Fexci15= "fexci15";
        /// <summary>
        /// The lettered names put a hyphen after "fexci", unlike the numbered ones. Appending "m"
        /// straight to "fexci" would give "fexcim", not the "fexci-m" held here.
        /// </summary>
        public const string FexciM= "fexci-m";
        public const string FexciF= "fexci-f";
        public const string FexciU= "fexci-u";
        public const string FexciSubject= "fexci-subject";
        public const string FexciName= "fexci-name";
        public const string FexciDate= "fexci-date";
        public const string FexoBoth= "fexo-both";
        public const string GsClearfix= "gs-clearfix";
        /// <summary>
        /// "gs-clear-" followed by "both", "left" or "right" gives the three names below.
        /// GsClearfix has no hyphen after "clear", so it does not begin with this prefix.
        /// </summary>
        public const string GsClear_Prefix= "gs-clear-";
        public const string GsClearBoth= "gs-clear-both";
        public const string GsClearLeft= "gs-clear-left";
        public const string GsClearRight= "gs-clear-right";
        public const string IdlookupSet= "idlookup-set";
        public const string GsPgUl= "gs-pg-ul";
        public const string GsPgDl= "gs-pg-dl";
        public const string GsPgLi= "gs-pg-li";
        public const string GsPgDd= "gs-pg-dd";
        public const string GsPgDt= "gs-pg-dt";
        public const string GsMc= "gs-mc";
        public const string GsCl= "gs-cl";
        public const string GsClVirtual= "gs-cl-virtual";
        public const string GsClSpouse= "gs-cl-spouse";
        public const string GsClSpLsp= "gs-cl-sp-lsp";
        public const string GsClCard= "gs-cl-card";
        public const string GsClCanvas= "gs-cl-canvas";
        public const string GsClEmbContainer= "gs-cl-emb-container";
        public const string GsClFlex= "gs-cl-flex";
        public const string GsClUnthemed= "gs-cl-unthemed";
        public const string GsClThemed= "gs-cl-themed";
        public const string GsClLabel= "gs-cl-label";
        public const string GsClMemo= "gs-cl-memo";
        public const string GsClSmaller= "gs-cl-smaller";
        public const string GsClItem= "gs-cl-item";
        public const string GsClItems= "gs-cl-items";
        public const string GsClPeople= "gs-cl-people";
        public const string GsClOut= "gs-cl-out";
        public const string GsClOutYear= "gs-cl-out-year";
        public const string GsClOutAge= "gs-cl-out-age";
        public const string GsClBlock= "gs-cl-block";
        public const string GsClBlockOutdent= "gs-cl-block-outdent";
        public const string GsClCitations= "gs-cl-citations";
        public const string GsClItemLabel= "gs-cl-item-label";
        /// <summary>
        /// These three names end in an upper-case letter. Since class matching is case-sensitive, a
        /// lower-case "gs-cl-placeholder-f" would not match GsClPlaceholderF.
        /// </summary>
        public const string GsClPlaceholderF= "gs-cl-placeholder-F";
        public const string GsClPlaceholderM= "gs-cl-placeholder-M";
        public const string GsClPlaceholderU= "gs-cl-placeholder-U";
        public const string GsCCt= "gs-c-ct";
        public const string GsCCtl= "gs-c-ctl";
        public const string GsCCtlb= "gs-c-ctlb";
        public const string GsCCtlr= "gs-c-ctlr";
        public const string GsCCtr= "gs-c-ctr";
        public const string GsCCl= "gs-c-cl";
        public const string GsCClb= "gs-c-clb";
        public const string GsCGu= "gs-c-gu";
        public const string GsCDup= "gs-c-dup";
        public const string GsCGf= "gs-c-gf";
        public const string GsCGm= "gs-c-gm";
        public const string GsCList= "gs-c-list";
        public const string GsCNavDn= "gs-c-nav-dn";
        public const string GsCNavDup= "gs-c-nav-dup";
        public const string GsCNavUp= "gs-c-nav-up";
        public const string GsCOriginal= "gs-c-original";
        public const string GsCSpouse= "gs-c-spouse";
        public const string GsCSubject= "gs-c-subject";
        /// <summary>
        /// XgsCGrid differs from GsCGrid only by its leading "x", so it is a separate class that no
        /// rule written for "gs-c-grid" reaches.
        /// </summary>
        public const string XgsCGrid= "xgs-c-grid";
        public const string GsCGrid= "gs-c-grid";
        public const string GsCLegendBase= "gs-c-legend-base";
        public const string GsCLegend= "gs-c-legend";
        public const string GsCLegendTop= "gs-c-legend-top";
        public const string GsCLegendBottom= "gs-c-legend-bottom";
        public const string GsCLegendTitle= "gs-c-legend-title";
        public const string GsCIclegendBase= "gs-c-iclegend-base";
        public const string GsAssociatedText= "gs-associated-text";
        public const string GsIcon= "gs-icon";
        public const string GsImg= "gs-img";
        /// <summary>
        /// "gs-img-" followed by "left", "center" or "right" gives the three names below. The same
        /// start also begins GsImgText, GsImgTop, GsImgSpi, GsImgPre and the other image names, so
        /// a prefix test alone does not single out the alignment ones.
        /// </summary>
        public const string GsImg_Prefix= "gs-img-";
        public const string GsImgLeft= "gs-img-left";
        public const string GsImgCenter= "gs-img-center";
        public const string GsImgRight= "gs-img-right";
        public const string GsImgText= "gs-img-text";
        public const string GsImgTop= "gs-img-top";
        public const string GsImgBottom= "gs-img-bottom";
        public const string GsImgExh= "gs-img-exh";
        public const string GsImgScale= "gs-img-scale";
        public const string GsImgGallery= "gs-img-gallery";
        public const string GsImgInline= "gs-img-inline";
        public const string GsImgNote= "gs-img-note";
        public const string GsImgReferences= "gs-img-references";
        public const string GsImgSpi= "gs-img-spi";
        public const string GsCBoxImg= "gs-c-box-img";
        /// <summary>
        /// The :target pseudo-class applies to the element whose id equals the URL fragment. This
        /// value, GsCiteItemtarget and GsSourceItemtarget act only within selector text, never as
        /// class tokens.
        /// </summary>
        public const string GsCBoxtarget= "gs-c-box:target";
        public const string GsCalNote= "gs-cal-note";
        public const string GsCalBtnPrev= "gs-cal-btn-prev";
        public const string GsCalBtnNext= "gs-cal-btn-next";
        public const string GsCalTitle= "gs-cal-title";
        public const string GsCalCaption= "gs-cal-caption";
        public const string GsCalTable= "gs-cal-table";
        public const string GsCalPeople= "gs-cal-people";
        public const string GsCalEvent= "gs-cal-event";
        public const string GsCalDn= "gs-cal-dn";
        public const string GsCalDn29= "gs-cal-dn29";
        public const string GsCalDay= "gs-cal-day";
        public const string GsCalDayOther= "gs-cal-day-other";
        public const string GsCalDayOnly= "gs-cal-day-only";
        public const string GsCalDate= "gs-cal-date";
        public const string GsCalDateMonth= "gs-cal-date-month";
        public const string GsCalMonth= "gs-cal-month";
        public const string GsCalMonthInner= "gs-cal-month-inner";
        public const string GsCalMonthName= "gs-cal-month-name";
        public const string GsCalRangeDay= "gs-cal-range-day";
        public const string GsCalRangeMonth= "gs-cal-range-month";
        public const string GsCalDayEmpty= "gs-cal-day-empty";
        public const string GsSn= "gs-sn";
        public const string GsCBox= "gs-c-box";
        public const string GsCiteHeading= "gs-cite-heading";
        public const string GsCiteItem= "gs-cite-item";
        public const string GsCiteItemtarget= "gs-cite-item:target";
        public const string GsCiteList= "gs-cite-list";
        public const string GsSourceItem= "gs-source-item";
        public const string GsSourceItemtarget= "gs-source-item:target";
        public const string GsSourceList= "gs-source-list";
        public const string GsSourceTextTable= "gs-source-text-table";
        public const string GsTag= "gs-tag";
        public const string GsTagGroupInternal= "gs-tag-group-internal";
        public const string RtFtf= "rt-ftf";
        /// <summary>
        /// These two indent names sit apart from the rest of their run, RtFtfInd1, 2 and 4 to 8,
        /// which come further down beside RtFtfInd_Prefix. "rt-ftf-ind-" followed by "3" gives this
        /// value.
        /// </summary>
        public const string RtFtfInd3= "rt-ftf-ind-3";
        public const string RtFtfInd9= "rt-ftf-ind-9";
        /// <summary>
        /// The mfp- names form their own family. "mfp-arrow-", held by MfpArrow_Prefix further
        /// down, followed by "left" or "right" gives MfpArrowLeft and MfpArrowRight. MfpArrow has
        /// no trailing hyphen, so it does not begin with that prefix.
        /// </summary>
        public const string MfpPreloader= "mfp-preloader";
        public const string MfpWrap= "mfp-wrap";
        public const string MfpZoom= "mfp-zoom";
        public const string MfpContent= "mfp-content";
        public const string MfpImg= "mfp-img";
        public const string MfpImageHolder= "mfp-image-holder";
        public const string MfpCloseBtnIn= "mfp-close-btn-in";
        public const string MfpFigure= "mfp-figure";
        public const string MfpBottomBar= "mfp-bottom-bar";
        public const string MfpTitle= "mfp-title";
        public const string MfpCounter= "mfp-counter";
        public const string MfpArrow= "mfp-arrow";
        public const string MfpArrowRight= "mfp-arrow-right";
        public const string MfpArrowLeft= "mfp-arrow-left";
        public const string MfpIframeHolder= "mfp-iframe-holder";
        public const string MfpIframeScaler= "mfp-iframe-scaler";
        public const string MfpClose= "mfp-close";
        public const string MfpLoading= "mfp-loading";
        public const string MfpGallery= "mfp-gallery";
        public const string MfpImgMobile= "mfp-img-mobile";
        public const string MfpAutoCursor= "mfp-auto-cursor";
        public const string MfpContainer= "mfp-container";
        public const string MfpAlignTop= "mfp-align-top";
        public const string MfpAjaxCur= "mfp-ajax-cur";
        public const string MfpArrow_Prefix= "mfp-arrow-";
        public const string MfpBg= "mfp-bg";
        public const string MfpZoomOutCur= "mfp-zoom-out-cur";
        public const string MfpAjaxHolder= "mfp-ajax-holder";
        public const string MfpInlineHolder= "mfp-inline-holder";
        public const string MfpHide= "mfp-hide";
        public const string MfpSReady= "mfp-s-ready";
        public const string MfpSError= "mfp-s-error";
        public const string BingInfobox= "bing-infobox";
        public const string BingInfoboxArrow= "bing-infobox-arrow";
        public const string BingInfoboxClose= "bing-infobox-close";
        public const string BingInfoboxContent= "bing-infobox-content";
        public const string BingInfoboxTitle= "bing-infobox-title";
        public const string BingInfoboxDescription= "bing-infobox-description";
        public const string GsBanner= "gs-banner";
        /// <summary>
        /// Each search-set name adds one segment after "search-set-". The three ssSearch values
        /// below use camel case and an underscore instead, so their spelling follows a different
        /// pattern from the rest of the class.
        /// </summary>
        public const string SearchSet= "search-set";
        public const string SearchSetName= "search-set-name";
        public const string SearchSetPlace= "search-set-place";
        public const string SearchSetYear= "search-set-year";
        public const string SearchSetCloseHelp= "search-set-close-help";
        public const string SearchSetHelp= "search-set-help";
        public const string SearchSetOvum= "search-set-ovum";
        public const string SearchSetMethod= "search-set-method";
        public const string SearchSetNumber= "search-set-number";
        public const string SearchSetShowParents= "search-set-show-parents";
        public const string SearchSetShowSpouse= "search-set-show-spouse";
        public const string SearchSetShowPlace= "search-set-show-place";
        public const string SsSearchresults= "ssSearch_results";
        public const string SsSearchcount= "ssSearch_count";
        public const string SsSearchpages= "ssSearch_pages";
        public const string GsDefloat= "gs-defloat";
        public const string GsPanTable= "gs-pan-table";
        public const string GsPanTd= "gs-pan-td";
        public const string GsPanTh= "gs-pan-th";
        public const string GsPanTdDate= "gs-pan-td-date";
        public const string GsPanTdYear= "gs-pan-td-year";
        public const string GsPanTdAge= "gs-pan-td-age";
        public const string GsPanTdValue= "gs-pan-td-value";
        public const string GsPanTdLabel= "gs-pan-td-label";
        public const string GsPanTdInternal= "gs-pan-td-internal";
        public const string GsPanTdIndex= "gs-pan-td-index";
        public const string GsPanNarrative= "gs-pan-narrative";
        public const string GsPanLi= "gs-pan-li";
        public const string GsPanList= "gs-pan-list";
        /// <summary>
        /// Only the three names after it begin with "gs-pan-align-". "gs-pan-align-" followed by
        /// "center" gives GsPanAlignCenter.
        /// </summary>
        public const string GsPanAlign_Prefix= "gs-pan-align-";
        public const string GsPanAlignLeft= "gs-pan-align-left";
        public const string GsPanAlignCenter= "gs-pan-align-center";
        public const string GsPanAlignRight= "gs-pan-align-right";
        public const string GsFullsizeLink= "gs-fullsize-link";
        /// <summary>
        /// GsPeClearRight, GsPeClearLeft and GsPeClearBoth, declared near the top, are the only
        /// values that begin with this text.
        /// </summary>
        public const string GsPeClear_Prefix= "gs-pe-clear-";
        public const string GsEmbedBefore= "gs-embed-before";
        public const string GsDps= "gs-dps";
        public const string GsDpl= "gs-dpl";
        public const string GsDplt= "gs-dplt";
        public const string GsDpr= "gs-dpr";
        public const string GsDpre= "gs-dpre";
        public const string GsDpf= "gs-dpf";
        /// <summary>
        /// Only the three names after it begin with "gs-item-align-". "gs-item-align-" followed by
        /// "left" gives GsItemAlignLeft.
        /// </summary>
        public const string GsItemAlign_Prefix= "gs-item-align-";
        public const string GsItemAlignCenter= "gs-item-align-center";
        public const string GsItemAlignLeft= "gs-item-align-left";
        public const string GsItemAlignRight= "gs-item-align-right";
        public const string GsChildInd= "gs-child-ind";
        /// <summary>
        /// "gs-family-exhibits-" begins only GsFamilyExhibitsLeft, and "gs-parent-exhibits-" begins
        /// only GsParentExhibitsLeft. "gs-person-exhibits-" begins the inline, list-format, center,
        /// left, right and float person names, including GsPersonExhibitsFloat_Prefix itself.
        /// </summary>
        public const string GsFamilyExhibits_Prefix= "gs-family-exhibits-";
        public const string GsPersonExhibits_Prefix= "gs-person-exhibits-";
        public const string GsParentExhibits_Prefix= "gs-parent-exhibits-";
        public const string GsLop= "gs-lop";
        public const string GsLopId= "gs-lop-id";
        public const string GsLopGender= "gs-lop-gender";
        public const string GsLopDate= "gs-lop-date";
        public const string GsLopAge= "gs-lop-age";
        public const string GsLopYear= "gs-lop-year";
        public const string GsLopNp= "gs-lop-np";
        /// <summary>
        /// The names from here to Iconlegend are single lower-case words with no hyphen. An element
        /// with class "iconplus" therefore does not also carry the class "icon", even though the
        /// text starts with it.
        /// </summary>
        public const string Iconhelp= "iconhelp";
        public const string Icroot= "icroot";
        public const string Iconplus= "iconplus";
        public const string Iconminus= "iconminus";
        public const string Icodd= "icodd";
        public const string Iceven= "iceven";
        public const string Iccontrols= "iccontrols";
        public const string Icbase= "icbase";
        public const string Icon= "icon";
        public const string Iconopen= "iconopen";
        public const string Iconclose= "iconclose";
        public const string Iconlistopen= "iconlistopen";
        public const string Iconlistclose= "iconlistclose";
        public const string Iconprev= "iconprev";
        public const string Iconffwd= "iconffwd";
        public const string Iconfrev= "iconfrev";
        public const string Iconplay= "iconplay";
        public const string Iconpause= "iconpause";
        public const string Iconstop= "iconstop";
        public const string Iconnext= "iconnext";
        public const string Iconrecord= "iconrecord";
        public const string Iconleft= "iconleft";
        public const string Iconright= "iconright";
        public const string Iconup= "iconup";
        public const string Icondown= "icondown";
        public const string Iconlink= "iconlink";
        public const string Iconexcl= "iconexcl";
        public const string Iccolored= "iccolored";
        public const string Iconclosex= "iconclosex";
        public const string Icspouse= "icspouse";
        public const string Iconlegend= "iconlegend";
        public const string RtFtfEmpty= "rt-ftf-empty";
        public const string RtFtfAlignC= "rt-ftf-align-c";
        public const string RtFtfAlignJ= "rt-ftf-align-j";
        public const string RtFtfAlignR= "rt-ftf-align-r";
        /// <summary>
        /// "rt-ftf-ind-" followed by a digit from 1 to 9 gives each indent name, including
        /// RtFtfInd3 and RtFtfInd9 declared higher up. The base RtFtf, "rt-ftf", lacks the trailing
        /// hyphen and so does not begin with this prefix.
        /// </summary>
        public const string RtFtfInd_Prefix= "rt-ftf-ind-";
        public const string RtFtfInd1= "rt-ftf-ind-1";
        public const string RtFtfInd2= "rt-ftf-ind-2";
        public const string RtFtfInd4= "rt-ftf-ind-4";
        public const string RtFtfInd5= "rt-ftf-ind-5";
        public const string RtFtfInd6= "rt-ftf-ind-6";
        public const string RtFtfInd7= "rt-ftf-ind-7";
        public const string RtFtfInd8= "rt-ftf-ind-8";
        /// <summary>
        /// The dv- names come in expandable and collapsible forms, each with a dv-last- variant.
        /// Descendview, Disabled and Hidden among them do not start with "dv-".
        /// </summary>
        public const string DvExpandable= "dv-expandable";
        public const string DvLast= "dv-last";
        public const string DvHitarea= "dv-hitarea";
        public const string DvIcon= "dv-icon";
        public const string Descendview= "descendview";
        public const string DvLastExpandable= "dv-last-expandable";
        public const string Disabled= "disabled";
        public const string DvCollapsible= "dv-collapsible";
        public const string DvLastCollapsible= "dv-last-collapsible";
        public const string DvIconMinus= "dv-icon-minus";
        public const string DvIconPlus= "dv-icon-plus";
        public const string Hidden= "hidden";
        public const string GsFlexBreakRow = "gs-flex-break-row";
        public const string GsContent = "gs-content";
        /// <summary>
        /// "gs-img-pre" begins with GsImg_Prefix like the other image names, though it is declared
        /// apart from them.
        /// </summary>
        public const string GsImgPre = "gs-img-pre";
        public const string SecondSiteTable = "second-site-table";
        public const string SecondSiteCustomIndex = "second-site-custom-index";
    }
}
