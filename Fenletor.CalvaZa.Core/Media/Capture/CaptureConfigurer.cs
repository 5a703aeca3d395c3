using System;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Capture;
using System.Diagnostics;
using System.Drawing;
using Fenletor.CalvaZa.Capture.DirectShow;

namespace Fenletor.CalvaZa.Core.Media.Capture
{
    /// <summary>
    /// This class is a special configurer which reads directly the properties from the configuration XML file and set
    /// the device and formats to the passed <code>Fenletor.CalvaZa.Capture.ICapture</code> capture object.
    /// </summary>
   public class CaptureConfigurer 
    {
       /// <summary>
       /// Configures the passed capture object with the default settings contained in the XML configuration file.
       /// </summary>
       /// <param name="capture">The <code>Fenletor.CalvaZa.Capture.ICapture</code> object to be configured.</param>
       public void ConfigureFromSettings(ref ICapture capture)
       {
           // Settings are read from the add-in singleton, so that instance must already be set up
           // before this method is called.
           Setting settings = TimecoderAddIn.GetInstance().settings;

           // Sanity checks
           if (capture == null)
               throw new ArgumentNullException();

           // A provider is created on every call, so the list of devices reflects what is plugged
           // in at that moment.
           IDevicesProvider devicesProvider = new DevicesProviderFactory().GetDevicesProvider();

           // Check whether the audio and video stream can actually be captured
           capture.CaptureVideo = settings.mediaSettings.CaptureStreamVideo;
           capture.CaptureAudio = settings.mediaSettings.CaptureStreamAudio;
         
           // Set the video device from the settings only if the current video device is different
           if (capture.GetVideoDevice() != null &&
               !capture.GetVideoDevice().GetIdentifier().Equals(settings.mediaSettings.CaptureVideoDevice) ||
               capture.GetVideoDevice() == null)
           {
               IVideoDevice videoDevice = null;

               try
               {
                   // If the saved device is gone, the default device is used; if there is no
                   // device at all, null is set and video capture is turned off further down.
                   videoDevice = devicesProvider.GetVideoDevice(settings.mediaSettings.CaptureVideoDevice);
               }
               catch (DeviceNotFoundException e)
               {
                   Trace.WriteLine("Following video device not found: " + settings.mediaSettings.CaptureVideoDevice + ". " + e.Message, "WARNING");
                   try
                   {
                       videoDevice = devicesProvider.GetDefaultVideoDevice();
                   }
                   catch (NoVideoDeviceException)
                   {
                       Trace.WriteLine("No video device found.", "INFO");
                       videoDevice = null;
                   }
               }
               catch (NoVideoDeviceException)
               {// The configured device is a priori no more present
                   Trace.WriteLine("No video device found.", "INFO");
                   // No device can be used to capture the video stream
                   videoDevice = null;
               }
               finally
               {
                   // Running in finally means the device is always set, even to null, whichever
                   // path was taken.
                   capture.SetVideoDevice(videoDevice);
               }

           }

           // Set the audio device from the settings only if the current audio device is different
           if (capture.GetAudioDevice() != null &&
               !capture.GetAudioDevice().GetIdentifier().Equals(settings.mediaSettings.CaptureAudioDevice) ||
               capture.GetAudioDevice() == null)
           {
               IAudioDevice audioDevice = null;

               try
               {
                   audioDevice = devicesProvider.GetAudioDevice(settings.mediaSettings.CaptureAudioDevice);
               }
               catch (DeviceNotFoundException e)
               {
                   Trace.WriteLine("Following audio device not found: " + settings.mediaSettings.CaptureAudioDevice + ". " + e.Message, "WARNING");
                   try
                   {
                       audioDevice = devicesProvider.GetDefaultAudioDevice();
                   }
                   catch (NoAudioDeviceException)
                   {
                       Trace.WriteLine("No audio device found.", "INFO");
                       audioDevice = null;
                   }
               }
               catch (NoAudioDeviceException)
               {
                   Trace.WriteLine("No audio device found.", "INFO");
                   audioDevice = null;
               }
               finally
               {
                   capture.SetAudioDevice(audioDevice);
               }
           }
           else
           {
               // DV mode is switched on only when the current audio device already matches the
               // settings and the saved audio and video identifiers are the same.
               if (settings.mediaSettings.CaptureAudioDevice == settings.mediaSettings.CaptureVideoDevice)
               {
                   settings.mediaSettings.CaptureDV = true;
               }
           }

           if (capture.GetVideoDevice() == null)
               capture.CaptureVideo = false;

           if (capture.GetVideoDevice() != null)
           {// There may be no video device if the device has been removed
               // DV capture needs both a device that outputs DV and the DV setting to be on.
               capture.IsDVCapture = capture.GetVideoDevice().IsOutputDeviceDV() && settings.mediaSettings.CaptureDV;
           }
           else
           {
               capture.IsDVCapture = false;
           }

           // With DV capture the audio comes from the video device, so audio capture stays on even
           // when no audio device is set.
           if (capture.GetAudioDevice() == null && !capture.IsDVCapture)
           {// If there is the video device was converting the audio too, we cannot remove the audio graph
               capture.CaptureAudio = false;
           }
           else
           {
               capture.SetVolume(settings.mediaSettings.CaptureVolume);
           }

           // Set the output format
           try
           {
               IOutputFormatFactory fmFactory = new DirectShowOutputFormatFactory();
               Fenletor.CalvaZa.Capture.Format.OutputFormat fm = null;
               // Video takes priority: the audio format is used only when no video is captured. If
               // neither stream is captured, no output format is set.
               if (capture.CaptureVideo)
               {
                   fm = fmFactory.GetOutputFormat(settings.mediaSettings.CaptureVideoFormat);
                   if (fm == null)
                   {
                       fm = fmFactory.GetDefaultVideoFormat();
                   }
                   capture.SetOutputFormat(fm);
               }
               else if (capture.CaptureAudio)
               {
                   fm = fmFactory.GetOutputFormat(settings.mediaSettings.CaptureAudioFormat);
                   if (fm == null)
                   {
                       fm = fmFactory.GetDefaultAudioFormat();
                   }
                   capture.SetOutputFormat(fm);
               }
           }
           catch (Exception e)
           {
               // Any failure while choosing the format is wrapped in a CaptureException, keeping
               // the original as the inner exception.
               throw new CaptureException("Unable to set the output format: " + e.Message, e);
           }

            if (capture.CaptureVideo)
            {
              // The frame size of the output is taken from the size of the feedback window.
              capture.SetOutputFrameSize(new Size((int)settings.windowsSettings.FeedbackWindowWidth, (int)settings.windowsSettings.FeedbackWindowHeight));
              capture.SetOutputVideoBitrate(settings.mediaSettings.FFMPEGVideobitRate);
              capture.SetOutputFrameRate(settings.mediaSettings.FFMPEGFps);
            }

            if (capture.CaptureAudio)
            {
              capture.SetOutputAudioBitrate(settings.mediaSettings.FFMPEGAudioBitRate);
              capture.SetAudioSampleRate(settings.internalSettings.CaptureProfileAudioSamplingRate);
            }


       }
    }
}
