namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// A part of the notes of a slide, read by the presenter on the prompter.
    /// </summary>
    public class Transcript
    {
        public int Identifier { get; set; }

        public string Text { get; set; }

        public Transcript(int identifier, string text)
        {
            Identifier = identifier;
            Text = text;
        }
    }
}
