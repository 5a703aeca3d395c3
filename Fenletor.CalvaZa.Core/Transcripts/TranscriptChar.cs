/*
 * Pairs a single character with a display name and a checked flag. ToString returns Name, so the
 * object appears as its name wherever it is converted to text.
 */
namespace Fenletor.CalvaZa.Core.Transcripts
{
    public class TranscriptChar
    {
        public char Char { get; set; }
        public string Name { get; set; }
        public bool isChecked { get; set; }

        public TranscriptChar()
        {
        }

        /// <summary>
        /// The parameter names shadow the properties, so the this. prefix is needed for the
        /// assignments.
        /// </summary>
        public TranscriptChar(char Char, string Name, bool isChecked)
        {
            this.Name = Name;
            this.Char = Char;
            this.isChecked = isChecked;
        }

        public override string ToString()
        {
            return Name;
        }

    }
}
