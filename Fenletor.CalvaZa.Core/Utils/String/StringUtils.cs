using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace Fenletor.CalvaZa.Core.Utils.String
{
    /// <summary>
    /// Text helpers used before text is stored or written out as XML.
    /// </summary>
    public class StringUtils
    {
        /// <summary>
        /// Drops accents by splitting each letter from its combining marks and keeping only the
        /// base letter, so "café" becomes "cafe". A null input throws.
        /// </summary>
        public static string RemoveDiacritics(string stIn)
        {
            // UNICODE á->a , è->e
            string stFormD = stIn.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[ich]);
                }
            }

            // Recomposes whatever marks are left, such as spacing ones, so the result is in
            // composed form.
            return (sb.ToString().Normalize(NormalizationForm.FormC));
        }

        /// <summary>
        /// Keeps only the characters XML 1.0 allows, so the text can be serialized without the
        /// writer rejecting it. Null or empty input gives an empty string.
        /// </summary>
        public static string stripNonValidXMLCharacters(string textIn)
        {
            StringBuilder textOut = new StringBuilder();
            char ch;
            if (textIn == null || textIn == string.Empty) return string.Empty;

            for (int i = 0; i < textIn.Length; i++)
            {
                ch = textIn[i];
                // A char is one UTF-16 unit and never exceeds 0xFFFF, so the last range never
                // matches: a character beyond the basic plane (0x10000 to 0x10FFFF) comes as a
                // surrogate pair, kept whole. A lone surrogate half is dropped.
                if ((ch == 0x9) || (ch == 0xA) || (ch == 0xD) ||
                        ((ch >= 0x20) && (ch <= 0xD7FF)) ||
                        ((ch >= 0xE000) && (ch <= 0xFFFD)) ||
                        ((ch >= 0x10000) && (ch <= 0x10FFFF)))
                    textOut.Append(ch);
                else if (char.IsSurrogatePair(textIn, i))
                    textOut.Append(textIn, i++, 2);
            }
            return textOut.ToString();
        }
    }
}
