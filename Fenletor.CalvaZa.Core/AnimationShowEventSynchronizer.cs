/*
 * Captures the slideshow window as an image when the object is constructed and keeps the saved
 * file path in capturedImage. During the capture the player window is moved off-screen, then put
 * back in its old place. Later, Synchronize hands the slide, the path and the construction-time
 * timestamp to the shared synchronizer. Dispose deletes the file. The intended order is construct,
 * then Synchronize, then Dispose. If the capture fails, the constructor returns early and
 * capturedImage stays null.
 */
using System;
using Microsoft.Office.Interop.PowerPoint;
using System.Diagnostics;
using System.IO;
using Fenletor.CalvaZa.WPF;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Represent an event of animation with its synchronizer.
    /// </summary>
    public class AnimationShowEventSynchronizer : EventSynchronizer
    {
        #region properties

        protected string capturedImage;
        #endregion

        #region methods

        public AnimationShowEventSynchronizer(ref Synchronizer sync, ref SlideShowWindow wn)
            : base(ref sync, wn.View.Slide)
        {
            
            // These zeros are restored only under the same PlayerWindow null check, so they never
            // move a window that was not saved.
            double oldPlayerWindowLeft = 0;
            double oldPlayerWindowTop = 0;

            if (TimecoderAddIn.GetInstance().PlayerWindow != null)
            {
                // save current window position
                oldPlayerWindowLeft = TimecoderAddIn.GetInstance().PlayerWindow.Left;
                oldPlayerWindowTop = TimecoderAddIn.GetInstance().PlayerWindow.Top;

                // hide the richorder main window
                TimecoderAddIn.GetInstance().PlayerWindow.Left = TimecoderAddIn.GetInstance().PlayerWindow.Width * -1;
                TimecoderAddIn.GetInstance().PlayerWindow.Top = TimecoderAddIn.GetInstance().PlayerWindow.Height * -1;

                // make sure it's hidden
                Win32Adapter.UpdateWindow(new IntPtr(wn.HWND));
            }

            

            System.Drawing.Image capture = null;

            try
            {
                // The 2016 path hides the add-in windows around the capture and passes the display
                // screen. Other versions capture by window handle only. If the 2016 capture
                // throws, the line that restores visibility is skipped, so the catch block
                // restores it instead.
                if (TimecoderAddIn.version == Enum.Enums.AddonVersion.Version2016)
                {
                    TimecoderAddIn.GetInstance().SetWindowsVisibility(false);
                    capture = Tools.GetWindowImageOffice2016(wn.HWND, wn, Tools.getDisplayScreen());
                    TimecoderAddIn.GetInstance().SetWindowsVisibility(true);
                }
                else
                {
                    capture = Tools.GetWindowImage(wn.HWND);
                }
            }
            catch (Exception ex)
            {
                // A failed capture only skips this animation, after visibility, the player window's
                // place and focus are given back to the slideshow.
                Trace.WriteLine("get capture animation failed: " + ex.Message, "ERROR");

                if (TimecoderAddIn.version == Enum.Enums.AddonVersion.Version2016)
                {
                    TimecoderAddIn.GetInstance().SetWindowsVisibility(true);
                }
                if (TimecoderAddIn.GetInstance().PlayerWindow != null)
                {
                    TimecoderAddIn.GetInstance().PlayerWindow.Left = oldPlayerWindowLeft;
                    TimecoderAddIn.GetInstance().PlayerWindow.Top = oldPlayerWindowTop;
                }
                Win32Adapter.SetActiveWindow(new IntPtr(wn.HWND));

                // simplement ignorer l'animation
                return;
            }

            
            // Focus goes back to the slideshow window before the image is saved.
            Win32Adapter.SetActiveWindow(new IntPtr(wn.HWND));

            
            // The page's width-to-height ratio. For example, a 960×540 page gives about 1.78.
            double slideFactor = wn.Presentation.PageSetup.SlideWidth / wn.Presentation.PageSetup.SlideHeight;
            capturedImage = synchronization.SaveCapture(ref capture, slideFactor);

            // Only the saved path is kept, so the in-memory image is released here.
            capture.Dispose();

            // the main window is visible again
            if (TimecoderAddIn.GetInstance().PlayerWindow != null)
            {
                TimecoderAddIn.GetInstance().PlayerWindow.Left = oldPlayerWindowLeft;
                TimecoderAddIn.GetInstance().PlayerWindow.Top = oldPlayerWindowTop;
            }
        }

        /// <summary>
        /// The synchronizer call runs first and the base then raises EventSynchronized. If the
        /// first call throws, the event is not raised.
        /// </summary>
        public override void Synchronize(object param)
        {
            synchronization.SynchronizePowerPointAnimation(pptSlide, capturedImage, time);
            base.Synchronize(param);
        }

        #endregion

        /// <summary>
        /// File.Exists returns false for null, so an instance whose capture failed deletes nothing.
        /// </summary>
        public override void Dispose()
        {
            if (File.Exists(capturedImage))
                File.Delete(capturedImage);
        }
    }
}
