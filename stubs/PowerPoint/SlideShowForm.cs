// Stand-in for PowerPoint's slide show window: the current slide (drawn as Slide.Export draws it),
// next with Right, Space or a click, previous with Left, end with Escape; after the last slide,
// the end screen.
using System.Drawing;
using System.Windows.Forms;
using PowerPointModel = Microsoft.Office.Interop.PowerPoint;

namespace PowerPoint
{
    class SlideShowForm : Form
    {
        private readonly PowerPointModel.SlideShowWindow window;
        private Image image;
        private int imageSlide;
        internal bool closing;

        public SlideShowForm(PowerPointModel.SlideShowWindow window)
        {
            this.window = window;
            Text = "PowerPoint Slide Show - [" + window.Presentation.Name + "]";
            BackColor = Color.Black;
            DoubleBuffered = true;
            StartPosition = FormStartPosition.CenterScreen;
            PowerPointModel.PageSetup page = window.Presentation.PageSetup;
            // The show runs in a window 960 pixels wide with the slide's aspect ratio, while
            // PowerPoint fills the whole screen.
            ClientSize = new Size(960, (int)(960 * page.SlideHeight / page.SlideWidth));
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only Right, Space, Left and Escape are handled. PowerPoint also moves through a show
            // with keys such as Enter, N, P or Page Down.
            switch (keyData)
            {
                case Keys.Right:
                case Keys.Space:
                    window.View.Next();
                    return true;
                case Keys.Left:
                    window.View.Previous();
                    return true;
                case Keys.Escape:
                    window.View.Exit();
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
                window.View.Next();
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (window.View.State == PowerPointModel.PpSlideShowState.ppSlideShowDone)
            {
                e.Graphics.DrawString("End of slide show, click to exit.", Font, Brushes.White, 8, 8);
                return;
            }
            PowerPointModel.Slide slide = window.View.Slide;
            PowerPointModel.PageSetup page = window.Presentation.PageSetup;
            float scale = System.Math.Min(ClientSize.Width / page.SlideWidth, ClientSize.Height / page.SlideHeight);
            Size size = new Size((int)(page.SlideWidth * scale), (int)(page.SlideHeight * scale));
            if (size.Width < 1 || size.Height < 1)
                return;
            if (image == null || imageSlide != slide.SlideIndex || image.Size != size)
            {
                if (image != null)
                    image.Dispose();
                image = MainForm.Draw(slide, size.Width, size.Height);
                imageSlide = slide.SlideIndex;
            }
            e.Graphics.DrawImage(image, (ClientSize.Width - size.Width) / 2, (ClientSize.Height - size.Height) / 2, size.Width, size.Height);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            closing = true;
            if (window.Presentation.SlideShowWindow == window)
                window.View.Exit();
            base.OnFormClosing(e);
        }
    }
}
