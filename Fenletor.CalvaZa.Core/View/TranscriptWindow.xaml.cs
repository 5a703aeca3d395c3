/*
 * Shows a list of transcripts in one WPF text block, with the current one marked, and moves the
 * current position by buttons and keys. The constructor reads the display options from
 * TranscriptConfigurer once and places the window. It is either borderless and maximized on a
 * chosen screen, or at saved bounds that it keeps up to date as the user moves or resizes it. It
 * then subscribes to steps.Changed, so each change of position rebuilds the whole text. Closing
 * disposes steps and writes the settings, which keeps the last bounds.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.Transcripts;
using Fenletor.CalvaZa.WPF;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// The prompter: the transcripts of the slide shown, the one being read in white (in bold and
    /// highlighted as the options say), the others in grey. Its buttons and the arrow keys move
    /// through them; the slide show moves them too (PrompterSteps).
    /// </summary>
    public partial class TranscriptWindow : Window, IAddInWindow
    {
        private readonly TranscriptConfigurer configurer;
        private readonly PrompterSteps steps;

        public TranscriptWindow(TranscriptConfigurer configurer, PrompterSteps steps)
        {
            // InitializeComponent must run first, because tbTranscripts and plButtons are created
            // by it and used just below.
            InitializeComponent();
            this.configurer = configurer;
            this.steps = steps;
            this.Title = TimecoderAddIn.GetProductName();
            // The options are read only here, so a later change to the configurer does not restyle
            // a window that is already open.
            this.tbTranscripts.FontSize = configurer.Fontsize;
            this.plButtons.Visibility = configurer.ShowButtons ? Visibility.Visible : Visibility.Collapsed;
            // Mirrored, the text reads right through the glass of a prompter.
            if (configurer.Mirror)
                this.tbTranscripts.RenderTransform = new ScaleTransform(-1, 1);

            if (configurer.FullScreen)
            {
                // Screen numbers start at 1; one that is gone gives the primary screen.
                System.Windows.Forms.Screen[] screens = System.Windows.Forms.Screen.AllScreens;
                // Example: ScreenNumber 2 with two screens picks screens[1], while 0 or 3 falls
                // through to PrimaryScreen.
                System.Drawing.Rectangle screen = (configurer.ScreenNumber >= 1 && configurer.ScreenNumber <= screens.Length
                    ? screens[configurer.ScreenNumber - 1] : System.Windows.Forms.Screen.PrimaryScreen).Bounds;
                this.WindowStyle = WindowStyle.None;
                this.ResizeMode = ResizeMode.NoResize;
                // The window is moved onto the target screen before it is maximized, so that it
                // fills that screen and not the one it opened on.
                this.Left = screen.Left;
                this.Top = screen.Top;
                this.WindowState = WindowState.Maximized;
            }
            else
            {
                // The settings object is shared by reference, so the handlers below change the
                // same object that OnClosed later writes.
                AddonWindowsSettings settings = TimecoderAddIn.GetInstance().settings.windowsSettings;
                // The starting bounds are computed by AddInWindows from the saved settings and the
                // current working areas of the screens.
                System.Drawing.Rectangle bounds = AddInWindows.GetPrompterWindowBounds(settings, AddInWindows.GetWorkingAreas());
                this.Left = bounds.Left;
                this.Top = bounds.Top;
                this.Width = bounds.Width;
                this.Height = bounds.Height;
                // These handlers only update the settings object in memory; nothing is stored
                // until the window closes.
                this.LocationChanged += (s, e) =>
                {
                    settings.PrompterWindowLeft = this.Left;
                    settings.PrompterWindowTop = this.Top;
                };
                this.SizeChanged += (s, e) =>
                {
                    settings.PrompterWindowWidth = e.NewSize.Width;
                    settings.PrompterWindowHeight = e.NewSize.Height;
                };
            }

            // The direct call after the subscription draws the first text without waiting for a
            // change.
            steps.Changed += (s, e) => ShowTranscripts();
            ShowTranscripts();
        }

        /// <summary>
        /// Clears all inlines, then adds one Run per transcript, separated by a LineBreak or a
        /// single space as configurer.Linebreak says. Example: three transcripts with Current 1
        /// give Run, separator, marked Run, separator, Run. If Current is outside 0 to Count-1, no
        /// run is marked and nothing is scrolled.
        /// </summary>
        private void ShowTranscripts()
        {
            this.tbTranscripts.Inlines.Clear();
            Run current = null;
            for (int i = 0; i < steps.Transcripts.Count; i++)
            {
                if (i > 0)
                    this.tbTranscripts.Inlines.Add(configurer.Linebreak ? (Inline)new LineBreak() : new Run(" "));
                Run run = new Run(steps.Transcripts[i]);
                if (i == steps.Current)
                {
                    current = run;
                    // Only the current run gets its own foreground; the others inherit the one set
                    // on tbTranscripts.
                    run.Foreground = Brushes.White;
                    if (configurer.Bold)
                        run.FontWeight = FontWeights.Bold;
                    if (configurer.Highlight)
                        run.Background = new SolidColorBrush(configurer.HighlightColor);
                }
                this.tbTranscripts.Inlines.Add(run);
            }
            // Once laid out, the transcript being read is scrolled into view.
            if (current != null)
                Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new System.Action(() => current.BringIntoView()));
        }

        /// <summary>
        /// Both buttons only move steps; the text is redrawn by the Changed handler, not here.
        /// </summary>
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            steps.Previous();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            steps.Next();
        }

        /// <summary>
        /// Left, Up and PageUp go back, and Right, Down, PageDown and Space go forward; any other
        /// key is ignored and e.Handled stays false.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Left:
                case Key.Up:
                case Key.PageUp:
                    steps.Previous();
                    break;
                case Key.Right:
                case Key.Down:
                case Key.PageDown:
                case Key.Space:
                    steps.Next();
                    break;
            }
        }

        /// <summary>
        /// The prompter stops following the slide show, and its place is saved.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            steps.Dispose();
            // Written after steps is disposed, this saves the bounds that the move and size
            // handlers last put in memory; in full-screen mode those handlers were never attached.
            TimecoderAddIn.GetInstance().settings.write();
            base.OnClosed(e);
        }
    }
}
