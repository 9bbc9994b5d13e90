/*
 * Collects the keys for user-interface text in a single internal static class with no state or
 * methods. Each value is "ui." followed by the kebab-case form of the constant's name, so
 * ButtonSelectAll gives "ui.button-select-all" and MenuTagFilterWizard03 gives
 * "ui.menu-tag-filter-wizard-03". Because the members are const, each string is copied into the
 * calling code at compile time, so a changed value only takes effect in code that is rebuilt.
 * Members are sorted by name, and related text shares a leading word such as Menu, Error, Publish
 * or Making.
 */
namespace PropertyKeys
{
    /// <summary>
    /// Members are in ordinal order, which compares character codes. DataReloadBlocked and
    /// DataReloadConfirm therefore come before DatabaseConverting, because uppercase R sorts before
    /// lowercase b; a culture-aware sort would put Database first. The same rule places
    /// FileVersionNewerThanProgram before FilterGedcom.
    /// </summary>
    internal static class UI
    {
        /// <summary>
        /// Four about-form keys, for the registered-to line, the show-serial item, the title and
        /// the version, all under the "ui.about-form-" prefix.
        /// </summary>
        public const string AboutFormRegisteredTo = "ui.about-form-registered-to";
        public const string AboutFormShowSerial = "ui.about-form-show-serial";
        public const string AboutFormTitle = "ui.about-form-title";
        public const string AboutFormVersion = "ui.about-form-version";
        /// <summary>
        /// Success and failure keys for an asynchronous completion; the pair differs only in its
        /// last word.
        /// </summary>
        public const string AsyncCompleteFailure = "ui.async-complete-failure";
        public const string AsyncCompleteSuccess = "ui.async-complete-success";
        /// <summary>
        /// Nine single-word button keys (abort, cancel, done, help, ignore, no, ok, retry and yes),
        /// plus select-all and select-none.
        /// </summary>
        public const string ButtonAbort = "ui.button-abort";
        public const string ButtonCancel = "ui.button-cancel";
        public const string ButtonDone = "ui.button-done";
        public const string ButtonHelp = "ui.button-help";
        public const string ButtonIgnore = "ui.button-ignore";
        public const string ButtonNo = "ui.button-no";
        public const string ButtonOk = "ui.button-ok";
        public const string ButtonRetry = "ui.button-retry";
        public const string ButtonSelectAll = "ui.button-select-all";
        public const string ButtonSelectNone = "ui.button-select-none";
        public const string ButtonYes = "ui.button-yes";
        /// <summary>
        /// Three version-check keys: one for no update available, and a caption and message pair
        /// for an available update. ErrorCheckVersion further down shares the check-version stem.
        /// </summary>
        public const string CheckVersionNoUpdateAvailable = "ui.check-version-no-update-available";
        public const string CheckVersionUpdateCaption = "ui.check-version-update-caption";
        public const string CheckVersionUpdateMessage = "ui.check-version-update-message";
        /// <summary>
        /// In the color box text, the general and theme palettes each have a label key and a tip
        /// key. The current color, the original color and the editor button have a tip key only.
        /// </summary>
        public const string ColorboxCurrentColorTip = "ui.colorbox-current-color-tip";
        public const string ColorboxEditorButtonTip = "ui.colorbox-editor-button-tip";
        public const string ColorboxGeneralPaletteLabel = "ui.colorbox-general-palette-label";
        public const string ColorboxGeneralPaletteTip = "ui.colorbox-general-palette-tip";
        public const string ColorboxOriginalColorTip = "ui.colorbox-original-color-tip";
        public const string ColorboxThemePaletteLabel = "ui.colorbox-theme-palette-label";
        public const string ColorboxThemePaletteTip = "ui.colorbox-theme-palette-tip";
        public const string CopyingInputFolderContents = "ui.copying-input-folder-contents";
        /// <summary>
        /// Two data-reload keys, blocked and confirm, with two database status keys, converting and
        /// loading, below them.
        /// </summary>
        public const string DataReloadBlocked = "ui.data-reload-blocked";
        public const string DataReloadConfirm = "ui.data-reload-confirm";
        public const string DatabaseConverting = "ui.database-converting";
        public const string DatabaseLoading = "ui.database-loading";
        public const string DatasetFormPrompt = "ui.dataset-form-prompt";
        public const string DatasetFormTitle = "ui.dataset-form-title";
        /// <summary>
        /// Error keys all begin with "ui.error-", so ErrorDataFileError reads
        /// "ui.error-data-file-error", with the word error twice. Eighteen keys make up this run,
        /// from ErrorCheckVersion to ErrorThemeFolderMissing.
        /// </summary>
        public const string ErrorCheckVersion = "ui.error-check-version";
        public const string ErrorDataFileError = "ui.error-data-file-error";
        public const string ErrorDataFileNotFound = "ui.error-data-file-not-found";
        public const string ErrorExternalDocumentSamePath = "ui.error-external-document-same-path";
        public const string ErrorFolderCreationFailed = "ui.error-folder-creation-failed";
        public const string ErrorFolderDeletionFailed = "ui.error-folder-deletion-failed";
        public const string ErrorFolderNotFound = "ui.error-folder-not-found";
        public const string ErrorGedsiteFileNotFound = "ui.error-gedsite-file-not-found";
        public const string ErrorInScript = "ui.error-in-script";
        public const string ErrorInvalidFtpServer = "ui.error-invalid-ftp-server";
        public const string ErrorItemAlreadyExists = "ui.error-item-already-exists";
        public const string ErrorMakingSite = "ui.error-making-site";
        public const string ErrorMakingStyles = "ui.error-making-styles";
        public const string ErrorNotDirectDescendant = "ui.error-not-direct-descendant";
        public const string ErrorNotRelated = "ui.error-not-related";
        public const string ErrorPersonMissing = "ui.error-person-missing";
        public const string ErrorSavingExternalDocument = "ui.error-saving-external-document";
        public const string ErrorThemeFolderMissing = "ui.error-theme-folder-missing";
        public const string ExternalDocumentWindowTitle = "ui.external-document-window-title";
        public const string FileResourceInUse = "ui.file-resource-in-use";
        public const string FileSave = "ui.file-save";
        public const string FileVersionNewerThanProgram = "ui.file-version-newer-than-program";
        /// <summary>
        /// Three filter keys, gedcom, images and include, each ending in a single word.
        /// </summary>
        public const string FilterGedcom = "ui.filter-gedcom";
        public const string FilterImages = "ui.filter-images";
        public const string FilterInclude = "ui.filter-include";
        public const string IdInputLabel = "ui.id-input-label";
        public const string InfoMessageFolderSize = "ui.info-message-folder-size";
        /// <summary>
        /// Item-list keys. Add and edit each also have a window-title key, and delete does not. The
        /// four move keys cover down, left, right and up, listed alphabetically rather than in
        /// pairs of opposites.
        /// </summary>
        public const string ItemsAdd = "ui.items-add";
        public const string ItemsAddWindowTitle = "ui.items-add-window-title";
        public const string ItemsDelete = "ui.items-delete";
        public const string ItemsEdit = "ui.items-edit";
        public const string ItemsEditWindowTitle = "ui.items-edit-window-title";
        public const string ItemsMoveDown = "ui.items-move-down";
        public const string ItemsMoveLeft = "ui.items-move-left";
        public const string ItemsMoveRight = "ui.items-move-right";
        public const string ItemsMoveUp = "ui.items-move-up";
        /// <summary>
        /// License-form keys: four field labels (email address, first name, last name and serial
        /// number) plus the form title.
        /// </summary>
        public const string LicenseFormEmailAddressLabel = "ui.license-form-email-address-label";
        public const string LicenseFormFirstNameLabel = "ui.license-form-first-name-label";
        public const string LicenseFormLastNameLabel = "ui.license-form-last-name-label";
        public const string LicenseFormSerialNumberLabel = "ui.license-form-serial-number-label";
        public const string LicenseFormTitle = "ui.license-form-title";
        /// <summary>
        /// Progress titles are spread through the class by their leading word.
        /// LoadDataFileProgressTitle, MakeSiteProgressTitle, MakeStylesProgressTitle and
        /// PublishProgressTitle are each their own key, and ProgressWindowTitle is a separate,
        /// general one.
        /// </summary>
        public const string LoadDataFileProgressTitle = "ui.load-data-file-progress-title";
        public const string MakeSiteCanceled = "ui.make-site-canceled";
        public const string MakeSiteProgressTitle = "ui.make-site-progress-title";
        public const string MakeStylesProgressTitle = "ui.make-styles-progress-title";
        /// <summary>
        /// An off and on pair for making user pages, differing only in the last word of the key.
        /// </summary>
        public const string MakeUserPagesOff = "ui.make-user-pages-off";
        public const string MakeUserPagesOn = "ui.make-user-pages-on";
        /// <summary>
        /// Making status keys come in singular and plural forms that differ by a trailing s, such
        /// as "ui.making-person-page" and "ui.making-person-pages". The surname index has only the
        /// singular form, so adding an s to that name gives no constant.
        /// </summary>
        public const string MakingCss = "ui.making-css";
        public const string MakingGendexFile = "ui.making-gendex-file";
        public const string MakingGenericItem = "ui.making-generic-item";
        public const string MakingNameIndexPage = "ui.making-name-index-page";
        public const string MakingNameIndexPages = "ui.making-name-index-pages";
        public const string MakingPageItems = "ui.making-page-items";
        public const string MakingPersonPage = "ui.making-person-page";
        public const string MakingPersonPages = "ui.making-person-pages";
        public const string MakingSourcePage = "ui.making-source-page";
        public const string MakingSourcePages = "ui.making-source-pages";
        public const string MakingSurnameIndexPage = "ui.making-surname-index-page";
        public const string MakingUserPage = "ui.making-user-page";
        public const string MakingUserPages = "ui.making-user-pages";
        public const string MapEditorWindowTitle = "ui.map-editor-window-title";
        public const string MapPreviewWindowTitle = "ui.map-preview-window-title";
        /// <summary>
        /// Each top-level menu has its own member, followed by its entries, whose names extend the
        /// menu's name. MenuFile gives "ui.menu-file" and MenuFileOpen gives "ui.menu-file-open",
        /// so the entries of one menu sort together directly after the menu key.
        /// </summary>
        public const string MenuCustomize = "ui.menu-customize";
        public const string MenuCustomizeButtonFont = "ui.menu-customize-button-font";
        public const string MenuCustomizeColor = "ui.menu-customize-color";
        public const string MenuCustomizeLabelFont = "ui.menu-customize-label-font";
        public const string MenuCustomizeTextFont = "ui.menu-customize-text-font";
        public const string MenuCustomizeWindowMode = "ui.menu-customize-window-mode";
        public const string MenuEdit = "ui.menu-edit";
        public const string MenuEditCopy = "ui.menu-edit-copy";
        public const string MenuEditCopyUserStyle = "ui.menu-edit-copy-user-style";
        public const string MenuEditCut = "ui.menu-edit-cut";
        public const string MenuEditDelete = "ui.menu-edit-delete";
        public const string MenuEditFind = "ui.menu-edit-find";
        public const string MenuEditFindAgain = "ui.menu-edit-find-again";
        public const string MenuEditOpenEditor = "ui.menu-edit-open-editor";
        public const string MenuEditOpenEditorAlternate = "ui.menu-edit-open-editor-alternate";
        public const string MenuEditPaste = "ui.menu-edit-paste";
        public const string MenuEditPasteUserStyle = "ui.menu-edit-paste-user-style";
        public const string MenuEditPreferences = "ui.menu-edit-preferences";
        public const string MenuEditRedo = "ui.menu-edit-redo";
        public const string MenuEditRestoreDefault = "ui.menu-edit-restore-default";
        public const string MenuEditSelectAll = "ui.menu-edit-select-all";
        /// <summary>
        /// The strings entry has a parent key and three scoped entries: global, local and system.
        /// The tag-types entry below uses the same three scopes, so the two sets differ only in the
        /// word strings or tag-types.
        /// </summary>
        public const string MenuEditStrings = "ui.menu-edit-strings";
        public const string MenuEditStringsGlobal = "ui.menu-edit-strings-global";
        public const string MenuEditStringsLocal = "ui.menu-edit-strings-local";
        public const string MenuEditStringsSystem = "ui.menu-edit-strings-system";
        public const string MenuEditTagTypes = "ui.menu-edit-tag-types";
        public const string MenuEditTagTypesGlobal = "ui.menu-edit-tag-types-global";
        public const string MenuEditTagTypesLocal = "ui.menu-edit-tag-types-local";
        public const string MenuEditTagTypesSystem = "ui.menu-edit-tag-types-system";
        public const string MenuEditUndo = "ui.menu-edit-undo";
        public const string MenuExplain = "ui.menu-explain";
        public const string MenuFhh = "ui.menu-fhh";
        public const string MenuFhhPublish = "ui.menu-fhh-publish";
        public const string MenuFile = "ui.menu-file";
        public const string MenuFileBrowseSite = "ui.menu-file-browse-site";
        public const string MenuFileCancelChanges = "ui.menu-file-cancel-changes";
        public const string MenuFileClose = "ui.menu-file-close";
        public const string MenuFileExit = "ui.menu-file-exit";
        public const string MenuFileMakeCss = "ui.menu-file-make-css";
        public const string MenuFileMakeSite = "ui.menu-file-make-site";
        public const string MenuFileNew = "ui.menu-file-new";
        public const string MenuFileNewLanguage = "ui.menu-file-new-language";
        public const string MenuFileOpen = "ui.menu-file-open";
        public const string MenuFilePrint = "ui.menu-file-print";
        public const string MenuFilePrintPreview = "ui.menu-file-print-preview";
        public const string MenuFileRecent = "ui.menu-file-recent";
        public const string MenuFileReloadDataFile = "ui.menu-file-reload-data-file";
        public const string MenuFileSave = "ui.menu-file-save";
        public const string MenuFileSaveAndClose = "ui.menu-file-save-and-close";
        public const string MenuFileSaveAs = "ui.menu-file-save-as";
        public const string MenuHelp = "ui.menu-help";
        public const string MenuHelpAbout = "ui.menu-help-about";
        public const string MenuHelpCurrent = "ui.menu-help-current";
        public const string MenuHelpNewVersion = "ui.menu-help-new-version";
        public const string MenuInputFolder = "ui.menu-input-folder";
        public const string MenuInputFolderExplore = "ui.menu-input-folder-explore";
        public const string MenuLanguage = "ui.menu-language";
        /// <summary>
        /// Four log entries under the logs menu: application, gedcom, publish and sdf-convert.
        /// </summary>
        public const string MenuLogs = "ui.menu-logs";
        public const string MenuLogsApplication = "ui.menu-logs-application";
        public const string MenuLogsGedcom = "ui.menu-logs-gedcom";
        public const string MenuLogsPublish = "ui.menu-logs-publish";
        public const string MenuLogsSdfConvert = "ui.menu-logs-sdf-convert";
        public const string MenuMapEditor = "ui.menu-map-editor";
        public const string MenuMapEditorEdit = "ui.menu-map-editor-edit";
        public const string MenuMapEditorView = "ui.menu-map-editor-view";
        public const string MenuOutputFolder = "ui.menu-output-folder";
        public const string MenuOutputFolderExplore = "ui.menu-output-folder-explore";
        public const string MenuOutputFolderShowSize = "ui.menu-output-folder-show-size";
        public const string MenuRecordBrowser = "ui.menu-record-browser";
        public const string MenuSentence = "ui.menu-sentence";
        public const string MenuSentenceGetSentence = "ui.menu-sentence-get-sentence";
        public const string MenuSentenceTest = "ui.menu-sentence-test";
        public const string MenuTagFilterWizard = "ui.menu-tag-filter-wizard";
        /// <summary>
        /// The four wizard entries carry a two-digit, zero-padded number after a hyphen, so entry 1
        /// is "ui.menu-tag-filter-wizard-01". A key built from the unpadded number, such as
        /// "ui.menu-tag-filter-wizard-1", names no constant here.
        /// </summary>
        public const string MenuTagFilterWizard01 = "ui.menu-tag-filter-wizard-01";
        public const string MenuTagFilterWizard02 = "ui.menu-tag-filter-wizard-02";
        public const string MenuTagFilterWizard03 = "ui.menu-tag-filter-wizard-03";
        public const string MenuTagFilterWizard04 = "ui.menu-tag-filter-wizard-04";
        public const string MenuUtilities = "ui.menu-utilities";
        public const string MenuView = "ui.menu-view";
        public const string MenuViewShowAttributes = "ui.menu-view-show-attributes";
        public const string MenuViewShowCitations = "ui.menu-view-show-citations";
        public const string MenuWizards = "ui.menu-wizards";
        public const string NoHelpPage = "ui.no-help-page";
        /// <summary>
        /// Picklist keys: four column labels (birth, death, id and name), a name-filter label and
        /// the window title.
        /// </summary>
        public const string PicklistBirthColumnLabel = "ui.picklist-birth-column-label";
        public const string PicklistDeathColumnLabel = "ui.picklist-death-column-label";
        public const string PicklistIdColumnLabel = "ui.picklist-id-column-label";
        public const string PicklistNameColumnLabel = "ui.picklist-name-column-label";
        public const string PicklistNameFilterLabel = "ui.picklist-name-filter-label";
        public const string PicklistWindowTitle = "ui.picklist-window-title";
        public const string ProgressWindowTitle = "ui.progress-window-title";
        public const string PromptFindTarget = "ui.prompt-find-target";
        public const string PromptFormTitle = "ui.prompt-form-title";
        public const string PropertyEditorSaveChanges = "ui.property-editor-save-changes";
        /// <summary>
        /// Publish keys start with status steps such as checking for unused files, creating an
        /// archive, logging in and uploading. PublishErrorPublishingSite is a failure key that
        /// ordinal order places among those steps. The seven UnableTo keys further down hold the
        /// other failures: creating a remote directory, creating a server job, logging in, removing
        /// a remote directory, removing a remote file, setting the current directory and uploading
        /// a file.
        /// </summary>
        public const string PublishCheckingForUnusedFiles = "ui.publish-checking-for-unused-files";
        public const string PublishCompletedPublishSteps = "ui.publish-completed-publish-steps";
        public const string PublishConfirm = "ui.publish-confirm";
        public const string PublishCreatingArchiveFile = "ui.publish-creating-archive-file";
        public const string PublishCreatingArchiveJob = "ui.publish-creating-archive-job";
        public const string PublishErrorPublishingSite = "ui.publish-error-publishing-site";
        public const string PublishLoggingIn = "ui.publish-logging-in";
        public const string PublishProgressTitle = "ui.publish-progress-title";
        public const string PublishRemovingUnusedFile = "ui.publish-removing-unused-file";
        public const string PublishUnableToCreateRemoteDirectory = "ui.publish-unable-to-create-remote-directory";
        public const string PublishUnableToCreateServerJob = "ui.publish-unable-to-create-server-job";
        public const string PublishUnableToLogin = "ui.publish-unable-to-login";
        public const string PublishUnableToRemoveRemoteDirectory = "ui.publish-unable-to-remove-remote-directory";
        public const string PublishUnableToRemoveRemoteFile = "ui.publish-unable-to-remove-remote-file";
        public const string PublishUnableToSetCurrentDirectory = "ui.publish-unable-to-set-current-directory";
        public const string PublishUnableToUploadFile = "ui.publish-unable-to-upload-file";
        public const string PublishUploadingFile = "ui.publish-uploading-file";
        public const string PublishUploadingFolder = "ui.publish-uploading-folder";
        public const string RecordBrowserWindowTitle = "ui.record-browser-window-title";
        public const string ResetButtonLabel = "ui.reset-button-label";
        /// <summary>
        /// Sentence keys split into four error kinds (formatting, parsing, unbalanced characters
        /// and unsupported feature) and four window keys (output, sentence, tags list and title).
        /// </summary>
        public const string SentenceErrorFormatting = "ui.sentence-error-formatting";
        public const string SentenceErrorParsing = "ui.sentence-error-parsing";
        public const string SentenceErrorUnbalancedCharacters = "ui.sentence-error-unbalanced-characters";
        public const string SentenceErrorUnsupportedFeature = "ui.sentence-error-unsupported-feature";
        public const string SentenceWindowOutput = "ui.sentence-window-output";
        public const string SentenceWindowSentence = "ui.sentence-window-sentence";
        public const string SentenceWindowTagsList = "ui.sentence-window-tags-list";
        public const string SentenceWindowTitle = "ui.sentence-window-title";
        /// <summary>
        /// Severity codes appear alphabetically as error, info, warn, which is not their order of
        /// severity.
        /// </summary>
        public const string SeverityCodeError = "ui.severity-code-error";
        public const string SeverityCodeInfo = "ui.severity-code-info";
        public const string SeverityCodeWarn = "ui.severity-code-warn";
        public const string StepTitleFormat = "ui.step-title-format";
        public const string TextEditorTitle = "ui.text-editor-title";
        public const string TranslateSaveLanguageFile = "ui.translate-save-language-file";
        /// <summary>
        /// The upgrade query form has a message key and a title key, the same split used by the
        /// check-version update caption and message.
        /// </summary>
        public const string UpgradeQueryFormMessage = "ui.upgrade-query-form-message";
        public const string UpgradeQueryFormTitle = "ui.upgrade-query-form-title";
        /// <summary>
        /// This is the last key under ordinal order. A new key with a later leading word, such as
        /// Window, would go after it, since "Wa" sorts before "Wi".
        /// </summary>
        public const string WarnCannotDeleteOutputFolder = "ui.warn-cannot-delete-output-folder";
    }
}
