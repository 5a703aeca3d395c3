using System;
using System.Diagnostics;
using System.Windows;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Plays the imported media while the slide show is recorded, at the place and size of the
    /// feedback window. When the media ends, the recording's synchronizer is told when.
    /// </summary>
    public partial class PlayerWindow : Window, IPlayerWindow
    {
        public PlayerWindow(string media)
        {
            InitializeComponent();
            this.Title = TimecoderAddIn.GetProductName();

            System.Drawing.Rectangle bounds = AddInWindows.GetFeedbackWindowBounds(TimecoderAddIn.GetInstance().settings.windowsSettings,
                                                                                   AddInWindows.GetWorkingAreas());
            this.Left = bounds.Left;
            this.Top = bounds.Top;
            this.Width = bounds.Width;
            this.Height = bounds.Height;

            this.player.Source = new Uri(media);
            this.Show();
            this.player.Play();
        }

        /// <summary>
        /// Stops the media and closes the window.
        /// </summary>
        public void Stop()
        {
            this.player.Stop();
            this.Close();
        }

        private void player_MediaEnded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("The imported media ended.", "INFO");
            Synchronizer synchronization = TimecoderAddIn.GetInstance().synchronization;
            if (synchronization != null)
                synchronization.TimeMediaEnded = DateTime.Now.TimeOfDay;
        }
    }
}
