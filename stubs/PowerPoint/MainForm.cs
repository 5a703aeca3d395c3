// Stand-in for PowerPoint's main window: the ribbon (a Slide Show tab and the add-in's tabs), the
// slide list, the selected slide and its notes. It loads the add-in as Office does and gives the
// object model its windows (IHostWindow).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using PowerPointModel = Microsoft.Office.Interop.PowerPoint;

namespace PowerPoint
{
    class MainForm : Form, PowerPointModel.IHostWindow
    {
        private readonly PowerPointModel.Application application;
        private readonly string addInPath;
        private readonly Dictionary<PowerPointModel.SlideShowWindow, SlideShowForm> shows = new Dictionary<PowerPointModel.SlideShowWindow, SlideShowForm>();
        private readonly TabControl ribbon = new TabControl() { Dock = DockStyle.Top, Height = 128 };
        private readonly ListBox slides = new ListBox() { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly PictureBox picture = new PictureBox() { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.DarkGray };
        private readonly TextBox notes = new TextBox() { Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical };
        private IOfficeEntryPoint addIn;

        /// <summary>The notes of the selected slide, which the user edits.</summary>
        internal TextBox NotesBox
        {
            get { return notes; }
        }

        /// <summary>The add-in's ribbons, as they were loaded.</summary>
        internal readonly List<OfficeRibbon> Ribbons = new List<OfficeRibbon>();
        private PowerPointModel.Slide slide;
        private bool showingNotes;
        private int hwnd;

        public MainForm(string deck, string addInPath)
        {
            this.addInPath = addInPath;
            application = new PowerPointModel.Application(this);
            if (deck != null)
                application.Caption += " - [" + application.Presentations.Open(deck).Name + "]";
            Text = application.Caption;
            ClientSize = new Size(1100, 720);
            KeyPreview = true;

            SplitContainer slideAndNotes = new SplitContainer() { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            slideAndNotes.Panel1.Controls.Add(picture);
            slideAndNotes.Panel2.Controls.Add(notes);
            SplitContainer main = new SplitContainer() { Dock = DockStyle.Fill };
            main.Panel1.Controls.Add(slides);
            main.Panel2.Controls.Add(slideAndNotes);
            Controls.Add(main);
            Controls.Add(ribbon);
            main.SplitterDistance = 220;
            slideAndNotes.SplitterDistance = 430;

            TabPage slideShow = new TabPage("Slide Show");
            ToolStrip strip = new ToolStrip() { GripStyle = ToolStripGripStyle.Hidden };
            strip.Items.Add("From Beginning (F5)", null, (sender, e) => RunSlideShow());
            slideShow.Controls.Add(strip);
            ribbon.TabPages.Add(slideShow);

            if (deck != null)
                foreach (PowerPointModel.Slide s in application.ActivePresentation.Slides)
                    slides.Items.Add(s.SlideIndex + "  " + TitleOf(s));
            slides.SelectedIndexChanged += (sender, e) => ShowSlide();
            notes.TextChanged += (sender, e) =>
            {
                // Each change rewrites the whole notes body as plain text, so its runs' formatting
                // is lost, unlike editing notes in PowerPoint.
                if (!showingNotes && slide != null)
                    NotesOf(slide).Text = notes.Text.Replace("\r\n", "\r");
            };
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            hwnd = Handle.ToInt32();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (slides.Items.Count > 0)
                slides.SelectedIndex = 0;
            LoadAddIn();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F5)
                RunSlideShow();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (addIn != null)
                addIn.Stop();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// As Office: creates the add-in and gives it the application (Startup), creates its ribbons
        /// and raises their Load, then puts its automation object in COMAddIns.
        /// </summary>
        private void LoadAddIn()
        {
            if (!File.Exists(addInPath))
            {
                Console.Error.WriteLine("POWERPNT: no add-in at " + addInPath);
                return;
            }
            try
            {
                Assembly assembly = Assembly.LoadFrom(addInPath);
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                // The add-in is found by scanning the assembly for its first concrete AddIn
                // subclass, whereas Office finds an add-in through its registration and manifest.
                Type type = types.First(t => typeof(AddIn).IsAssignableFrom(t) && !t.IsAbstract);
                addIn = (IOfficeEntryPoint)Activator.CreateInstance(type, true);
                addIn.Start(application);
                foreach (OfficeRibbon officeRibbon in addIn.CreateRibbonObjects())
                {
                    Ribbons.Add(officeRibbon);
                    ((IRibbonCallback)officeRibbon).Invoke();
                    foreach (RibbonTab tab in officeRibbon.Tabs)
                        ribbon.TabPages.Add(new RibbonView(tab));
                }
                if (ribbon.TabPages.Count > 1)
                    ribbon.SelectedIndex = 1;
                application.COMAddIns.Add(assembly.GetName().Name).Object = addIn.RequestComAddInAutomationService();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("POWERPNT: the add-in failed to load: " + e);
            }
        }

        private void RunSlideShow()
        {
            if (application.Presentations.Count > 0)
                application.ActivePresentation.SlideShowSettings.Run();
        }

        private void ShowSlide()
        {
            if (slides.SelectedIndex < 0)
                return;
            slide = application.ActivePresentation.Slides[slides.SelectedIndex + 1];
            Image old = picture.Image;
            picture.Image = Draw(slide, 960, 0);
            if (old != null)
                old.Dispose();
            showingNotes = true;
            // Line breaks (\v) show here as new lines and come back as paragraph ends once the
            // notes are edited, whereas PowerPoint keeps them as line breaks.
            notes.Text = NotesOf(slide).Text.Replace("\r\n", "\n").Replace('\r', '\n').Replace('\v', '\n').Replace("\n", "\r\n");
            showingNotes = false;
        }

        /// <summary>The slide as Slide.Export draws it.</summary>
        internal static Image Draw(PowerPointModel.Slide slide, int width, int height)
        {
            string file = Path.Combine(Path.GetTempPath(), "POWERPNT-" + Guid.NewGuid().ToString("N") + ".png");
            slide.Export(file, "PNG", width, height);
            try
            {
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(file)))
                using (Image image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static string TitleOf(PowerPointModel.Slide slide)
        {
            PowerPointModel.Shapes shapes = slide.Shapes;
            IEnumerable<PowerPointModel.Shape> named = shapes.HasTitle == Microsoft.Office.Core.MsoTriState.msoTrue
                ? new[] { shapes.Title } : shapes.Cast<PowerPointModel.Shape>();
            foreach (PowerPointModel.Shape shape in named)
                if (shape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && shape.TextFrame.TextRange.Length > 0)
                    return shape.TextFrame.TextRange.Text.Split('\r', '\v')[0];
            return "";
        }

        /// <summary>The text of the notes page's body placeholder.</summary>
        private static PowerPointModel.TextRange NotesOf(PowerPointModel.Slide slide)
        {
            foreach (PowerPointModel.Shape shape in slide.NotesPage.Shapes.Placeholders)
                if (shape.PlaceholderFormat.Type == PowerPointModel.PpPlaceholderType.ppPlaceholderBody)
                    return shape.TextFrame.TextRange;
            return null;
        }

        private T OnUi<T>(Func<T> action)
        {
            return InvokeRequired ? (T)Invoke(action) : action();
        }

        int PowerPointModel.IHostWindow.HWND
        {
            get { return hwnd; }
        }

        int PowerPointModel.IHostWindow.OpenSlideShowWindow(PowerPointModel.SlideShowWindow Wn)
        {
            return OnUi(() =>
            {
                SlideShowForm form = new SlideShowForm(Wn);
                shows[Wn] = form;
                form.Show();
                form.Activate();
                return form.Handle.ToInt32();
            });
        }

        void PowerPointModel.IHostWindow.RefreshSlideShowWindow(PowerPointModel.SlideShowWindow Wn)
        {
            OnUi(() => { shows[Wn].Invalidate(); return 0; });
        }

        void PowerPointModel.IHostWindow.CloseSlideShowWindow(PowerPointModel.SlideShowWindow Wn)
        {
            OnUi(() =>
            {
                SlideShowForm form = shows[Wn];
                shows.Remove(Wn);
                if (!form.closing)
                    form.Close();
                return 0;
            });
        }

        void PowerPointModel.IHostWindow.Quit()
        {
            BeginInvoke(new Action(Close));
        }
    }
}
