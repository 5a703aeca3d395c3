namespace Fenletor.CalvaZa.Core.Resource
{
    /// <summary>
    /// A hyperlink found on a slide, with its text and formatting.
    /// </summary>
    public class Url : Resource
    {
        /// <summary>
        /// Gets or Sets the Hyperlink Url
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Weight always starts at 1, whatever the caller passes.
        /// </summary>
        public Url(int slideID, string url, string text, bool isBold, bool isItalic, bool isUnderlined, bool isQuoted, ShapeType shapeType)
        {
            SlideId = slideID;
            Link = url;
            Text = text;
            Weight = 1;
            IsBold = isBold;
            IsItalic = isItalic;

            IsUnderlined = isUnderlined;
            IsQuoted = isQuoted;
            ShapeType = shapeType;
        }

        /// <summary>
        /// Tests whether two url objects are equal.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>true, if they are equal; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Equality looks only at slide, text and link. Formatting, weight and shape type are
            // ignored.
            if (null == obj)
                return false;

            if (GetType() != obj.GetType())
                return false;

            var that = obj as Url;

            if (SlideId != that.SlideId)
                return false;

            // Throws if this instance's Text or Link is null.
            if (!Text.Equals(that.Text))
                return false;

            if (!Link.Equals(that.Link))
                return false;

            return true;
        }

        /// <summary>
        /// Mixes the slide and the text, fields that Equals compares, with a factor of 9, so equal
        /// urls always get equal hashes. Each step may overflow and wrap, which is harmless here.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 3;

            hashCode = 9 * hashCode + SlideId.GetHashCode();
            hashCode = 9 * hashCode + Text.GetHashCode();
            return hashCode;
        }
    }
}
