/*
 * An owner-drawn WinForms list box that paints each item itself. An item whose text equals "--" is
 * drawn as a separator with two one-pixel lines. Any other item is drawn as text centred
 * vertically, over the pressed bitmap and in white when selected. IsSeparator is shared by
 * measuring and drawing, so both agree on which rows are separators. The constructor also
 * allocates a buffered graphics surface, which Dispose releases together with the bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Fenletor.CalvaZa.Resources.Properties;

namespace Fenletor.CalvaZa.Core.View.Controls
{
    public class ListBoxEx : ListBox
    {
        private Bitmap selectedBitmap;
        private BufferedGraphicsContext currentContext;
        private BufferedGraphics myBuffer;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This is the item text that marks a separator. It is compared with Equals, so the
        /// characters must match exactly.
        /// </summary>
        private static string SeparatorString = "--";

        public delegate void ItemHover(int item);

        #region Constructor
        public ListBoxEx()
        {
            //use a none border on the style, since we are drawing the borders by us
            BorderStyle = BorderStyle.None;

            //the high lighted bitmap
            DrawMode = DrawMode.OwnerDrawFixed;
            
            selectedBitmap = Resources.Properties.Resources.listviewitem_pressed_2;

            this.DoubleBuffered = true;
            currentContext = BufferedGraphicsManager.Current;
            // The buffer is sized once, to the display rectangle as it is during construction.
            using (Graphics graphics = this.CreateGraphics())
                myBuffer = currentContext.Allocate(graphics, this.DisplayRectangle);
        }
        #endregion

        #region "Event Handlers"

        #region Measure Items
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // Separators are measured at 6 pixels and all other items at 22.
            if (IsSeparator(e.Index))
            {
                e.ItemHeight = 6;
                return;
            }
            e.ItemHeight = 22;
        }
        #endregion

        #region Draw
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The two lines sit at Top+2 and Top+3 and run from x=5 to Width-5. For example, with
            // a width of 200 they span from 5 to 195.
            if (IsSeparator(e.Index))
            {
                e.DrawBackground();
                using (Pen pen = new Pen(Color.FromArgb(221, 231, 238), 1))
                    e.Graphics.DrawLine(pen, 5, e.Bounds.Top + 2, e.Bounds.Width - 5, e.Bounds.Top + 2);
                using (Pen pen = new Pen(Color.FromArgb(197, 197, 197), 1))
                    e.Graphics.DrawLine(pen, 5, e.Bounds.Top + 3, e.Bounds.Width - 5, e.Bounds.Top + 3);
                return;
            }

            // An index of -1 can arrive when the list is empty, and nothing is drawn for it.
            if (e.Index >= this.Items.Count || e.Index <= -1)
            {
                return;
            }

            object item = Items[e.Index];
            if (item == null)
            {
                return;
            }



            Graphics graphics = e.Graphics;

            // Create the surface to draw on
            Image backImage = null;

            // Create a brush to paint the text
            Brush brush = new SolidBrush(e.ForeColor);


            // Depending on the state of the item, set values
            if ((e.State & DrawItemState.Selected) != 0)
            {
                // A selected item gets the pressed bitmap stretched over its bounds. The brush
                // made from ForeColor is disposed before it is swapped for the stock white brush.
                backImage = this.selectedBitmap;
                brush.Dispose();
                brush = Brushes.White;

            }


            if (backImage != null)
                graphics.DrawImage(backImage, e.Bounds);
            else
                e.DrawBackground();


            string itemText = Items[e.Index].ToString();

            SizeF sf = e.Graphics.MeasureString(itemText, e.Font);

            // The text starts 5 pixels from the left. It is centred vertically using the measured
            // height; for example, with a row height of 22 and text 15 high, y is Top+3.5.
            graphics.DrawString(itemText, e.Font, brush, 5, e.Bounds.Top + (e.Bounds.Height - sf.Height) / 2);
            // The stock white brush is shared and must not be disposed, so only the brush made in
            // this method is disposed here.
            if (brush != Brushes.White)
                brush.Dispose();


            // After the focus rectangle, the border is painted around the whole client area on
            // every item draw, because BorderStyle was set to None.
            e.DrawFocusRectangle();

            //all these antics are only to paint manually the border around the box
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
         }
        #endregion

        public bool IsSeparator(int item)
        {
            // Returns true only for an index inside the list whose item's ToString equals the
            // marker. Out-of-range indices such as -1 return false instead of throwing.
            return (item >= 0 && Items.Count > item && Items[item].ToString().Equals(ListBoxEx.SeparatorString))?true:false;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The buffer and bitmap are released only on an explicit dispose, not from the
                // finaliser.
                myBuffer.Dispose();
                selectedBitmap.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
