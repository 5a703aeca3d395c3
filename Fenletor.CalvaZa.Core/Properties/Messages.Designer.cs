namespace Fenletor.CalvaZa.Core.Properties {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes de caractères localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenletor.CalvaZa.Core.Properties.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        public static string AssemblyDescription {
            get {
                return ResourceManager.GetString("AssemblyDescription", resourceCulture);
            }
        }
        
        public static string AssemblyDescriptionFenletorMaker {
            get {
                return ResourceManager.GetString("AssemblyDescriptionFenletorMaker", resourceCulture);
            }
        }
        
        public static string AssemblyDescriptionMyCorpTVMaker {
            get {
                return ResourceManager.GetString("AssemblyDescriptionMyCorpTVMaker", resourceCulture);
            }
        }
        
        public static string AssemblyProductFenletorMaker {
            get {
                return ResourceManager.GetString("AssemblyProductFenletorMaker", resourceCulture);
            }
        }
        
        public static string AssemblyProductMyCorpTVMaker {
            get {
                return ResourceManager.GetString("AssemblyProductMyCorpTVMaker", resourceCulture);
            }
        }
        
        public static string AssemblyProductCalvaZa {
            get {
                return ResourceManager.GetString("AssemblyProductCalvaZa", resourceCulture);
            }
        }
        
        public static string AudioCaptureDeviceInaccessible {
            get {
                return ResourceManager.GetString("AudioCaptureDeviceInaccessible", resourceCulture);
            }
        }
        
        public static string ButtonLabelAbout {
            get {
                return ResourceManager.GetString("ButtonLabelAbout", resourceCulture);
            }
        }
        
        public static string ButtonLabelCaptureAudio {
            get {
                return ResourceManager.GetString("ButtonLabelCaptureAudio", resourceCulture);
            }
        }
        
        public static string ButtonLabelCaptureOptions {
            get {
                return ResourceManager.GetString("ButtonLabelCaptureOptions", resourceCulture);
            }
        }
        
        public static string ButtonLabelCaptureSlides {
            get {
                return ResourceManager.GetString("ButtonLabelCaptureSlides", resourceCulture);
            }
        }
        
        public static string ButtonLabelCaptureVideo {
            get {
                return ResourceManager.GetString("ButtonLabelCaptureVideo", resourceCulture);
            }
        }
        
        public static string ButtonLabelEditProfile {
            get {
                return ResourceManager.GetString("ButtonLabelEditProfile", resourceCulture);
            }
        }
        
        public static string ButtonLabelExport {
            get {
                return ResourceManager.GetString("ButtonLabelExport", resourceCulture);
            }
        }
        
        public static string ButtonLabelPause {
            get {
                return ResourceManager.GetString("ButtonLabelPause", resourceCulture);
            }
        }
        
        public static string ButtonLabelRecord {
            get {
                return ResourceManager.GetString("ButtonLabelRecord", resourceCulture);
            }
        }
        
        public static string ButtonLabelResume {
            get {
                return ResourceManager.GetString("ButtonLabelResume", resourceCulture);
            }
        }
        
        public static string ButtonLabelSettings {
            get {
                return ResourceManager.GetString("ButtonLabelSettings", resourceCulture);
            }
        }
        
        public static string ButtonLabelShowProfile {
            get {
                return ResourceManager.GetString("ButtonLabelShowProfile", resourceCulture);
            }
        }
        
        public static string ButtonLabelStop {
            get {
                return ResourceManager.GetString("ButtonLabelStop", resourceCulture);
            }
        }
        
        public static string CaptureAudioStartError {
            get {
                return ResourceManager.GetString("CaptureAudioStartError", resourceCulture);
            }
        }
        
        public static string CaptureFrameSizeInvalid {
            get {
                return ResourceManager.GetString("CaptureFrameSizeInvalid", resourceCulture);
            }
        }
        
        public static string CapturePreviewNoDevice {
            get {
                return ResourceManager.GetString("CapturePreviewNoDevice", resourceCulture);
            }
        }
        
        public static string CapturePreviewStarting {
            get {
                return ResourceManager.GetString("CapturePreviewStarting", resourceCulture);
            }
        }
        
        public static string CaptureStartException {
            get {
                return ResourceManager.GetString("CaptureStartException", resourceCulture);
            }
        }
        
        public static string CaptureVideoStartError {
            get {
                return ResourceManager.GetString("CaptureVideoStartError", resourceCulture);
            }
        }
        
        public static string CommandMenuImportKeywords {
            get {
                return ResourceManager.GetString("CommandMenuImportKeywords", resourceCulture);
            }
        }
        
        public static string CommandMenuImportUrls {
            get {
                return ResourceManager.GetString("CommandMenuImportUrls", resourceCulture);
            }
        }
        
        public static string CommandMenuKeywords {
            get {
                return ResourceManager.GetString("CommandMenuKeywords", resourceCulture);
            }
        }
        
        public static string CommandMenuKeywordsBold {
            get {
                return ResourceManager.GetString("CommandMenuKeywordsBold", resourceCulture);
            }
        }
        
        public static string CommandMenuKeywordsComments {
            get {
                return ResourceManager.GetString("CommandMenuKeywordsComments", resourceCulture);
            }
        }
        
        public static string CommandMenuKeywordsItalic {
            get {
                return ResourceManager.GetString("CommandMenuKeywordsItalic", resourceCulture);
            }
        }
        
        public static string CommandMenuKeywordsQuotationMarks {
            get {
                return ResourceManager.GetString("CommandMenuKeywordsQuotationMarks", resourceCulture);
            }
        }
        
        public static string CommandMenuKeywordsTitle {
            get {
                return ResourceManager.GetString("CommandMenuKeywordsTitle", resourceCulture);
            }
        }
        
        public static string CommandMenuKeywordsUnderline {
            get {
                return ResourceManager.GetString("CommandMenuKeywordsUnderline", resourceCulture);
            }
        }
        
        public static string CommandMenuVideoPreview {
            get {
                return ResourceManager.GetString("CommandMenuVideoPreview", resourceCulture);
            }
        }
        
        public static string CompatibilityMode {
            get {
                return ResourceManager.GetString("CompatibilityMode", resourceCulture);
            }
        }
        
        public static string ConfirmSavingProcess {
            get {
                return ResourceManager.GetString("ConfirmSavingProcess", resourceCulture);
            }
        }
        
        public static string ConfirmSavingProcessCustomPath {
            get {
                return ResourceManager.GetString("ConfirmSavingProcessCustomPath", resourceCulture);
            }
        }
        
        public static string CryptographyIV {
            get {
                return ResourceManager.GetString("CryptographyIV", resourceCulture);
            }
        }
        
        public static string CryptographyKey {
            get {
                return ResourceManager.GetString("CryptographyKey", resourceCulture);
            }
        }
        
        public static string CustomizeFenletorMaker {
            get {
                return ResourceManager.GetString("CustomizeFenletorMaker", resourceCulture);
            }
        }
        
        public static string CustomizeMyCorpTVMaker {
            get {
                return ResourceManager.GetString("CustomizeMyCorpTVMaker", resourceCulture);
            }
        }
        
        public static string DeleteProfileErrorMessage {
            get {
                return ResourceManager.GetString("DeleteProfileErrorMessage", resourceCulture);
            }
        }
        
        public static string DeleteProfileMessage {
            get {
                return ResourceManager.GetString("DeleteProfileMessage", resourceCulture);
            }
        }
        
        public static string DeleteProfileMessageCaption {
            get {
                return ResourceManager.GetString("DeleteProfileMessageCaption", resourceCulture);
            }
        }
        
        public static string DeviceInUseException {
            get {
                return ResourceManager.GetString("DeviceInUseException", resourceCulture);
            }
        }
        
        public static string DialogBoxTitleMessage {
            get {
                return ResourceManager.GetString("DialogBoxTitleMessage", resourceCulture);
            }
        }
        
        public static string ErrorMessageCaption {
            get {
                return ResourceManager.GetString("ErrorMessageCaption", resourceCulture);
            }
        }
        
        public static string FFmpegFailedException {
            get {
                return ResourceManager.GetString("FFmpegFailedException", resourceCulture);
            }
        }
        
        public static string FFmpegFileNotFoundException {
            get {
                return ResourceManager.GetString("FFmpegFileNotFoundException", resourceCulture);
            }
        }
        
        public static string GenericMessageBoxCaption {
            get {
                return ResourceManager.GetString("GenericMessageBoxCaption", resourceCulture);
            }
        }
        
        public static string ImportKeywordsWarning {
            get {
                return ResourceManager.GetString("ImportKeywordsWarning", resourceCulture);
            }
        }
        
        public static string ImportKeywordsWarningCaption {
            get {
                return ResourceManager.GetString("ImportKeywordsWarningCaption", resourceCulture);
            }
        }
        
        public static string InitializeSynchronizationException {
            get {
                return ResourceManager.GetString("InitializeSynchronizationException", resourceCulture);
            }
        }
        
        public static string InProgress {
            get {
                return ResourceManager.GetString("InProgress", resourceCulture);
            }
        }
        
        public static string MediaSaving {
            get {
                return ResourceManager.GetString("MediaSaving", resourceCulture);
            }
        }
        
        public static string MustBeInstalledException {
            get {
                return ResourceManager.GetString("MustBeInstalledException", resourceCulture);
            }
        }
        
        public static string NoAudioCaptureDevice {
            get {
                return ResourceManager.GetString("NoAudioCaptureDevice", resourceCulture);
            }
        }
        
        public static string NoAudioSourceException {
            get {
                return ResourceManager.GetString("NoAudioSourceException", resourceCulture);
            }
        }
        
        public static string NoAudioSourceForException {
            get {
                return ResourceManager.GetString("NoAudioSourceForException", resourceCulture);
            }
        }
        
        public static string NoVideoCaptureDevice {
            get {
                return ResourceManager.GetString("NoVideoCaptureDevice", resourceCulture);
            }
        }
        
        public static string PathIsTooLong {
            get {
                return ResourceManager.GetString("PathIsTooLong", resourceCulture);
            }
        }
        
        public static string PlayerError {
            get {
                return ResourceManager.GetString("PlayerError", resourceCulture);
            }
        }
        
        public static string ProfileNameInvalidMessage {
            get {
                return ResourceManager.GetString("ProfileNameInvalidMessage", resourceCulture);
            }
        }
        
        public static string ProfileNameTooLongMessage {
            get {
                return ResourceManager.GetString("ProfileNameTooLongMessage", resourceCulture);
            }
        }
        
        public static string ProgressCaption {
            get {
                return ResourceManager.GetString("ProgressCaption", resourceCulture);
            }
        }
        
        public static string ProgressOperationExportSlide {
            get {
                return ResourceManager.GetString("ProgressOperationExportSlide", resourceCulture);
            }
        }
        
        public static string ProgressOperationSearchKeywords {
            get {
                return ResourceManager.GetString("ProgressOperationSearchKeywords", resourceCulture);
            }
        }
        
        public static string ProgressRemainingTimeHours {
            get {
                return ResourceManager.GetString("ProgressRemainingTimeHours", resourceCulture);
            }
        }
        
        public static string ProgressRemainingTimeMinutes {
            get {
                return ResourceManager.GetString("ProgressRemainingTimeMinutes", resourceCulture);
            }
        }
        
        public static string ProgressRemainingTimeSeconds {
            get {
                return ResourceManager.GetString("ProgressRemainingTimeSeconds", resourceCulture);
            }
        }
        
        public static string ProgressText {
            get {
                return ResourceManager.GetString("ProgressText", resourceCulture);
            }
        }
        
        public static string ReportDialogCancel {
            get {
                return ResourceManager.GetString("ReportDialogCancel", resourceCulture);
            }
        }
        
        public static string ReportDialogCompany {
            get {
                return ResourceManager.GetString("ReportDialogCompany", resourceCulture);
            }
        }
        
        public static string ReportDialogDescription {
            get {
                return ResourceManager.GetString("ReportDialogDescription", resourceCulture);
            }
        }
        
        public static string ReportDialogEmail {
            get {
                return ResourceManager.GetString("ReportDialogEmail", resourceCulture);
            }
        }
        
        public static string ReportDialogFirstname {
            get {
                return ResourceManager.GetString("ReportDialogFirstname", resourceCulture);
            }
        }
        
        public static string ReportDialogInformation {
            get {
                return ResourceManager.GetString("ReportDialogInformation", resourceCulture);
            }
        }
        
        public static string ReportDialogLastName {
            get {
                return ResourceManager.GetString("ReportDialogLastName", resourceCulture);
            }
        }
        
        public static string ReportDialogPhone {
            get {
                return ResourceManager.GetString("ReportDialogPhone", resourceCulture);
            }
        }
        
        public static string ReportDialogSend {
            get {
                return ResourceManager.GetString("ReportDialogSend", resourceCulture);
            }
        }
        
        public static string ReportDialogSending {
            get {
                return ResourceManager.GetString("ReportDialogSending", resourceCulture);
            }
        }
        
        public static string ReportDialogSendLog {
            get {
                return ResourceManager.GetString("ReportDialogSendLog", resourceCulture);
            }
        }
        
        public static string ReportDialogSuccess {
            get {
                return ResourceManager.GetString("ReportDialogSuccess", resourceCulture);
            }
        }
        
        public static string ReportDialogTitle {
            get {
                return ResourceManager.GetString("ReportDialogTitle", resourceCulture);
            }
        }
        
        public static string ResourcesProgressSlide {
            get {
                return ResourceManager.GetString("ResourcesProgressSlide", resourceCulture);
            }
        }
        
        public static string ResourcesProgressTitle {
            get {
                return ResourceManager.GetString("ResourcesProgressTitle", resourceCulture);
            }
        }
        
        public static string ResourcesProgressWait {
            get {
                return ResourceManager.GetString("ResourcesProgressWait", resourceCulture);
            }
        }
        
        public static string SaveAborded {
            get {
                return ResourceManager.GetString("SaveAborded", resourceCulture);
            }
        }
        
        public static string SaveBeforeRecording {
            get {
                return ResourceManager.GetString("SaveBeforeRecording", resourceCulture);
            }
        }
        
        public static string SaveException {
            get {
                return ResourceManager.GetString("SaveException", resourceCulture);
            }
        }
        
        public static string SaveFinished {
            get {
                return ResourceManager.GetString("SaveFinished", resourceCulture);
            }
        }
        
        public static string SavePathException {
            get {
                return ResourceManager.GetString("SavePathException", resourceCulture);
            }
        }
        
        public static string SavePresentationClose {
            get {
                return ResourceManager.GetString("SavePresentationClose", resourceCulture);
            }
        }
        
        public static string SaveProgressArchive {
            get {
                return ResourceManager.GetString("SaveProgressArchive", resourceCulture);
            }
        }
        
        public static string SaveProgressCaption {
            get {
                return ResourceManager.GetString("SaveProgressCaption", resourceCulture);
            }
        }
        
        public static string SaveProgressClean {
            get {
                return ResourceManager.GetString("SaveProgressClean", resourceCulture);
            }
        }
        
        public static string SaveProgressCopying {
            get {
                return ResourceManager.GetString("SaveProgressCopying", resourceCulture);
            }
        }
        
        public static string SaveProgressData {
            get {
                return ResourceManager.GetString("SaveProgressData", resourceCulture);
            }
        }
        
        public static string SaveProgressFinalization {
            get {
                return ResourceManager.GetString("SaveProgressFinalization", resourceCulture);
            }
        }
        
        public static string SaveProgressMedia {
            get {
                return ResourceManager.GetString("SaveProgressMedia", resourceCulture);
            }
        }
        
        public static string SaveProgressMerging {
            get {
                return ResourceManager.GetString("SaveProgressMerging", resourceCulture);
            }
        }
        
        public static string SaveProgressSplitting {
            get {
                return ResourceManager.GetString("SaveProgressSplitting", resourceCulture);
            }
        }
        
        public static string SaveProgressStep {
            get {
                return ResourceManager.GetString("SaveProgressStep", resourceCulture);
            }
        }
        
        public static string SaveSynchronization {
            get {
                return ResourceManager.GetString("SaveSynchronization", resourceCulture);
            }
        }
        
        public static string SaveSynchronizationCaption {
            get {
                return ResourceManager.GetString("SaveSynchronizationCaption", resourceCulture);
            }
        }
        
        public static string StopSynchronization {
            get {
                return ResourceManager.GetString("StopSynchronization", resourceCulture);
            }
        }
        
        public static string StopSynchronizationCaption {
            get {
                return ResourceManager.GetString("StopSynchronizationCaption", resourceCulture);
            }
        }
        
        public static string TemporaryDirectoryException {
            get {
                return ResourceManager.GetString("TemporaryDirectoryException", resourceCulture);
            }
        }
        
        public static string TextAllFiles {
            get {
                return ResourceManager.GetString("TextAllFiles", resourceCulture);
            }
        }
        
        public static string TextPrograms {
            get {
                return ResourceManager.GetString("TextPrograms", resourceCulture);
            }
        }
        
        public static string TextSaveFileFenletorMaker {
            get {
                return ResourceManager.GetString("TextSaveFileFenletorMaker", resourceCulture);
            }
        }
        
        public static string TextSaveFileMyCorpTVMaker {
            get {
                return ResourceManager.GetString("TextSaveFileMyCorpTVMaker", resourceCulture);
            }
        }
        
        public static string TextSlide {
            get {
                return ResourceManager.GetString("TextSlide", resourceCulture);
            }
        }
        
        public static string TextUncompressed {
            get {
                return ResourceManager.GetString("TextUncompressed", resourceCulture);
            }
        }
        
        public static string TextVideoSizeHD {
            get {
                return ResourceManager.GetString("TextVideoSizeHD", resourceCulture);
            }
        }
        
        public static string TextVideoSizeHDDescription {
            get {
                return ResourceManager.GetString("TextVideoSizeHDDescription", resourceCulture);
            }
        }
        
        public static string TextVideoSizeHDPlus {
            get {
                return ResourceManager.GetString("TextVideoSizeHDPlus", resourceCulture);
            }
        }
        
        public static string TextVideoSizeHDPlusDescription {
            get {
                return ResourceManager.GetString("TextVideoSizeHDPlusDescription", resourceCulture);
            }
        }
        
        public static string TextVideoSizeLarge {
            get {
                return ResourceManager.GetString("TextVideoSizeLarge", resourceCulture);
            }
        }
        
        public static string TextVideoSizeLargeDescription {
            get {
                return ResourceManager.GetString("TextVideoSizeLargeDescription", resourceCulture);
            }
        }
        
        public static string TextVideoSizeMedium {
            get {
                return ResourceManager.GetString("TextVideoSizeMedium", resourceCulture);
            }
        }
        
        public static string TextVideoSizeMediumDescription {
            get {
                return ResourceManager.GetString("TextVideoSizeMediumDescription", resourceCulture);
            }
        }
        
        public static string TextVideoSizeSmall {
            get {
                return ResourceManager.GetString("TextVideoSizeSmall", resourceCulture);
            }
        }
        
        public static string TextVideoSizeSmallDescription {
            get {
                return ResourceManager.GetString("TextVideoSizeSmallDescription", resourceCulture);
            }
        }
        
        public static string TextVideoSizeSmaller {
            get {
                return ResourceManager.GetString("TextVideoSizeSmaller", resourceCulture);
            }
        }
        
        public static string TextVideoSizeSmallerDescription {
            get {
                return ResourceManager.GetString("TextVideoSizeSmallerDescription", resourceCulture);
            }
        }
        
        public static string TranscriptItemColons {
            get {
                return ResourceManager.GetString("TranscriptItemColons", resourceCulture);
            }
        }
        
        public static string TranscriptItemDot {
            get {
                return ResourceManager.GetString("TranscriptItemDot", resourceCulture);
            }
        }
        
        public static string TranscriptItemExclamationMark {
            get {
                return ResourceManager.GetString("TranscriptItemExclamationMark", resourceCulture);
            }
        }
        
        public static string TranscriptItemLineBreak {
            get {
                return ResourceManager.GetString("TranscriptItemLineBreak", resourceCulture);
            }
        }
        
        public static string TranscriptItemQuestionMark {
            get {
                return ResourceManager.GetString("TranscriptItemQuestionMark", resourceCulture);
            }
        }
        
        public static string TranscriptItemSemiColon {
            get {
                return ResourceManager.GetString("TranscriptItemSemiColon", resourceCulture);
            }
        }
        
        public static string UnauthorizedAccessToTemporaryDirectory {
            get {
                return ResourceManager.GetString("UnauthorizedAccessToTemporaryDirectory", resourceCulture);
            }
        }
        
        public static string UnknowDeviceException {
            get {
                return ResourceManager.GetString("UnknowDeviceException", resourceCulture);
            }
        }
        
        public static string UpdateDownloadConfirm {
            get {
                return ResourceManager.GetString("UpdateDownloadConfirm", resourceCulture);
            }
        }
        
        public static string UpdateInstallConfirm {
            get {
                return ResourceManager.GetString("UpdateInstallConfirm", resourceCulture);
            }
        }
        
        public static string UpdateInstallFailed {
            get {
                return ResourceManager.GetString("UpdateInstallFailed", resourceCulture);
            }
        }
        
        public static string UpdateSavePresentationBeforeClose {
            get {
                return ResourceManager.GetString("UpdateSavePresentationBeforeClose", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string VideoCaptureDeviceInaccessible {
            get {
                return ResourceManager.GetString("VideoCaptureDeviceInaccessible", resourceCulture);
            }
        }
        
        public static string VideoEditingTestException {
            get {
                return ResourceManager.GetString("VideoEditingTestException", resourceCulture);
            }
        }
        
        public static string VideoEditingTestFail {
            get {
                return ResourceManager.GetString("VideoEditingTestFail", resourceCulture);
            }
        }
        
        public static string VideoEditingTestSuccess {
            get {
                return ResourceManager.GetString("VideoEditingTestSuccess", resourceCulture);
            }
        }
    }
}
