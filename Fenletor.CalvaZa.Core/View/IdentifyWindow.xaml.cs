/*
 * Shows a screen's 1-based number near the top-left corner of that screen for two and a half
 * seconds, then closes itself through a one-shot timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Interaction logic for IdentifyWindow.xaml
    /// </summary>
    public partial class IdentifyWindow : Window
    {
        public IdentifyWindow(Int32 screen)
        {
            InitializeComponent();
            // Screen indexes start at 0 but the label starts at 1, so index 0 shows "1".
            this.tbNumber.Text = (screen+1).ToString();
            DispatcherTimer timer = new DispatcherTimer();
              // screen must be a valid index into AllScreens. The window is placed 25 in from the
              // top-left corner of that screen's bounds.
              Screen[] screens = System.Windows.Forms.Screen.AllScreens;
              this.Left = screens[screen].Bounds.Left+25;
              this.Top = screens[screen].Bounds.Top+25;
           
           
                timer.Interval = new TimeSpan(0, 0, 0, 2, 500);
                timer.Tick += new EventHandler(timer_Tick);
                timer.Start();
            
        }

        public void timer_Tick(object sender, EventArgs e)
        {
            // Stopped, or the dispatcher keeps the timer and the closed window alive.
            ((DispatcherTimer)sender).Stop();
            Close();
          
        }
        

    }

}
