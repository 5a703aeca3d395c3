/*
 * Shows save progress in a WPF window that an observed task drives through a fixed series of
 * stages. Setting CurrentStep stores the stage and rewrites stage icons and labels on the window's
 * dispatcher thread, so a worker thread can call it; Update then formats step and percent text
 * whose display depends on the stored stage. The Cancel button sets the close flag and raises
 * CancelProgress. Until that flag is set, OnClosing vetoes every close, so the owner must set
 * HasToClose before calling Close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Fenletor.CalvaZa.Core.Object;
using Fenletor.CalvaZa.Core.Properties;
using System.Windows.Forms;
using Fenletor.CalvaZa.Resources.Properties;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Logique d'interaction pour SaveProgressDialog.xaml
    /// </summary>
    public partial class SaveProgressDialog : Window, IObserver
    {
        /// <summary>
        /// Stages in the order ChangeStep expects them; the three MediaManagement_ members are
        /// substages shown in the media panel, and each case changes only a few controls, so later
        /// stages rely on what earlier ones set.
        /// </summary>
        public enum Step
        {
            Begin,
            MediaManagement,
                MediaManagement_SplitMedia,
                MediaManagement_MergeMedia,
                MediaManagement_CopyMedia,
            GenerateArchive,
            Finalization,
            End
        };

        /// <summary>
        /// Read by ShowProgress to choose which labels a progress update may fill.
        /// </summary>
        private Step currentStep;
        public Step CurrentStep
        {
            get { return currentStep; }
            set { currentStep = value; ChangeStep(currentStep); }
        }

        public delegate void CancelEventHandler();
        /// <summary>
        /// Raised without arguments only from the Cancel button, after hasToClose is set.
        /// </summary>
        public event CancelEventHandler CancelProgress;

        /// <summary>
        /// Close gate checked by OnClosing; false until Cancel or the owner sets it, so user
        /// attempts to close leave the window open.
        /// </summary>
        private bool hasToClose;

        public bool HasToClose
        {
            get { return hasToClose; }
            set { hasToClose = value; }
        }

        /// <summary>
        /// Three icon states, active, finished and inactive, converted once per dialog from bitmap
        /// resources into WPF image sources that ChangeStep swaps into the stage images.
        /// </summary>
        private ImageSource imgStepActive = Imaging.CreateBitmapSourceFromHBitmap(Fenletor.CalvaZa.Resources.Properties.Resources.img_step_arrow.GetHbitmap(),
            IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        private ImageSource imgStepFinished = Imaging.CreateBitmapSourceFromHBitmap(Fenletor.CalvaZa.Resources.Properties.Resources.img_step_finished.GetHbitmap(),
            IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        private ImageSource imgStepInactive = Imaging.CreateBitmapSourceFromHBitmap(Fenletor.CalvaZa.Resources.Properties.Resources.img_step_inactive.GetHbitmap(),
            IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

        #region Constructor

        public SaveProgressDialog()
        {
            // Must run first: it creates the named controls the following lines fill with
            // localized text.
            InitializeComponent();

            lblCaption.Content = Messages.SaveProgressCaption;
            lblMediaMgmt.Content = Messages.SaveProgressMedia;
            lblDataMgmt.Content = Messages.SaveProgressData;
            lblFinalization.Content = Messages.SaveProgressFinalization;
        }

        #endregion

        #region Steps

        private void ChangeStep(SaveProgressDialog.Step step)
        {
            // Invoke runs the switch synchronously on the window's thread, so callers on any
            // thread return only after the controls have changed.
            this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(
            delegate
            {
                switch (step)
                {
                    #region Begin (start everything)
                    // Resets the three stage icons and hides the media panel, but leaves the
                    // description, step and percent labels as they were.
                    case Step.Begin:
                        imgMediaMgmt.Source = imgStepInactive;
                        spMedia.Visibility = Visibility.Collapsed;
                        imgDataMgmt.Source = imgStepInactive;
                        imgFinalization.Source = imgStepInactive;
                        break;
                    #endregion

                    #region Media Management
                    case Step.MediaManagement:
                        spMedia.Visibility = Visibility.Visible;
                        imgMediaMgmt.Source = imgStepActive;
                        break;
                    #endregion

                    #region Splitting media
                    // Split makes the description visible and restarts the percent at 0%.
                    case Step.MediaManagement_SplitMedia:
                        lblDescription.Visibility = Visibility.Visible;
                        lblDescription.Content = Messages.SaveProgressSplitting;
                        lblStep.Content = Messages.SaveProgressStep;
                        lblPercent.Content = "0%";
                        break;
                    #endregion

                    #region Merging media
                    // Changes the description text but not its visibility, which stays as split or
                    // the window's markup left it.
                    case Step.MediaManagement_MergeMedia:
                        lblDescription.Content = Messages.SaveProgressMerging;
                        lblStep.Content = Messages.SaveProgressStep;
                        lblPercent.Content = "0%";
                        break;
                    #endregion

                    // Copying has no percent: description and percent are hidden and lblStep shows
                    // a fixed copying text.
                    case Step.MediaManagement_CopyMedia:
                        lblDescription.Visibility = Visibility.Hidden;
                        lblPercent.Visibility = Visibility.Hidden;
                        lblStep.Content = Messages.SaveProgressCopying;
                        lblStep.Visibility = Visibility.Visible;
                        break;
                    #region Generate Archive
                    case Step.GenerateArchive:
                        imgMediaMgmt.Source = imgStepFinished;
                        imgDataMgmt.Source = imgStepActive;
                        lblStep.Content = Messages.SaveProgressArchive;
                        break;
                    #endregion

                    #region Finalization
                    case Step.Finalization:
                        imgDataMgmt.Source = imgStepFinished;
                        imgFinalization.Source = imgStepActive;
                        lblStep.Content = Messages.SaveProgressClean;
                        break;
                    #endregion

                    #region End (Finish all)
                    // Only marks the last stage finished; the window stays open and hasToClose is
                    // not changed.
                    case Step.End:
                        imgFinalization.Source = imgStepFinished;
                        break;

                        #endregion
                }
            })
            );
        }

        private void ShowProgress(string step, string percent)
        {
            this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(
            delegate
            {
                // Every call hides the percent first, so only the split and merge cases show it
                // again.
                lblPercent.Visibility = Visibility.Hidden;
                lblStep.Visibility = Visibility.Visible;
                // Only split and merge update the step text and show the percent; in other steps
                // the label set by ChangeStep stays.
                switch (currentStep)
                {
                    case Step.MediaManagement_SplitMedia:
                        lblPercent.Visibility = Visibility.Visible;
                        // For example Step 2, TotalSteps 5 and Progression 40 show the step
                        // caption followed by 2/5, and 40%.
                        lblStep.Content = Messages.SaveProgressStep + step;
                        lblPercent.Content = percent + "%";
                        break;
                    case Step.MediaManagement_MergeMedia:
                        lblPercent.Visibility = Visibility.Visible;
                        // Merge ignores the step argument and always reports 1/1.
                        lblStep.Content = Messages.SaveProgressStep + "1/1";
                        lblPercent.Content = percent + "%";
                        break;
                }
            })
            );
        }

        #endregion

        #region IObserver Members

        public void Update(ProgressEvent p)
        {
            ShowProgress(p.Step + "/" + p.TotalSteps, p.Progression.ToString());
        }

        #endregion

        #region Buttons & Shortcuts
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Set before the event is raised so a handler that calls Close is not vetoed by
            // OnClosing.
            hasToClose = true;
            OnCancelProgress(new EventArgs());
        }

        private void OnCancelProgress(EventArgs e)
        {
            if (CancelProgress != null)
                CancelProgress();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Assigned after base.OnClosing has raised the Closing event, so this flag overrides
            // whatever Closing handlers chose for Cancel.
            e.Cancel = !hasToClose;
        }
        /// <summary>
        /// The window has no title bar, so a left press anywhere on it drags it.
        /// </summary>
        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
        #endregion
    }
}
