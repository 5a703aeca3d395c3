/*
 * Represents a slide title as a resource with value equality. Two titles match when their slide,
 * text, formatting flags, shape type and synchronized state all agree, and GetHashCode mixes the
 * same fields so that equal titles hash alike.
 */
using System;

using System.Security.Authentication;
using System.Windows.Forms;
using Fenletor.CalvaZa.Core.Resource;
using Fenletor.CalvaZa.Core.Utils;
using Fenletor.CalvaZa.Core.Properties;





namespace Fenletor.CalvaZa.Core.Resource
{
    public class Title : Resource
    {
        public Title(Int32 slideID, String text, Boolean isBold, Boolean isItalic, Boolean isUnderlined, Boolean isQuoted, ShapeType shapeType)
        {
            this.SlideId = slideID;
            this.Text = text;
            // Weight is always 1 for titles and takes no part in Equals or GetHashCode.
            this.Weight = 1;
            this.IsBold = isBold;
            this.IsItalic = isItalic;
            this.IsUnderlined = isUnderlined;
            this.IsQuoted = isQuoted;
            this.ShapeType = shapeType;
        }

        public override Boolean Equals(object obj) // Redéfinition de la méthode Equals
        {
            if (obj == null)
            {
                return false;
            }
            // The exact runtime types must match, so a subclass of Title never equals a plain
            // Title even when the values are the same. This check also guarantees that the cast
            // below is not null.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            Title title = obj as Title;

            if (this.SlideId != title.SlideId)
            {
                return false;
            }
            // Text is compared ordinally. The Text of this instance must not be null; a null Text
            // on the other title only gives false.
            if (!this.Text.Equals(title.Text))
            {
                return false;
            }

            if (this.IsBold != title.IsBold)
            {
                return false;
            }
            if (this.IsItalic != title.IsItalic)
            {
                return false;
            }
            if (this.IsUnderlined != title.IsUnderlined)
            {
                return false;
            }
            if (this.IsQuoted != title.IsQuoted)
            {
                return false;
            }
            if (!this.ShapeType.Equals(title.ShapeType))
            {
                return false;
            }
            // Synchronized is compared too, so the same title is unequal to itself before and
            // after synchronization.
            if (this.Synchronized != title.Synchronized)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mixes each field that Equals compares (not the weight) by multiplying by 8 and adding its
        /// hash, starting from 2. For example, the first step gives 16 + SlideId's hash. Overflow
        /// wraps in an unchecked context. Text must not be null.
        /// </summary>
        public override int GetHashCode()
        {
            int multiplier = 8;
            int hashCode = 2;
            hashCode = multiplier * hashCode + this.SlideId.GetHashCode();
            hashCode = multiplier * hashCode + this.Text.GetHashCode();
            hashCode = multiplier * hashCode + this.IsBold.GetHashCode();
            hashCode = multiplier * hashCode + this.IsItalic.GetHashCode();
            hashCode = multiplier * hashCode + this.IsUnderlined.GetHashCode();
            hashCode = multiplier * hashCode + this.IsQuoted.GetHashCode();
            hashCode = multiplier * hashCode + this.ShapeType.GetHashCode();
            hashCode = multiplier * hashCode + this.Synchronized.GetHashCode();

            return hashCode;
        }




    }
}
