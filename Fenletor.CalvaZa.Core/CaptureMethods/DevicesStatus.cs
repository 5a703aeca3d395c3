/*
 * Checks, before recording, that devices exist for the requested streams and that the saved device
 * identifiers still match a connected device. Each check builds a fresh device provider and shows
 * an alert for the first problem it meets before returning. IsDeviceReady runs the availability
 * check first and the identifier match only if that passes, so at most one alert is shown per
 * call.
 */
#region Using Directives
using System.Collections.Generic;
using System.Diagnostics;

using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Core.Media.Capture;
using Fenletor.CalvaZa.Core.Properties;
#endregion

namespace Fenletor.CalvaZa.Core.CaptureMethods
{
    /// <summary>
    /// Check device availaibility and validity
    /// </summary>
    public class DevicesStatus
    {
        /// <summary>
        /// Check Device status (available, changed)
        /// </summary>
        /// <param name="isVideoRecorded"> Is Video is to be recorded</param>
        /// <param name="isAudioRecorded">Is Audio is to be recorded</param>
        /// <returns>True if the device is ready false otherwise</returns>
        public static bool IsDeviceReady(bool isVideoRecorded, bool isAudioRecorded)
        {
            if (!IsDeviceAvailable(isVideoRecorded, isAudioRecorded))
                return false;
            // Note the inverted sense: IsDeviceChanged returns true when the device is not usable.
            if (IsDeviceChanged(isVideoRecorded, isAudioRecorded))
                return false;

            return true;
        }

        /// <summary>
        /// Returns false, after an alert, when a requested kind of stream has no devices at all. A
        /// flag set to false skips that kind entirely.
        /// </summary>
        public static bool IsDeviceAvailable(bool isVideoRecorded, bool isAudioRecorded)
        {
            Trace.WriteLine("Check is the devices are availables", "INFO");
            IDevicesProvider provider = new DevicesProviderFactory().GetDevicesProvider();

            if (isVideoRecorded && provider.GetVideoDevices().Count == 0)
            {
                Errors.ShowAlertMessage(Messages.NoVideoCaptureDevice);
                return false;
            }
            // Audio is tested only after video passes, so with both lists empty only the video
            // alert appears.
            if (isAudioRecorded && provider.GetAudioDevices().Count == 0)
            {
                Errors.ShowAlertMessage(Messages.NoAudioCaptureDevice);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when a requested device's saved identifier is null, empty or no longer in
        /// the provider's list. It reads the identifiers from the add-in singleton's settings.
        /// </summary>
        public static bool IsDeviceChanged(bool isVideoRecorded, bool isAudioRecorded)
        {
            Trace.WriteLine("Check if the devices are accessibles", "INFO");
            IDevicesProvider provider = new DevicesProviderFactory().GetDevicesProvider();
            SettingsAddon.Setting settings = TimecoderAddIn.GetInstance().settings;

            List<IAudioDevice> audioDevices;
            List<IVideoDevice> videoDevices;
            bool videoDeviceFound = false;
            bool audioDeviceFound = false;
            // An empty or null saved identifier skips the search, so the found flag stays false
            // and the device is reported inaccessible below.
            if (isVideoRecorded && settings.mediaSettings.CaptureVideoDevice != "" && settings.mediaSettings.CaptureVideoDevice != null)
            {
                videoDevices = provider.GetVideoDevices();
                for (int i = 0; i < videoDevices.Count; i++)
                {
                    string actual = videoDevices[i].GetIdentifier().ToString();
                    // Identifiers are compared as strings through ToString with ordinal equality.
                    // The loop keeps scanning after a match, which leaves the result unchanged.
                    if (actual == settings.mediaSettings.CaptureVideoDevice)
                        videoDeviceFound = true;
                }
            }

            if (isAudioRecorded && settings.mediaSettings.CaptureAudioDevice != "" && settings.mediaSettings.CaptureAudioDevice != null)
            {
                audioDevices = provider.GetAudioDevices();
                for (int i = 0; i < audioDevices.Count; i++)
                {
                    string actual = audioDevices[i].GetIdentifier().ToString();
                    if (actual == settings.mediaSettings.CaptureAudioDevice)
                        audioDeviceFound = true;
                }
            }

            // Video is reported before audio; when both are missing, only the video alert is
            // shown.
            if (!videoDeviceFound && isVideoRecorded)
            {
                Errors.ShowAlertMessage(Messages.VideoCaptureDeviceInaccessible);
                return true;
            }
            if (!audioDeviceFound && isAudioRecorded)
            {
                Errors.ShowAlertMessage(Messages.AudioCaptureDeviceInaccessible);
                return true;
            }

            return false;
        }
    }
}
