/*
 * Drives a live capture preview inside a form. StartPreview builds a capture object, attaches the
 * chosen audio and video devices, and starts it. When a device is missing, it drops that device
 * and retries with the remaining ones. Once the parent form is shown, a thread-pool loop polls the
 * audio handler and raises VolumeChanged on the UI thread. Closing the form stops and disposes the
 * capture. Failures reach listeners through PreviewError, and success through PreviewStarted.
 */
using System;
using System.Windows.Forms;
using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Core.Media.Capture;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Fenletor.CalvaZa.Core.Properties;
using Fenletor.CalvaZa.Capture.Format;
using System.Threading;

namespace Fenletor.CalvaZa.Core.View.Capture {
    public class CaptureFormHelper {

        public event EventHandler<CaptureStartedArgs> PreviewStarted;
        public event EventHandler<MessageArgs> PreviewError;
        public event EventHandler<VolumeArgs> VolumeChanged;

        /// <summary>
        /// Carries the capture and preview flags read back from the capture object after Preview
        /// returns, so it shows what was actually enabled.
        /// </summary>
        public class CaptureStartedArgs : EventArgs {
            bool captureVideo, captureAudio, previewVideo, previewAudio;

            public CaptureStartedArgs(bool captureVideo, bool captureAudio, bool previewVideo, bool previewAudio) {
                this.captureVideo = captureVideo;
                this.captureAudio = captureAudio;
                this.previewVideo = previewVideo;
                this.previewAudio = previewAudio;
            }
            public bool CaptureVideo {
                get { return captureVideo; }
            }

            public bool CaptureAudio {
                get { return captureAudio; }
            }

            public bool PreviewVideo {
                get { return previewVideo; }
            }

            public bool PreviewAudio {
                get { return previewAudio; }
            }
        }

        public class MessageArgs : EventArgs {
            string message;
            public MessageArgs(string message) {
                this.message = message;
            }
            public string Message {
                get { return message; }
            }
        }

        public class VolumeArgs : EventArgs {
            int volume;
            int peak;
            public VolumeArgs(int volume, int peak) {
                this.volume = volume;
                this.peak = peak;
            }
            public int Volume {
                get {
                    return volume;
                }
            }
            public int Peak {
                get {
                    return peak;
                }
            }
        }

        IVideoDevice videoDevice;
        public IVideoDevice VideoDevice {
            get { return videoDevice; }
            set { videoDevice = value; }
        }

        IAudioDevice audioDevice;
        public IAudioDevice AudioDevice {
            get { return audioDevice; }
            set { audioDevice = value; }
        }

        ICapture capture;
        public ICapture Capture {
            get { return capture; }
        }

        /// <summary>
        /// Becomes true only after Preview succeeds. The Volume setter reads it to decide whether
        /// to push a new volume to the running capture.
        /// </summary>
        bool previewEnabled;

        public IAudioHandler audioHandler;
        int volume;
        /// <summary>
        /// Before a preview starts, the value is only stored; StartPreview applies it when an audio
        /// device is present.
        /// </summary>
        public int Volume {
            get { return volume; }
            set {
                volume = value;
                if (previewEnabled && capture != null) {
                    capture.SetVolume(value);
                }
            }
        }

        bool isDV;
        public bool IsDVCapture {
            get { return isDV; }
            set { isDV = value; }
        }

        /// <summary>
        /// The devices passed in are also kept as the initial ones, because StartPreview may later
        /// null the current devices after a failure.
        /// </summary>
        internal CaptureFormHelper(Form parent, IVideoDevice defaultVideoDevice, IAudioDevice defaultAudioDevice, int defaultVolume, bool isDV) {
            videoDevice = initialVideoDevice = defaultVideoDevice;
            audioDevice = initialAudioDevice = defaultAudioDevice;
            this.volume = defaultVolume;
            this.isDV = isDV;
            audioHandler = new PeakLevelAudioHandler();

            // Shown fires after the form's handle exists, so the polling loop's handle check
            // passes from the start. The loop runs on a thread-pool thread so its sleeps never
            // block the UI.
            parent.Shown += (s, a) => { ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateVolume)); };
            // Stopping on FormClosing releases the devices before the form goes away.
            parent.FormClosing += (s, a) => { StopPreview(); };

            parentForm = parent;
        }

        public IVideoDevice InitialVideoDevice {
            get { return initialVideoDevice; }
        }

        public IAudioDevice InitialAudioDevice {
            get { return initialAudioDevice; }
        }

        /// <summary>
        /// Raises VolumeChanged with the audio handler's current Value and Peak. UpdateVolume
        /// invokes it on the UI thread.
        /// </summary>
        public void SetVolume(int volume, int peak) {
            if (this.VolumeChanged != null) {
                VolumeChanged(this, new VolumeArgs(audioHandler.Value, audioHandler.Peak));
            }
        }

        protected void UpdateVolume(object param) {
            try {
                // Invoke marshals each update onto the UI thread. If the form is disposed or its
                // handle destroyed between the check and the call, ObjectDisposedException or
                // InvalidOperationException ends the loop.
                while (!parentForm.IsDisposed && parentForm.IsHandleCreated) {
                    // Polling continues even with no subscribers, so listeners added later start
                    // getting updates on the next 50 ms tick.
                    if (audioHandler != null && VolumeChanged != null) {
                        parentForm.Invoke(
                            new SetVolumeCallback(SetVolume),
                            audioHandler.Value,
                            audioHandler.Peak);
                    }
                    // A 50 ms pause gives about 20 volume updates per second.
                    Thread.Sleep(50);
                }
            } catch (ThreadAbortException) {
            } catch (ThreadInterruptedException) { 
            } catch (ObjectDisposedException) { // The app was closed
            } catch (InvalidOperationException) { } // The form's handle was destroyed
        }

        public void StartPreview(Control preview) {
            try {
                // Start the preview
                this.capture = new CaptureFactory().GetCapture();

                // Audio preview
                if (audioDevice != null) {
                    capture.PreviewAudio = true;
                    capture.SetAudioDevice(audioDevice);
                    capture.SetVolume(Volume);

                    // Audio handler for volume levels
                    capture.SetAudioHandler(audioHandler);

                    // The default audio output format is set only when an audio device is present.
                    capture.SetOutputFormat(new DirectShowOutputFormatFactory().GetDefaultAudioFormat());
                }

                // Video preview
                if (videoDevice != null) {
                    capture.PreviewVideo = true;
                    // DV mode is used only when it was requested and the video device reports DV
                    // output.
                    capture.IsDVCapture = isDV && videoDevice.IsOutputDeviceDV();
                    capture.SetVideoDevice(videoDevice);
                    capture.SetPreviewWindow(preview.Handle);
                }

                capture.Preview();

                if (PreviewStarted != null) {
                    // Raised before previewEnabled is set, so a Volume change made inside a
                    // PreviewStarted handler is stored but not yet sent to the capture.
                    PreviewStarted(this, new CaptureStartedArgs(capture.CaptureVideo, capture.CaptureAudio, capture.PreviewVideo, capture.PreviewAudio));
                }

                previewEnabled = true;
            } catch (NoAudioSourceException na) {
                Trace.WriteLine("Unable to start preview on settings dialog.", "WARNING");
                Trace.WriteLine(String.Format(Messages.NoAudioSourceForException, na.Device.GetName()), "WARNING");
                capture.Dispose();

                // Clearing audioDevice makes the retry skip the audio branch, so the preview
                // restarts with video only.
                audioDevice = null;
                StartPreview(preview);
            } catch (DeviceNotFoundException de) {
                Trace.WriteLine("Unable to start preview on settings dialog. Device not found.", "WARNING");
                Trace.WriteLine(de, "WARNING");
                if (PreviewError != null) {
                    this.PreviewError(this, new MessageArgs(de.Message));
                }
                capture.Dispose();
                // Only the device type named by the exception is cleared before the recursive
                // retry.
                switch (de.TypeOfDevice) {
                    case DeviceType.AudioDevice:
                        audioDevice = null; break;
                    case DeviceType.VideoDevice:
                        videoDevice = null; break;
                }
                StartPreview(preview);
            } catch (DeviceInUseException i) {
                this.previewEnabled = false;
                if (this.PreviewError != null) {
                    this.PreviewError(this, new MessageArgs(
                        String.Format(
                            Core.Properties.Messages.DeviceInUseException,
                            i.Device.GetName()))
                        );
                }
            } catch (MustBeInstalledException m) {
                capture.Stop();
                this.previewEnabled = false;
                if (PreviewError != null) {
                    PreviewError(this, new MessageArgs(String.Format(
                        Core.Properties.Messages.MustBeInstalledException,
                        m.Message)));
                }
            } catch (COMException e) {
                capture.Stop();
                this.previewEnabled = false;

                if (this.PreviewError != null) {
                    PreviewError(this, new MessageArgs(
                        String.Format(Core.Properties.Messages.CaptureStartException, e.Message)
                        ));
                }
            }
        }

        /// <summary>
        /// Sets capture to null, so later calls, including the one from FormClosing, do nothing.
        /// </summary>
        public void StopPreview() {
            if (capture != null) {
                capture.Stop();
                capture.Dispose();
                capture = null;
                previewEnabled = false;
            }
        }

        public void UpdateCapture() {
            if (capture != null) {
                CaptureConfigurer configurer = new CaptureConfigurer();
                // The capture is passed by ref, so the configurer may replace the instance this
                // helper holds.
                configurer.ConfigureFromSettings(ref this.capture);
            }
        }

        IVideoDevice initialVideoDevice;
        IAudioDevice initialAudioDevice;
        OutputFormat initialOutputFormat;
        Form parentForm;

        /// <summary>
        /// Its signature matches SetVolume, which lets Control.Invoke call it with the two boxed
        /// integer arguments.
        /// </summary>
        protected delegate void SetVolumeCallback(int volume, int peak);

    }
}
