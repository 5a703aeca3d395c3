/*
 * Collects keywords, titles and URLs found on slides, grouped by slide id. Keywords and URLs are
 * kept as a list per slide: adding an entry equal to a stored one raises the stored entry's Weight
 * instead of adding a duplicate. Titles allow one per slide, and the last one added wins. The
 * constructor creates all three dictionaries, so the getters return empty dictionaries, never
 * null, before anything is added. Each Add method comes in two forms: one builds the resource from
 * raw values and applies the synchronization rule, and the other stores a caller-built object as
 * given.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenletor.CalvaZa.Core.Resource
{
    public class ResourceManager
    {
        #region accessor
        /// <summary>
        /// Keyed by slide id; each list holds distinct keywords in the order they were first added.
        /// </summary>
        private Dictionary<int, List<Keyword>> keywords;

        public Dictionary<int, List<Keyword>> Keywords
        {
            get { return keywords; }
        }
        private Dictionary<int, List<Url>> urls;

        public Dictionary<int, List<Url>> Urls
        {
            get { return urls; }
        }
        private Dictionary<int, Title> titles;

        public Dictionary<int, Title> Titles
        {
            get { return titles; }
        }
        #endregion

        #region methodes

        public ResourceManager()
        {
            keywords = new Dictionary<int, List<Keyword>>();
            titles = new Dictionary<int, Title>();
            urls = new Dictionary<int, List<Url>>();
        }

        /// <summary>
        /// Add keyword resource to the Dictionary of keywords
        /// </summary>
        /// <param name="slideID">Slide id where the keyword is presented</param>
        /// <param name="text">keyword text</param>
        /// <param name="bold">if the keyword is bold</param>
        /// <param name="italic">if the keyword is italic</param>
        /// <param name="underlined">if the keyword is underlined</param>
        /// <param name="quotation">if the keyword is inside quotation marks</param>
        /// <param name="synchronized">if it is added with a synchronization process</param>
        public void AddKeyword(int slideID, string text, bool bold, bool italic, bool underlined, bool quotation, bool synchronized, ShapeType shapeType)
        {
            Keyword newKeyword = new Keyword(slideID, text, bold, italic, underlined, quotation, shapeType);
            // Synchronized is set only when the call is synchronized and the text has at least one
            // of the four formatting flags. For example, synchronized=true with all flags false
            // leaves the keyword unsynchronized.
            if (synchronized)
            {
                if (bold || italic || underlined || quotation)
                {
                    newKeyword.Synchronized = true;
                }
            }
            // Creates the slide's list on first use, so the indexing below cannot throw
            // KeyNotFoundException.
            if (!keywords.ContainsKey(slideID))
            {
                keywords.Add(slideID, new List<Keyword>());
            }
            // Contains and IndexOf rely on Keyword's equality. On a match the new instance is
            // discarded, so its formatting and shapeType never replace the stored entry's values.
            if (!keywords[slideID].Contains(newKeyword))
            {
                keywords[slideID].Add(newKeyword);
            }
            else
            {
                // Adding the same keyword three times leaves one entry whose Weight is 2 above its
                // starting value.
                keywords[slideID][keywords[slideID].IndexOf(newKeyword)].Weight += 1;
                //Overrite the keyword.sinchronized flag
                if (newKeyword.Synchronized && !keywords[slideID][keywords[slideID].IndexOf(newKeyword)].Synchronized)
                {
                    keywords[slideID][keywords[slideID].IndexOf(newKeyword)].Synchronized = true;
                }
            }
        }

        /// <summary>
        /// Applies the same merge as the other overload, but a new keyword is stored as the given
        /// instance, and its Synchronized value is used without the formatting rule.
        /// </summary>
        public void AddKeyword(Keyword keyword)
        {
            if (!keywords.ContainsKey(keyword.SlideId))
            {
                keywords.Add(keyword.SlideId, new List<Keyword>());
            }
            if (!keywords[keyword.SlideId].Contains(keyword))
            {
                keywords[keyword.SlideId].Add(keyword);
            }
            else
            {
                keywords[keyword.SlideId][keywords[keyword.SlideId].IndexOf(keyword)].Weight += 1;
                //Overrite the keyword.sinchronized flag
                if (keyword.Synchronized && !keywords[keyword.SlideId][keywords[keyword.SlideId].IndexOf(keyword)].Synchronized)
                {
                    keywords[keyword.SlideId][keywords[keyword.SlideId].IndexOf(keyword)].Synchronized = true;
                }
            }
        }

        /// <summary>
        /// Removes the first entry equal to the keyword, whatever its Weight. An unknown slide is
        /// ignored, and a list that becomes empty stays in the dictionary.
        /// </summary>
        public void DeleteKeyword(Keyword keyword)
        {
            if (keywords.ContainsKey(keyword.SlideId))
            {
                if (keywords[keyword.SlideId].Contains(keyword))
                {
                    keywords[keyword.SlideId].Remove(keyword);
                }
            }
        }

        /// <summary>
        /// Builds a title with the same synchronization rule as keywords. It replaces any title
        /// already held for the slide and has no Weight merging.
        /// </summary>
        public void AddTitle(int slideID, string text, bool bold, bool italic, bool underlined, bool quotation, bool synchronized, ShapeType shapeType)
        {
            Title newTitle = new Title(slideID, text, bold, italic, underlined, quotation, shapeType);
            if (synchronized)
            {
                if (bold || italic || underlined || quotation)
                {
                    newTitle.Synchronized = true;
                }
            }
            // Both branches leave newTitle as the slide's only title.
            if (!titles.ContainsKey(slideID))
            {
                titles.Add(slideID, newTitle);
            }
            else
            {
                titles[slideID] = newTitle;
            }
        }

        public void AddTitle(Title title)
        {
            if (!titles.ContainsKey(title.SlideId))
            {
                titles.Add(title.SlideId, title);
            }
            else
            {
                titles[title.SlideId] = title;
            }
        }

        public void DeleteTitle(Title title)
        {
            // Removes the slide's title only when the stored title == the given one; otherwise the
            // entry is left as it is.
            if (titles.ContainsKey(title.SlideId) && titles[title.SlideId] == title)
            {
                titles.Remove(title.SlideId);
            }
        }

        public void AddUrl(int slideID, string link, string text, bool bold, bool italic, bool underlined, bool quotation, bool synchronized, ShapeType shapeType)
        {
            Url newUrl = new Url(slideID, link, text, bold, italic, underlined, quotation, shapeType);
            // Unlike keywords and titles, a URL is marked synchronized whenever the call is
            // synchronized, with no formatting flag needed.
            if (synchronized)
            {
                newUrl.Synchronized = true;
            }
            if (!urls.ContainsKey(slideID))
            {
                urls.Add(slideID, new List<Url>());
            }
            if (!urls[slideID].Contains(newUrl))
            {
                urls[slideID].Add(newUrl);
            }
            else
            {
                // A duplicate URL only raises Weight; the stored entry's Synchronized flag is not
                // updated here, unlike keywords.
                urls[slideID][urls[slideID].IndexOf(newUrl)].Weight += 1;
            }
        }

        /// <summary>
        /// Stores the given Url instance when it is new, or raises the Weight of the equal stored
        /// entry.
        /// </summary>
        public void AddUrl(Url url)
        {
            if (!urls.ContainsKey(url.SlideId))
            {
                urls.Add(url.SlideId, new List<Url>());
            }
            if (!urls[url.SlideId].Contains(url))
            {
                urls[url.SlideId].Add(url);
            }
            else
            {
                urls[url.SlideId][urls[url.SlideId].IndexOf(url)].Weight += 1;
            }
        }

        /// <summary>
        /// Removes the first equal URL; an unknown slide is ignored, and an emptied list stays in
        /// the dictionary.
        /// </summary>
        public void DeleteUrl(Url url)
        {
            if (urls.ContainsKey(url.SlideId))
            {
                if (urls[url.SlideId].Contains(url))
                {
                    urls[url.SlideId].Remove(url);
                }
            }
        }
        #endregion
    }
}
