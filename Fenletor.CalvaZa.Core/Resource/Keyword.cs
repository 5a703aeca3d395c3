/*
 * Keyword resource built from slide text and formatting flags, with weight starting at 1; equality
 * and hashing use only slide id and text, so formatting, weight and sync state are ignored.
 */
using System;
using System.Security.Cryptography;
using Fenletor.CalvaZa.Core.Properties;

namespace Fenletor.CalvaZa.Core.Resource
{
    public class Keyword : Resource
    {
        public Keyword(int slideID, string text, bool isBold, bool isItalic, bool isUnderlined, bool isQuoted, ShapeType shapeType)
        {
            SlideId = slideID;
            Text = text;
            Weight = 1;
            IsBold = isBold;
            IsItalic = isItalic;
            IsUnderlined = isUnderlined;
            IsQuoted = isQuoted;
            ShapeType = shapeType;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Exact type match, so a subclass instance never equals a Keyword.
            if (!(this.GetType() == obj.GetType()))
                return false;

            var that = obj as Keyword;
            if (this.SlideId != that.SlideId)
                return false;

            if (!this.Text.Equals(that.Text))
                return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            // Multiply by 7 then add, so slide 2 with text hash h gives (1*7+2)*7+h = 63+h.
            int hash = 1;
            hash = hash * 7 + SlideId.GetHashCode();
            hash = hash * 7 + Text.GetHashCode();
            return hash;
        }
    }
}
