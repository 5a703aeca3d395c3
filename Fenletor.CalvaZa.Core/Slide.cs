using System.Collections.Generic;
using Fenletor.CalvaZa.Core.Resource;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// A slide of the presentation as it is saved in slides.xml: its title, its captured images
    /// and the resources taken from its text.
    /// </summary>
    public class Slide
    {
        public int Identifier { get; set; }

        public string Title { get; set; }

        public List<SlideImage> Images { get; set; }

        public List<Keyword> Keywords { get; set; }

        public List<Url> Urls { get; set; }

        public List<Transcript> Transcripts { get; set; }

        public Slide(int identifier, string title)
        {
            Identifier = identifier;
            Title = title;
            Images = new List<SlideImage>();
            Keywords = new List<Keyword>();
            Urls = new List<Url>();
            Transcripts = new List<Transcript>();
        }
    }
}
