/*
 * Groups the options for a synchronization run: which media to capture or record, the capture
 * interval, which slide content to import, and what to do once recording ends.
 */
namespace Fenletor.CalvaZa.Core
{
    public class SynchronizationSettings
    {
        /// <summary>
        /// The bool and int properties start as false and 0, so a new instance enables nothing
        /// until its properties are set.
        /// </summary>
        public bool CaptureMedia { get; set; }
        public bool RecordAudio { get; set; }
        public bool RecordVideo { get; set; }
        public int CaptureInterval { get; set; }
        public bool ImportKeywords { get; set; }
        public bool ImportTranscripts { get; set; }
        public bool ImportTextBold { get; set; }
        public bool ImportComment { get; set; }
        public bool ImportTextItalic { get; set; }
        public bool ImportTextUnderline { get; set; }
        public bool ImportTitle { get; set; }
        public bool ImportQuotationMarks { get; set; }
        public bool ImportUrls { get; set; }
        public bool ImportMedia { get; set; }
        /// <summary>
        /// Only read after recording ends. PostRecordFenletorSoftwareToStart matters only for the
        /// action that starts other software.
        /// </summary>
        public PostRecordAction PostRecordAction { get; set; }
        public FenletorSoftware PostRecordFenletorSoftwareToStart { get; set; }
        public bool ExportPresentation { get; set; }
    }
}
