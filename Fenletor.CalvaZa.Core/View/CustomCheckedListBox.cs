using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// This class is used in the plug-in configuration window to display the initial order of all the Forms and their
    /// show/hidden value.
    /// </summary>
    public class CustomCheckedListBox : CheckedListBox
    {
        public override int ItemHeight
        {
            get
            {
                // Two extra pixels are added to each row height returned, while the setter passes
                // the value on unchanged, so reading the property back gives two more than was
                // set.
                return base.ItemHeight+2;
            }
            set
            {
                base.ItemHeight = value;
            }
        }
    }
}
