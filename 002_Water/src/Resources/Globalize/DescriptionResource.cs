/*
 * Strongly typed wrapper over an embedded resource table whose keys match the property names one
 * for one. Every property reads ResourceManager, which builds its manager on first use, and passes
 * the shared resourceCulture, so one Culture assignment redirects all later reads from any caller.
 * Nothing is cached here: each read performs a fresh GetString and relies on the manager's own
 * per-culture resource set caching. A key that is missing from every culture in the fallback chain
 * yields null rather than an exception, so callers must tolerate null text.
 */
namespace Water.Resources.Globalize {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DescriptionResource {
        
        /// <summary>
        /// Filled lazily by the ResourceManager getter. It is separate from the field in
        /// CategoryResource because each class reads its own base name.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Stays null unless Culture is set. With null, GetString uses the current thread's
        /// CurrentUICulture on each read, so a per-request culture change takes effect without
        /// touching this field.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DescriptionResource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Uses a reference check, so no overloaded equality operator affects the lazy
                // creation. Without a lock, concurrent first reads may each build a manager, and
                // the last assignment wins.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Looks for "Water.Resources.Globalize.DescriptionResource.resources" in the
                    // assembly that defines this type. After a rename of the namespace or resx,
                    // the manager is still created, and the first lookup throws
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Water.Resources.Globalize.DescriptionResource", typeof(DescriptionResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // The setter is static, so a value assigned for one request or thread is seen by
                // every other caller until it is assigned again.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// The key is the full property name including the Accordion_ prefix and underscore. The
        /// resource entry must match character for character because lookups are case-sensitive.
        /// </summary>
        internal static string Accordion_LeafNavigateUrlFormatString {
            get {
                return ResourceManager.GetString("Accordion_LeafNavigateUrlFormatString", resourceCulture);
            }
        }

        /// <summary>
        /// Differs from Accordion_TextFormatString only by "Leaf". The two are separate entries,
        /// and a culture file lacking one falls back to the neutral value for that one alone.
        /// </summary>
        internal static string Accordion_LeafTextFormatString {
            get {
                return ResourceManager.GetString("Accordion_LeafTextFormatString", resourceCulture);
            }
        }

        /// <summary>
        /// Returns null if neither the selected culture, nor any parent culture, nor the neutral
        /// table defines this key.
        /// </summary>
        internal static string Accordion_NavigateUrlFormatString {
            get {
                return ResourceManager.GetString("Accordion_NavigateUrlFormatString", resourceCulture);
            }
        }

        /// <summary>
        /// Read fresh on every access; this class never memoizes the string.
        /// </summary>
        internal static string Accordion_TextFormatString {
            get {
                return ResourceManager.GetString("Accordion_TextFormatString", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "AllowTargetInBlank" under resourceCulture, or under the thread UI culture when
        /// that field is null.
        /// </summary>
        internal static string AllowTargetInBlank {
            get {
                return ResourceManager.GetString("AllowTargetInBlank", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the "AutoFill" entry. GetString throws InvalidOperationException if that entry
        /// is stored as a non-string object.
        /// </summary>
        internal static string AutoFill {
            get {
                return ResourceManager.GetString("AutoFill", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up "AutoQuery" for the shared culture.
        /// </summary>
        internal static string AutoQuery {
            get {
                return ResourceManager.GetString("AutoQuery", resourceCulture);
            }
        }

        /// <summary>
        /// The key is spelled with a capital B in "CallBack", and the case-sensitive lookup
        /// requires the same spelling in the resource file.
        /// </summary>
        internal static string AutoUpdatedAfterCallBack {
            get {
                return ResourceManager.GetString("AutoUpdatedAfterCallBack", resourceCulture);
            }
        }

        /// <summary>
        /// The Button_ keys keep lower-case suffixes such as "cancel", "ok" and "save", which the
        /// resource names must copy exactly.
        /// </summary>
        internal static string Button_cancel {
            get {
                return ResourceManager.GetString("Button_cancel", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Button_not_format" with both underscores included.
        /// </summary>
        internal static string Button_not_format {
            get {
                return ResourceManager.GetString("Button_not_format", resourceCulture);
            }
        }

        /// <summary>
        /// Same pattern; "Button_ok" and "Button_OK" would be different keys.
        /// </summary>
        internal static string Button_ok {
            get {
                return ResourceManager.GetString("Button_ok", resourceCulture);
            }
        }

        internal static string Button_save {
            get {
                return ResourceManager.GetString("Button_save", resourceCulture);
            }
        }

        /// <summary>
        /// A distinct key from ButtonDefaultMode, and each resolves independently.
        /// </summary>
        internal static string ButtonCount {
            get {
                return ResourceManager.GetString("ButtonCount", resourceCulture);
            }
        }

        /// <summary>
        /// Shares the "DefaultMode" suffix with a separate entry further down; the two lookups
        /// never fall back to each other.
        /// </summary>
        internal static string ButtonDefaultMode {
            get {
                return ResourceManager.GetString("ButtonDefaultMode", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the "CacheLength" text through the shared manager.
        /// </summary>
        internal static string CacheLength {
            get {
                return ResourceManager.GetString("CacheLength", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "CallBackTargets"; a missing key yields null.
        /// </summary>
        internal static string CallBackTargets {
            get {
                return ResourceManager.GetString("CallBackTargets", resourceCulture);
            }
        }

        /// <summary>
        /// The four Can* keys form parallel entries, and each needs its own resource row.
        /// </summary>
        internal static string CanDelete {
            get {
                return ResourceManager.GetString("CanDelete", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "CanInsert".
        /// </summary>
        internal static string CanInsert {
            get {
                return ResourceManager.GetString("CanInsert", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "CanSelect".
        /// </summary>
        internal static string CanSelect {
            get {
                return ResourceManager.GetString("CanSelect", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "CanUpdate".
        /// </summary>
        internal static string CanUpdate {
            get {
                return ResourceManager.GetString("CanUpdate", resourceCulture);
            }
        }

        /// <summary>
        /// The key keeps its underscore, "Category_Styles". This class reads it from its own table,
        /// independent of CategoryResource.
        /// </summary>
        internal static string Category_Styles {
            get {
                return ResourceManager.GetString("Category_Styles", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "ChangeMonth" under resourceCulture.
        /// </summary>
        internal static string ChangeMonth {
            get {
                return ResourceManager.GetString("ChangeMonth", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "ChangeYear" under resourceCulture.
        /// </summary>
        internal static string ChangeYear {
            get {
                return ResourceManager.GetString("ChangeYear", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the "Click" entry, or null when no culture defines it.
        /// </summary>
        internal static string Click {
            get {
                return ResourceManager.GetString("Click", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Closeable" exactly as spelled.
        /// </summary>
        internal static string Closeable {
            get {
                return ResourceManager.GetString("Closeable", resourceCulture);
            }
        }

        /// <summary>
        /// Odd key names such as "CoefAttDock" are looked up verbatim, with no mapping layer.
        /// </summary>
        internal static string CoefAttDock {
            get {
                return ResourceManager.GetString("CoefAttDock", resourceCulture);
            }
        }

        /// <summary>
        /// "Col" and "Columns" are unrelated keys, and no prefix matching occurs.
        /// </summary>
        internal static string Col {
            get {
                return ResourceManager.GetString("Col", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "ColSpan" with a capital S.
        /// </summary>
        internal static string ColSpan {
            get {
                return ResourceManager.GetString("ColSpan", resourceCulture);
            }
        }

        internal static string Columns {
            get {
                return ResourceManager.GetString("Columns", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Command".
        /// </summary>
        internal static string Command {
            get {
                return ResourceManager.GetString("Command", resourceCulture);
            }
        }

        /// <summary>
        /// A separate key from DefaultConfirmText, so a missing entry returns null instead of the
        /// default's text.
        /// </summary>
        internal static string ConfirmText {
            get {
                return ResourceManager.GetString("ConfirmText", resourceCulture);
            }
        }

        internal static string ContainStyle {
            get {
                return ResourceManager.GetString("ContainStyle", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "DataIDField"; ID is in upper case here.
        /// </summary>
        internal static string DataIDField {
            get {
                return ResourceManager.GetString("DataIDField", resourceCulture);
            }
        }

        internal static string DataKey {
            get {
                return ResourceManager.GetString("DataKey", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "DataParentIDField", matching the casing of DataIDField.
        /// </summary>
        internal static string DataParentIDField {
            get {
                return ResourceManager.GetString("DataParentIDField", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "DefaultConfirmText".
        /// </summary>
        internal static string DefaultConfirmText {
            get {
                return ResourceManager.GetString("DefaultConfirmText", resourceCulture);
            }
        }

        internal static string DefaultMode {
            get {
                return ResourceManager.GetString("DefaultMode", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Delay" for the shared culture.
        /// </summary>
        internal static string Delay {
            get {
                return ResourceManager.GetString("Delay", resourceCulture);
            }
        }

        /// <summary>
        /// Key uses "Id", not "ID". Keep that casing in the resource file, as lookups are
        /// case-sensitive.
        /// </summary>
        internal static string DialogId {
            get {
                return ResourceManager.GetString("DialogId", resourceCulture);
            }
        }

        internal static string DisplayContain {
            get {
                return ResourceManager.GetString("DisplayContain", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves the long key "DisplayDuringCallBackTextControls" as one unit.
        /// </summary>
        internal static string DisplayDuringCallBackTextControls {
            get {
                return ResourceManager.GetString("DisplayDuringCallBackTextControls", resourceCulture);
            }
        }

        internal static string DisplayGridBorder {
            get {
                return ResourceManager.GetString("DisplayGridBorder", resourceCulture);
            }
        }

        internal static string DisplayModel {
            get {
                return ResourceManager.GetString("DisplayModel", resourceCulture);
            }
        }

        /// <summary>
        /// Another *AttDock key read verbatim; its text depends on resourceCulture.
        /// </summary>
        internal static string DistAttDock {
            get {
                return ResourceManager.GetString("DistAttDock", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Dock".
        /// </summary>
        internal static string Dock {
            get {
                return ResourceManager.GetString("Dock", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Duration".
        /// </summary>
        internal static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "DuringCallBackText", which is separate from the Display-prefixed key above.
        /// </summary>
        internal static string DuringCallBackText {
            get {
                return ResourceManager.GetString("DuringCallBackText", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "EnableModelValidation".
        /// </summary>
        internal static string EnableModelValidation {
            get {
                return ResourceManager.GetString("EnableModelValidation", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "ExtraParams".
        /// </summary>
        internal static string ExtraParams {
            get {
                return ResourceManager.GetString("ExtraParams", resourceCulture);
            }
        }

        /// <summary>
        /// "Footer" and "Header" are independent entries.
        /// </summary>
        internal static string Footer {
            get {
                return ResourceManager.GetString("Footer", resourceCulture);
            }
        }

        /// <summary>
        /// The Format* keys are three separate lookups, and none falls back to another.
        /// </summary>
        internal static string FormatItem {
            get {
                return ResourceManager.GetString("FormatItem", resourceCulture);
            }
        }

        internal static string FormatMatch {
            get {
                return ResourceManager.GetString("FormatMatch", resourceCulture);
            }
        }

        internal static string FormatResult {
            get {
                return ResourceManager.GetString("FormatResult", resourceCulture);
            }
        }

        /// <summary>
        /// "GridHeight" and "GridWidth" resolve separately, and each may be null on its own.
        /// </summary>
        internal static string GridHeight {
            get {
                return ResourceManager.GetString("GridHeight", resourceCulture);
            }
        }

        internal static string GridWidth {
            get {
                return ResourceManager.GetString("GridWidth", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "GroupField".
        /// </summary>
        internal static string GroupField {
            get {
                return ResourceManager.GetString("GroupField", resourceCulture);
            }
        }

        internal static string Header {
            get {
                return ResourceManager.GetString("Header", resourceCulture);
            }
        }

        /// <summary>
        /// Key begins "HidBar" as spelled; it is not expanded or corrected.
        /// </summary>
        internal static string HidBarImageUrl {
            get {
                return ResourceManager.GetString("HidBarImageUrl", resourceCulture);
            }
        }

        internal static string HidBarText {
            get {
                return ResourceManager.GetString("HidBarText", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Highlight".
        /// </summary>
        internal static string Highlight {
            get {
                return ResourceManager.GetString("Highlight", resourceCulture);
            }
        }

        /// <summary>
        /// A different key from IconMaxSide and IconMinSide.
        /// </summary>
        internal static string Icon {
            get {
                return ResourceManager.GetString("Icon", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "IconMaxSide".
        /// </summary>
        internal static string IconMaxSide {
            get {
                return ResourceManager.GetString("IconMaxSide", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "IconMinSide".
        /// </summary>
        internal static string IconMinSide {
            get {
                return ResourceManager.GetString("IconMinSide", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "IsCallBack".
        /// </summary>
        internal static string IsCallBack {
            get {
                return ResourceManager.GetString("IsCallBack", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "IsConfirm".
        /// </summary>
        internal static string IsConfirm {
            get {
                return ResourceManager.GetString("IsConfirm", resourceCulture);
            }
        }

        /// <summary>
        /// The key is "IsDiaplayBackground", spelled exactly so. Correcting only one side makes
        /// this return null.
        /// </summary>
        internal static string IsDiaplayBackground {
            get {
                return ResourceManager.GetString("IsDiaplayBackground", resourceCulture);
            }
        }

        /// <summary>
        /// The IsDisplay*Border keys are three distinct entries.
        /// </summary>
        internal static string IsDisplayBorder {
            get {
                return ResourceManager.GetString("IsDisplayBorder", resourceCulture);
            }
        }

        internal static string IsDisplayBottomBorder {
            get {
                return ResourceManager.GetString("IsDisplayBottomBorder", resourceCulture);
            }
        }

        internal static string IsDisplayTopBorder {
            get {
                return ResourceManager.GetString("IsDisplayTopBorder", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "IsLeafField".
        /// </summary>
        internal static string IsLeafField {
            get {
                return ResourceManager.GetString("IsLeafField", resourceCulture);
            }
        }

        /// <summary>
        /// The Match* keys each need their own row.
        /// </summary>
        internal static string MatchCase {
            get {
                return ResourceManager.GetString("MatchCase", resourceCulture);
            }
        }

        internal static string MatchContains {
            get {
                return ResourceManager.GetString("MatchContains", resourceCulture);
            }
        }

        internal static string MatchSubset {
            get {
                return ResourceManager.GetString("MatchSubset", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "MatrixColumnField".
        /// </summary>
        internal static string MatrixColumnField {
            get {
                return ResourceManager.GetString("MatrixColumnField", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Max".
        /// </summary>
        internal static string Max {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "MinChars".
        /// </summary>
        internal static string MinChars {
            get {
                return ResourceManager.GetString("MinChars", resourceCulture);
            }
        }

        /// <summary>
        /// "MinHeight" and "MinWidth" resolve independently.
        /// </summary>
        internal static string MinHeight {
            get {
                return ResourceManager.GetString("MinHeight", resourceCulture);
            }
        }

        internal static string MinWidth {
            get {
                return ResourceManager.GetString("MinWidth", resourceCulture);
            }
        }

        /// <summary>
        /// "Multiple" and "MultipleSeparator" are unrelated keys despite the shared prefix.
        /// </summary>
        internal static string Multiple {
            get {
                return ResourceManager.GetString("Multiple", resourceCulture);
            }
        }

        internal static string MultipleSeparator {
            get {
                return ResourceManager.GetString("MultipleSeparator", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "MustMatch".
        /// </summary>
        internal static string MustMatch {
            get {
                return ResourceManager.GetString("MustMatch", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "NavigateUrl", which is separate from the Accordion_ variants.
        /// </summary>
        internal static string NavigateUrl {
            get {
                return ResourceManager.GetString("NavigateUrl", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "NumberOfMonths".
        /// </summary>
        internal static string NumberOfMonths {
            get {
                return ResourceManager.GetString("NumberOfMonths", resourceCulture);
            }
        }

        /// <summary>
        /// The On* keys are looked up by their full names.
        /// </summary>
        internal static string OnChangeMonthYear {
            get {
                return ResourceManager.GetString("OnChangeMonthYear", resourceCulture);
            }
        }

        internal static string OnClose {
            get {
                return ResourceManager.GetString("OnClose", resourceCulture);
            }
        }

        /// <summary>
        /// "OnlyIcon" and "OnlyLayout" are separate entries.
        /// </summary>
        internal static string OnlyIcon {
            get {
                return ResourceManager.GetString("OnlyIcon", resourceCulture);
            }
        }

        internal static string OnlyLayout {
            get {
                return ResourceManager.GetString("OnlyLayout", resourceCulture);
            }
        }

        internal static string OnQuerying {
            get {
                return ResourceManager.GetString("OnQuerying", resourceCulture);
            }
        }

        internal static string OnSelect {
            get {
                return ResourceManager.GetString("OnSelect", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "OtherAttribute".
        /// </summary>
        internal static string OtherAttribute {
            get {
                return ResourceManager.GetString("OtherAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "PackageType".
        /// </summary>
        internal static string PackageType {
            get {
                return ResourceManager.GetString("PackageType", resourceCulture);
            }
        }

        /// <summary>
        /// "PageControlId" and "PagerControlID" differ in both spelling and Id casing, so they are
        /// two unrelated keys.
        /// </summary>
        internal static string PageControlId {
            get {
                return ResourceManager.GetString("PageControlId", resourceCulture);
            }
        }

        internal static string PagerControlID {
            get {
                return ResourceManager.GetString("PagerControlID", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "PopupControlId", with "Id" in mixed case.
        /// </summary>
        internal static string PopupControlId {
            get {
                return ResourceManager.GetString("PopupControlId", resourceCulture);
            }
        }

        /// <summary>
        /// Reads "Prompt" from this table. The "PROMPT" in CategoryResource lives in a different
        /// resource set, so they never clash.
        /// </summary>
        internal static string Prompt {
            get {
                return ResourceManager.GetString("Prompt", resourceCulture);
            }
        }

        /// <summary>
        /// The key is "Promptabel" as spelled, and it is looked up unchanged.
        /// </summary>
        internal static string Promptabel {
            get {
                return ResourceManager.GetString("Promptabel", resourceCulture);
            }
        }

        /// <summary>
        /// Uses "ID" in upper case, unlike PopupControlId.
        /// </summary>
        internal static string QueryControlID {
            get {
                return ResourceManager.GetString("QueryControlID", resourceCulture);
            }
        }

        /// <summary>
        /// The Query* keys each resolve on their own.
        /// </summary>
        internal static string QueryExpression {
            get {
                return ResourceManager.GetString("QueryExpression", resourceCulture);
            }
        }

        internal static string QueryField {
            get {
                return ResourceManager.GetString("QueryField", resourceCulture);
            }
        }

        internal static string QueryOperator {
            get {
                return ResourceManager.GetString("QueryOperator", resourceCulture);
            }
        }

        internal static string QueryProperty {
            get {
                return ResourceManager.GetString("QueryProperty", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "RenderMode".
        /// </summary>
        internal static string RenderMode {
            get {
                return ResourceManager.GetString("RenderMode", resourceCulture);
            }
        }

        /// <summary>
        /// The Repeat* keys are three separate lookups.
        /// </summary>
        internal static string RepeatColumns {
            get {
                return ResourceManager.GetString("RepeatColumns", resourceCulture);
            }
        }

        internal static string RepeatDirection {
            get {
                return ResourceManager.GetString("RepeatDirection", resourceCulture);
            }
        }

        internal static string RepeatLayout {
            get {
                return ResourceManager.GetString("RepeatLayout", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Resizable".
        /// </summary>
        internal static string Resizable {
            get {
                return ResourceManager.GetString("Resizable", resourceCulture);
            }
        }

        /// <summary>
        /// Keeps the lower-case "_title" suffix in the key.
        /// </summary>
        internal static string RichTextEditorForm_title {
            get {
                return ResourceManager.GetString("RichTextEditorForm_title", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "RootParentID".
        /// </summary>
        internal static string RootParentID {
            get {
                return ResourceManager.GetString("RootParentID", resourceCulture);
            }
        }

        /// <summary>
        /// "Row" and "RowSpan" are distinct keys.
        /// </summary>
        internal static string Row {
            get {
                return ResourceManager.GetString("Row", resourceCulture);
            }
        }

        internal static string RowSpan {
            get {
                return ResourceManager.GetString("RowSpan", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Scroll", which is different from the "scrollHeight" key below.
        /// </summary>
        internal static string Scroll {
            get {
                return ResourceManager.GetString("Scroll", resourceCulture);
            }
        }

        /// <summary>
        /// The key starts with a lower-case s. "ScrollHeight" would not be found, and the property
        /// would return null.
        /// </summary>
        internal static string scrollHeight {
            get {
                return ResourceManager.GetString("scrollHeight", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "SelectFirst".
        /// </summary>
        internal static string SelectFirst {
            get {
                return ResourceManager.GetString("SelectFirst", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "SheetTitle".
        /// </summary>
        internal static string SheetTitle {
            get {
                return ResourceManager.GetString("SheetTitle", resourceCulture);
            }
        }

        /// <summary>
        /// The Show* keys each need their own entry.
        /// </summary>
        internal static string ShowButtonPanel {
            get {
                return ResourceManager.GetString("ShowButtonPanel", resourceCulture);
            }
        }

        internal static string ShowCurrentAtPos {
            get {
                return ResourceManager.GetString("ShowCurrentAtPos", resourceCulture);
            }
        }

        internal static string ShowOtherMonths {
            get {
                return ResourceManager.GetString("ShowOtherMonths", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Src".
        /// </summary>
        internal static string Src {
            get {
                return ResourceManager.GetString("Src", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "SummaryType".
        /// </summary>
        internal static string SummaryType {
            get {
                return ResourceManager.GetString("SummaryType", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Template".
        /// </summary>
        internal static string Template {
            get {
                return ResourceManager.GetString("Template", resourceCulture);
            }
        }

        /// <summary>
        /// "Title" is not a prefix match for the Title* keys that follow.
        /// </summary>
        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        /// <summary>
        /// The TitleBar* and Title*Url keys are separate pairs.
        /// </summary>
        internal static string TitleBarImageUrl {
            get {
                return ResourceManager.GetString("TitleBarImageUrl", resourceCulture);
            }
        }

        internal static string TitleBarText {
            get {
                return ResourceManager.GetString("TitleBarText", resourceCulture);
            }
        }

        internal static string TitleImageUrl {
            get {
                return ResourceManager.GetString("TitleImageUrl", resourceCulture);
            }
        }

        internal static string TitleText {
            get {
                return ResourceManager.GetString("TitleText", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "TitleTextPrompt", which is independent of "TitleText".
        /// </summary>
        internal static string TitleTextPrompt {
            get {
                return ResourceManager.GetString("TitleTextPrompt", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "TypeName".
        /// </summary>
        internal static string TypeName {
            get {
                return ResourceManager.GetString("TypeName", resourceCulture);
            }
        }

        /// <summary>
        /// Key spelled "Valign" with a lower-case a.
        /// </summary>
        internal static string Valign {
            get {
                return ResourceManager.GetString("Valign", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "ValueField".
        /// </summary>
        internal static string ValueField {
            get {
                return ResourceManager.GetString("ValueField", resourceCulture);
            }
        }

        /// <summary>
        /// The key "VeloOutDock" is looked up verbatim.
        /// </summary>
        internal static string VeloOutDock {
            get {
                return ResourceManager.GetString("VeloOutDock", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "Width".
        /// </summary>
        internal static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "YearRange".
        /// </summary>
        internal static string YearRange {
            get {
                return ResourceManager.GetString("YearRange", resourceCulture);
            }
        }

        /// <summary>
        /// The key is "Zoomabel" as spelled; keep it identical in the resource file.
        /// </summary>
        internal static string Zoomabel {
            get {
                return ResourceManager.GetString("Zoomabel", resourceCulture);
            }
        }

        /// <summary>
        /// Resolves "ZoomImageAlign", the last entry of this table.
        /// </summary>
        internal static string ZoomImageAlign {
            get {
                return ResourceManager.GetString("ZoomImageAlign", resourceCulture);
            }
        }
    }
}
