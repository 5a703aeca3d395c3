/*
 * Resolves the audio and video capture devices saved in the add-in's shared settings. For each
 * kind, it first asks the device provider for the saved identifier and logs any failure as a
 * warning. It then falls back to the provider's default device, and the helper writes that
 * device's identifier, or null, back into the settings. Video is handled before audio. Afterwards,
 * media capture is switched off when a stream that is set to be captured has no device identifier
 * left.
 */
#region Using Directives
using System;
using System.Diagnostics;
using System.IO;
using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Core.Media.Capture;
#endregion

namespace Fenletor.CalvaZa.Core.CaptureMethods
{
    class DevicesInitilization
    {

        /// <summary>
        /// Assign device ID (audio & video) to settings
        /// </summary>
        public static void InitializeCaptureSettings()
        {
            Trace.WriteLine("Initialize capture settings...", "INFO");
            // A new provider is built on every call. The helpers below read the settings from the
            // same add-in singleton and write the chosen identifiers into them.
            IDevicesProvider provider = new DevicesProviderFactory().GetDevicesProvider();
            IDevice device = null;
            SettingsAddon.Setting settings = TimecoderAddIn.GetInstance().settings;

            try
            {
                // Any exception here, typed or not, only logs a warning and leaves device null,
                // which sends control to the default lookup.
                device = provider.GetVideoDevice(settings.mediaSettings.CaptureVideoDevice);
            }
            catch (DeviceNotFoundException ex)
            {
                Trace.WriteLine(ex, "WARNING");
            }
            catch (NoVideoDeviceException ex)
            {
                Trace.WriteLine(ex, "WARNING");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "WARNING");
            }

            //Set default device
            if (device == null)
            {
                Trace.WriteLine("Unable to get the previous saved video device. Trying to get the default device...", "INFO");
                // Replaces the saved video identifier with the default device's identifier, or
                // with null when no default device is returned.
                device = setDefaultVideoDevice(provider);
            }

            // Cleared so that the video result cannot be taken for a found audio device in the
            // null check after the audio lookup.
            device = null;

            try
            {
                // Same pattern as video: every failure is logged and leaves device null.
                device = provider.GetAudioDevice(settings.mediaSettings.CaptureAudioDevice);
            }
            catch (DirectoryNotFoundException ex)
            {
                Trace.WriteLine(ex, "WARNING");

            }
            catch (DeviceNotFoundException ex)
            {
                Trace.WriteLine(ex, "WARNING");

            }
            catch (NoAudioDeviceException ex)
            {
                Trace.WriteLine(ex, "WARNING");

            }

            catch (Exception ex)
            {
                Trace.WriteLine(ex, "WARNING");

            }

            //Set default device
            if (device == null)
            {
                Trace.WriteLine("Unable to get the previous saved audio device. Trying to get the default device...", "INFO");
                device = setDefaultAudioDevice(provider);
            }

            // This only ever clears CaptureMedia, never sets it. Example: no video device was
            // found, so CaptureVideoDevice is now null; if CaptureStreamVideo is true, capture is
            // disabled and the audio test is skipped.
            if (settings.mediaSettings.CaptureVideoDevice == null && settings.mediaSettings.CaptureStreamVideo)
                settings.internalSettings.CaptureMedia = false;
            else if (settings.mediaSettings.CaptureAudioDevice == null && settings.mediaSettings.CaptureStreamAudio)
                settings.internalSettings.CaptureMedia = false;

            Trace.WriteLine("Capture settings initialized.", "INFO");
        }

        /// <summary>
        /// Asks the provider for its default video device and stores that device's identifier, cast
        /// to string, in the settings. On any exception it logs, stores null and returns null.
        /// </summary>
        private static IDevice setDefaultVideoDevice(IDevicesProvider provider)
        {
            SettingsAddon.Setting settings = TimecoderAddIn.GetInstance().settings;
            IDevice device = null;
            try
            {
                device = provider.GetDefaultVideoDevice();
            }

            catch (NoVideoDeviceException)
            {
                Trace.WriteLine("No video devices found.", "INFO");
                device = null;
            }

            catch (Exception ex)
            {
                Trace.WriteLine(ex, "WARNING");
                device = null;
            }


            // A null device leaves the setting null, which the caller's final check reads.
            if (device != null)
                settings.mediaSettings.CaptureVideoDevice = (string)device.GetIdentifier();
            else
                settings.mediaSettings.CaptureVideoDevice = null;

            return device;
        }

        /// <summary>
        /// Audio counterpart of setDefaultVideoDevice, with the same logging and null handling.
        /// </summary>
        private static IDevice setDefaultAudioDevice(IDevicesProvider provider)
        {
            IDevice device = null;
            SettingsAddon.Setting settings = TimecoderAddIn.GetInstance().settings;

            try
            {
                device = provider.GetDefaultAudioDevice();
            }
            catch (NoAudioDeviceException)
            {

                Trace.WriteLine("No audio device found.", "INFO");
                device = null;
            }

            catch (Exception ex)
            {
                Trace.WriteLine(ex, "WARNING");
                device = null;
            }


            if (device != null)
                settings.mediaSettings.CaptureAudioDevice = (string)device.GetIdentifier();
            else
                settings.mediaSettings.CaptureAudioDevice = null;

            return device;
        }
    }
}
