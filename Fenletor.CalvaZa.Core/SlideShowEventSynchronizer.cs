/*
 * Captures a screenshot of the running slide show when an event is created, and later hands that
 * image, with the slide and the event time, to the synchronization. The constructor moves the
 * player window off-screen and, on the 2016 add-in, hides the add-in windows. It then takes the
 * capture, saves it with the slide's aspect ratio and puts the player back. Synchronize records
 * the slide before the base handling runs, and Dispose deletes the saved image file.
 */
using System;
using System.IO;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.Diagnostics;
using System.Windows;

namespace Fenletor.CalvaZa.Core
{
    public class SlideShowEventSynchronizer : EventSynchronizer
    {
        protected String capturedImage;

        public SlideShowEventSynchronizer(ref Synchronizer sync, ref SlideShowWindow wn)
            : base(ref sync, wn.View.Slide)
        {
            Trace.WriteLine("CREATE SLIDESHOW EVENT", "DEBUG");



            // The player's original position, kept so that both the success path and the failure
            // path can put the window back.
            double left = 0;
            double top = 0;
            if (TimecoderAddIn.GetInstance().PlayerWindow != null)
            {
                left = TimecoderAddIn.GetInstance().PlayerWindow.Left;
                top = TimecoderAddIn.GetInstance().PlayerWindow.Top;
                // Shifting the window by its own width and height moves it off the top-left
                // corner, which keeps it out of the slide capture. UpdateWindow repaints the slide
                // show before the grab.
                TimecoderAddIn.GetInstance().PlayerWindow.Left = TimecoderAddIn.GetInstance().PlayerWindow.Width * -1;
                TimecoderAddIn.GetInstance().PlayerWindow.Top = TimecoderAddIn.GetInstance().PlayerWindow.Height * -1;
                Win32Adapter.UpdateWindow((IntPtr)wn.HWND);
            }
            System.Drawing.Image pptImage=null;
            try
            {
                // On the 2016 version the add-in's windows are hidden during the capture. They are
                // shown again whether or not the capture throws (then by the catch below).
                if (TimecoderAddIn.version == Fenletor.CalvaZa.Core.Enum.Enums.AddonVersion.Version2016)
                {
                    TimecoderAddIn.GetInstance().SetWindowsVisibility(false);
                    try
                    {
                        pptImage = Tools.GetWindowImageOffice2016(wn.HWND, wn, Tools.getDisplayScreen());
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("PowerPoint 2016 slide capture : " + e.Message, "ERROR");
                        // The rethrow sends control to the outer catch, which shows the windows
                        // again and restores the player.
                        throw;
                    }
                     TimecoderAddIn.GetInstance().SetWindowsVisibility(true);
        

                }
                else
                {
                    pptImage = Tools.GetWindowImage(wn.HWND);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("get capture slide failed : " + e.Message, "ERROR");
                if (TimecoderAddIn.version == Fenletor.CalvaZa.Core.Enum.Enums.AddonVersion.Version2016)
                {
                    TimecoderAddIn.GetInstance().SetWindowsVisibility(true);
                }
                if (TimecoderAddIn.GetInstance().PlayerWindow != null)
                {
                    TimecoderAddIn.GetInstance().PlayerWindow.Left = left;
                    TimecoderAddIn.GetInstance().PlayerWindow.Top = top;
                }
              
                // On failure the constructor returns without saving, so capturedImage stays null
                // and Dispose finds no file to delete.
                Win32Adapter.SetActiveWindow((IntPtr)wn.HWND); return;
            }
           

            Win32Adapter.SetActiveWindow((IntPtr)wn.HWND);

            // Aspect ratio from the slide setup: a slide 960 wide and 540 high gives about 1.778.
            double ratio = wn.Presentation.PageSetup.SlideWidth / wn.Presentation.PageSetup.SlideHeight;

            capturedImage = synchronization.SaveCapture(ref pptImage, ratio);
            // The in-memory image is released once it has been saved; later steps use only the
            // file path.
            pptImage.Dispose();

           

            if (TimecoderAddIn.GetInstance().PlayerWindow != null)
            {
                TimecoderAddIn.GetInstance().PlayerWindow.Left = left;
                TimecoderAddIn.GetInstance().PlayerWindow.Top = top;
            }
           

        }

        public override void Synchronize(object param)
        {
            synchronization.SynchronizePowerPointSlide(pptSlide, capturedImage, time);
            base.Synchronize(param);
        }
        public override void Dispose()
        {
            if (System.IO.File.Exists(capturedImage))
            {
                System.IO.File.Delete(capturedImage);
            }
        }
    

     
    }
}
