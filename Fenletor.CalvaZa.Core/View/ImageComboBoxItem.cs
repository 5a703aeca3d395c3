#region Using Directives
#endregion

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Combo box entry pairing display text with an index into an image list; -1 means no image.
    /// </summary>
    public class ImageComboBoxItem
    {
        private string _text;
        private string _description;
        private int _imageIndex;

        /// <summary>
        /// Gets or sets the item's text.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Gets or sets the item's description.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets or sets the item's image's index.
        /// </summary>
        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <code>ImageComboBoxItem</code>.
        /// </summary>
        public ImageComboBoxItem() : this("") { }

        /// <summary>
        /// Initializes a new instance of the <code>ImageComboBoxItem</code> 
        /// with the given text.
        /// </summary>
        /// <param name="text">the item's text</param>
        public ImageComboBoxItem(string text) : this(text, -1){}

        /// <summary>
        /// Initializes a new instance of the <code>ImageComboBoxItem</code> 
        /// with the given text and image index.
        /// </summary>
        /// <param name="text">the item's text</param>
        /// <param name="imageIndex">the item's image index</param>
        public ImageComboBoxItem(string text, int imageIndex)
        {
            _text = text;
            _imageIndex = imageIndex;
        }

        /// <summary>
        /// Initializes a new instance of the <code>ImageComboBoxItem</code> 
        /// with the given text, description and image index.
        /// </summary>
        /// <param name="text">the item's text</param>
        /// <param name="description">the item's description</param>
        /// <param name="imageIndex">the item's image index in the image list</param>
        public ImageComboBoxItem(string text, string description, int imageIndex)
        {
            _text = text;
            _description = description;
            _imageIndex = imageIndex;
        }

        /// <summary>
        /// Returns the string text representing the item.
        /// </summary>
        /// <returns>the item's text</returns>
        public override string ToString()
        {
            // The combo box shows the text only; the description is not part of the displayed
            // string.
            return _text;
        }
    }
}
