/*
 * A progress window that shows observer updates as a slide counter, a progress bar and a
 * percentage, and that stays open until its owner allows it to close.
 */
using System;
using System.Windows;
using Fenletor.CalvaZa.Core.Properties;
using Fenletor.CalvaZa.Core.Object;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Logique d'interaction pour ResourceProgressDialog.xaml
    /// </summary>
    public partial class ResourceProgressDialog : Window, IObserver
    {
        private Boolean hasToClose = false;
        public Boolean HasToClose
        {
            get { return hasToClose; }
            set { hasToClose = value; }
        }


        public ResourceProgressDialog()
        {
            InitializeComponent();
            this.MainWindow.Title = Messages.ResourcesProgressTitle;
            this.lblSlide.Content = Messages.ResourcesProgressSlide;
            this.lblWait.Content = Messages.ResourcesProgressWait;
        }

        private void ShowProgress(System.Int32 currentSlide, System.Int32 totalSlide, System.Int32 progression)
        {
            // Dispatcher.Invoke runs the update on the window's UI thread and waits for it to
            // finish, so Update can be called from another thread.
            this.Dispatcher.Invoke(
                new System.Windows.Forms.MethodInvoker(() =>
                {
                    // For step 3 of 12 at progression 25, the label ends in "3/12", the bar is at
                    // 25 and the text reads "25%".
                    this.lblSlide.Content = Messages.ResourcesProgressSlide + currentSlide + "/" + totalSlide;
                    this.pbProgress.Value = progression;
                    this.tbPercent.Text = progression.ToString() + "%";
                }));

        }

        public void Update(ProgressEvent p)
        {
            ShowProgress(p.Step, p.TotalSteps, p.Progression);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Closing is cancelled unless HasToClose is true, so the user cannot close the dialog;
            // the owner must set HasToClose before calling Close.
            e.Cancel = !hasToClose;
        }
         

    }
}
