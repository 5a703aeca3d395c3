/*
 * Holds the options for slide synchronization. These cover whether keywords and transcripts are
 * synchronized, where keywords are searched (title, bold, italic or underlined text, quoted text,
 * comments), whether URLs are imported, and a capture interval. It is plain data: public fields
 * with no validation, a default constructor that turns everything on, and a constructor that sets
 * each field from an argument.
 */
namespace Fenletor.CalvaZa.Core.SettingsAddon {
    public class SlidesSettings {
        public bool synchronizeKeywords;
        public bool KeywordsSearchFromTitle;
        public bool KeywordsSearchFromTextBold;
        public bool KeywordsSearchFromTextItalic;
        public bool KeywordsSearchFromTextUnderline;
        public bool KeywordsSearchBetweenQuotationMarks;
        public bool KeywordsSearchFromComment;
        public bool ImportUrls;
        
        public bool synchronizeTranscripts;

        public int captureInterval;

        /// <summary>
        /// Every flag starts true and captureInterval starts at 1, so a new instance uses all
        /// keyword sources until a caller turns some off.
        /// </summary>
        public SlidesSettings() {
            synchronizeKeywords = true;
            KeywordsSearchFromTitle = true;
            KeywordsSearchFromTextBold = true;
            KeywordsSearchFromTextItalic = true;
            KeywordsSearchFromTextUnderline = true;
            KeywordsSearchBetweenQuotationMarks = true;
            KeywordsSearchFromComment = true;
            ImportUrls = true;
            synchronizeTranscripts = true;
            captureInterval = 1;
        }

        /// <summary>
        /// Each argument maps to the field of the same name, in field order. Because the names are
        /// identical, the this. qualifier is what makes each assignment reach the field.
        /// captureInterval is stored as given, including zero or negative values.
        /// </summary>
        public SlidesSettings(bool synchronizeKeywords, bool KeywordsSearchFromTitle, bool KeywordsSearchFromTextBold, bool KeywordsSearchFromTextItalic, bool KeywordsSearchFromTextUnderline, bool KeywordsSearchBetweenQuotationMarks, bool KeywordsSearchFromComment, bool ImportUrls, bool synchronizeTranscripts, int captureInterval) {

            this.synchronizeKeywords = synchronizeKeywords;
            this.KeywordsSearchFromTitle = KeywordsSearchFromTitle;
            this.KeywordsSearchFromTextBold = KeywordsSearchFromTextBold;
            this.KeywordsSearchFromTextItalic = KeywordsSearchFromTextItalic;
            this.KeywordsSearchFromTextUnderline = KeywordsSearchFromTextUnderline;
            this.KeywordsSearchBetweenQuotationMarks = KeywordsSearchBetweenQuotationMarks;
            this.KeywordsSearchFromComment = KeywordsSearchFromComment;
            this.ImportUrls = ImportUrls;            
            this.synchronizeTranscripts = synchronizeTranscripts;
            this.captureInterval = captureInterval;
        }
    }
}
