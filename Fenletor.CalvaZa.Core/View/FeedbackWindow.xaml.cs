using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using Fenletor.CalvaZa.Core.Media.Capture;
using Fenletor.CalvaZa.Core.Properties;
using Fenletor.CalvaZa.Core.SettingsAddon;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// The capture preview: the add-in's capture, configured from the settings, previews into this
    /// window, at the place and size kept in AddonWindowsSettings. The window keeps its place there.
    /// </summary>
    public partial class FeedbackWindow : Window, IAddInWindow
    {
        public FeedbackWindow()
        {
            InitializeComponent();
            this.Title = TimecoderAddIn.GetProductName();

            AddonWindowsSettings settings = TimecoderAddIn.GetInstance().settings.windowsSettings;
            System.Drawing.Rectangle bounds = AddInWindows.GetFeedbackWindowBounds(settings, AddInWindows.GetWorkingAreas());
            this.plPreview.Width = bounds.Width;
            this.plPreview.Height = bounds.Height;
            this.Left = bounds.Left;
            this.Top = bounds.Top;

            this.LocationChanged += (s, e) =>
            {
                settings.FeedbackWindowLeft = this.Left;
                settings.FeedbackWindowTop = this.Top;
            };
            // The preview needs the window's handle, which exists from here on.
            this.SourceInitialized += (s, e) => StartPreview();
        }

        /// <summary>
        /// Without a video device, or when the capture cannot start, the window says so instead.
        /// </summary>
        private void StartPreview()
        {
            try
            {
                if (TimecoderAddIn.Capture == null)
                    TimecoderAddIn.Capture = new CaptureFactory().GetCapture();
                new CaptureConfigurer().ConfigureFromSettings(ref TimecoderAddIn.Capture);

                if (TimecoderAddIn.Capture.GetVideoDevice() == null)
                {
                    Trace.WriteLine("No video device to preview.", "WARNING");
                    ShowMessage(Messages.NoVideoCaptureDevice);
                    return;
                }
                TimecoderAddIn.Capture.PreviewVideo = true;
                TimecoderAddIn.Capture.SetPreviewWindow(new WindowInteropHelper(this).Handle);
                TimecoderAddIn.Capture.Preview();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Unable to start the preview: " + ex.Message, "ERROR");
                ShowMessage(String.Format(Messages.CaptureStartException, ex.Message));
            }
        }

        private void ShowMessage(string message)
        {
            this.tbMessage.Text = message;
            this.tbMessage.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The preview ends with the window, unless a recording goes on with the capture.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (TimecoderAddIn.Capture != null && TimecoderAddIn.GetInstance().synchronization == null)
            {
                TimecoderAddIn.Capture.Stop();
                TimecoderAddIn.Capture.Dispose();
                TimecoderAddIn.Capture = null;
            }
            TimecoderAddIn.GetInstance().settings.write();
            base.OnClosed(e);
        }
    }
}
