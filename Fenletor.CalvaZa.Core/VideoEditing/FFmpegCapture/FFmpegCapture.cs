using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Linq;

using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.VideoEditing.FFmpegErrorCapture;
using Fenletor.CalvaZa.Core.SettingsAddon;

namespace Fenletor.CalvaZa.Core.VideoEditing.FFmpegCapture
{
    /// <summary>
    /// This class provides all necessary methods to use FFmpeg in Windows station.
    /// 
    /// To use this class, FFmpeg needs to be download and installed.
    /// </summary>
    class FFMPegCapture
    {
        const int defaultBufferSize = 100000;
        const int defaultFramerate = 25; // 25 frames by second
        const int defaultAudioBitRate = 128; // 128 kB/s
        const int defaultVideoBitRate = 500; // 500 kB/s
        const string defaultResolution = "640x480";
        const string defaultAudioCodec = "wmav2";
        const string defaultVideoCodec = "wmv2";

        private const String CODEC_WMV2 = "wmv2";
        private const String CODEC_WMAv2 = "wmav2";
        private const String CODEC_MPEG4 = "mpeg4";
        private const String CODEC_AAC = "aac";

        // parameters for getting devices use by FFmpeg
        private const String getDevicesCommandLine = "-list_devices true -f dshow -i dummy";
        // parameters for getting capabilities of camera
        private const String getCapabilitiesCommandLine = "-list_options true -f dshow -i video="; // <your_device_name>

        // Save all devices by name.
        public IDictionary<string, Camera> cameras;
        public IDictionary<string, Microphone> microphones;

        // the FFMpeg process
        public Process ffmpegProcess;
        public FFmpegCaptureError ffmpegError;

        // write command on this stream writer for behind FFmpeg processing
        private static StreamWriter backgroundProcessStreamWriter;
        // the thread that starts the recording; stopRecord waits for it
        private Thread recordThread;

        // The file path of FFmpeg.exe
        private String ffmpegFilepath;
        private String tempoFile;

        public FFMPegCapture(String exeFilePath)
        {
            this.cameras = new Dictionary<string, Camera>();
            this.microphones = new Dictionary<string, Microphone>();

            this.ffmpegFilepath = exeFilePath;
        }

        /// <summary>
        /// Escape double quotes so that a value stays inside its quoted command line argument.
        /// </summary>
        private static String EscapeArgument(String value)
        {
            // A null value is returned unchanged. Otherwise each double quote is preceded by a
            // backslash.
            return value == null ? value : value.Replace("\"", "\\\"");
        }

        private String ExecuteBackground(String exePath, String parameters, bool detectError)
        {
            Trace.WriteLine("#in# FFmpegCapture=>ExecuteBackground", "INFO");
            String result = String.Empty;

            Trace.WriteLine("\r\n|| EXECUTE FFMPEG || :\r\n\"" + exePath + "\" " + parameters + "\r\n", "INFO");

            // Start the child process
            ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();

            // Redirects the standard output of the command.
            // This parameter must be combined with UseShellExucute=False
            myProcessStartInfo.UseShellExecute = false;

            // Do not create the black window
            myProcessStartInfo.CreateNoWindow = true;

            // Redirect output and error for 
            myProcessStartInfo.RedirectStandardOutput = true;
            myProcessStartInfo.RedirectStandardInput = true;
            myProcessStartInfo.RedirectStandardError = true;
            myProcessStartInfo.StandardErrorEncoding = new UTF8Encoding(true);
            myProcessStartInfo.FileName = exePath;
            myProcessStartInfo.Arguments = parameters;

            ffmpegProcess = Process.Start(myProcessStartInfo);

            Trace.WriteLine("## FFmpegCapture=>ExecuteBackground detectError=" + detectError, "INFO");
            
            // During recording, standard error is drained line by line on a separate thread so the
            // process can keep running. Without this, the pipe would fill and the encoder could
            // stall.
            if (detectError)
            {
                Trace.WriteLine("## FFmpegCapture=>ExecuteBackground Error", "ERROR");
                StreamReader sr = ffmpegProcess.StandardError;
                Thread t = new Thread(() => detectErrorWhilerecording(sr));
                t.Start();
            }
            else
            {
                // ReadToEnd returns only when the encoder closes standard error, so this call
                // blocks until listing commands such as device or option enumeration have
                // finished.
                result = ffmpegProcess.StandardError.ReadToEnd();
            }
            

            // The input writer is kept in a static field so stopRecord can send the quit key to
            // the most recently started process.
            backgroundProcessStreamWriter = ffmpegProcess.StandardInput;

            Trace.WriteLine("#out# FFmpegCapture=>ExecuteBackground result = " + result, "INFO");
            return result;
        }

        private void detectErrorWhilerecording(StreamReader sr)
        {
            Trace.WriteLine("#in# FFmpegCapture=>detectErrorWhilerecording", "INFO");
            String output = "";

            // The loop ends only when standard error is closed, which happens when the encoder
            // exits.
            while ((output = sr.ReadLine()) != null)
            {
                if (output != String.Empty)
                {
                    Trace.WriteLine("#in# FFmpegCapture=>detectErrorWhilerecording, " + output, "INFO");
                    // Each line containing "Input/output error" starts its own STA thread that
                    // calls ffmpegError. This lets the reading loop keep draining output. A
                    // repeated error line therefore triggers the handler again.
                    if (output.Contains("Input/output error"))
                    {
                        Trace.WriteLine("## FFmpegCapture=>detectErrorWhilerecording, " + output, "ERROR");
                        Thread t = new Thread(new ParameterizedThreadStart(ffmpegError.errorWhileRecording));
                        t.SetApartmentState(ApartmentState.STA);
                        t.Start(output);
                    }
                }
            }
            Trace.WriteLine("#out# FFmpegCapture=>detectErrorWhilerecording", "INFO");
        }

        /// <summary>
        /// Get a device name in a ffmpeg output.
        /// </summary>
        /// <param name="outputLine">The line of ouput during getting devices.</param>
        /// <returns>A device name.</returns>
        private String getDeviceNamefromFFMPEGline(String outputLine)
        {
            // Takes the text between the first and the last double quote. For example, [dshow @
            // 0x1] "Cam A" yields Cam A. Quotes inside the name are kept because the last quote is
            // used as the end.
            int indexStart = outputLine.IndexOf("\"");
            int indexEnd = outputLine.LastIndexOf("\"");

            String deviceName = outputLine.Substring(indexStart + 1, indexEnd - indexStart - 1);
            return deviceName;
        }

        /// <summary>
        /// Get all cameras and microphones listed by FFmpeg.
        /// </summary>
        public List<Device> getDevices()
        {
            Trace.WriteLine("#in# FFmpegCapture=>getDevices", "INFO");
            List<Device> devices = new List<Device>();
            bool isVideoDevice = false;
            bool isAudioDevice = false;

            // initial all data about cameras and microphones
            this.microphones.Clear();
            this.cameras.Clear();

            // A) Get devices : cameras(video) and audios
            // "-list_devices true -f dshow -i dummy"
            String outputGetDevices = this.ExecuteBackground(ffmpegFilepath, getDevicesCommandLine, false);
            Trace.WriteLine("## FFmpegCapture=>getDevices, list devices: " + outputGetDevices, "INFO");

            // B) load all ffmpeg output lines
            String[] lines = outputGetDevices.Split(Environment.NewLine.ToCharArray());

            // C) save the device information (microphone or camera) to appropriate properties
            foreach (string outputLine in lines)
            {
                // The "video devices" and "audio devices" header lines switch which list the
                // following device lines go into. Device lines seen before any header are ignored,
                // and so is the "Alternative name" line that follows each device.
                if (outputLine.Contains("dshow"))
                {
                    if (outputLine.Contains("video devices"))
                    {
                        isVideoDevice = true;
                        isAudioDevice = false;
                    }
                    else if (outputLine.Contains("audio devices")) 
                    {
                        isAudioDevice = true;
                        isVideoDevice = false;
                    }
                    else if (!outputLine.Contains("Could not enumerate") && !outputLine.Contains("Alternative name"))
                    {
                        
                        if (isAudioDevice)
                        {
                            Microphone m = new Microphone(getDeviceNamefromFFMPEGline(outputLine));
                            // The dictionary is keyed by name, so a repeated name replaces the
                            // earlier entry. The returned list keeps both. The list gets a
                            // separate instance, not the one stored in the dictionary.
                            this.microphones[m.name] = m;

                            devices.Add(new Microphone(getDeviceNamefromFFMPEGline(outputLine)));
                            Trace.WriteLine("## FFmpegCapture=>getDevices Add microphone: " + m.name, "INFO");
                        }
                        else if (isVideoDevice)
                        {
                            Camera c = new Camera(getDeviceNamefromFFMPEGline(outputLine));
                            // Same rule as for microphones: a repeated camera name overwrites the
                            // dictionary entry but is appended to the list again, as a separate
                            // object.
                            this.cameras[c.name] = c;

                            devices.Add(new Camera(getDeviceNamefromFFMPEGline(outputLine)));
                            Trace.WriteLine("## FFmpegCapture=>getDevices Add camera: " + c.name, "INFO");
                        }
                    }
                }
            }
            Trace.WriteLine("## FFmpegCapture=>getDevices Devices Count: " + devices.Count(), "INFO");

            Trace.WriteLine("#out# FFmpegCapture=>getDevices", "INFO");
            return devices;
        }

        /// <summary>
        /// Get capability of a video device.
        /// </summary>
        /// <param name="FFmpegOutputLine">the line of ffmpeg output to analyze</param>
        /// <returns>The camera capability if parameter is correct else null.</returns>
        private VideoCapability getCapability(String FFmpegOutputLine)
        {
            Trace.WriteLine("#in# FFmpegCapture=>getCapability FFmpegOutputLine=" + FFmpegOutputLine, "INFO");

            // Lines without "pixel_format", such as headers and banners, give null so the caller
            // skips them.
            if (!FFmpegOutputLine.Contains("pixel_format"))
            {
                return null;
            }

            try
            {
                VideoCapability capability = new VideoCapability();

                // The line is split on single spaces, so runs of spaces produce empty tokens.
                // These match none of the keywords. A line like pixel_format=yuyv422 min s=640x480
                // fps=5 max s=1280x720 fps=30 gives format yuyv422, min 640x480 at 5 and max
                // 1280x720 at 30.
                String[] properties = FFmpegOutputLine.Split(' ');

                for (int i = 0; i < properties.Length; i++)
                {
                    String property = properties[i];

                    if (property.Contains("pixel_format") || property.Contains("vcodec"))
                    {
                        if (property.Contains('='))
                        {
                            capability.pixelFormat = property.Split('=')[1];
                        }                        
                    }
                    else if (property.Contains("min") && ((i + 2) < properties.Length))
                    {
                        if (properties[i + 1].Contains('='))
                        {
                            capability.resolutionMin = properties[i + 1].Split('=')[1];
                        }
                            
                        if (properties[i + 2].Contains('='))
                        {
                            String value = properties[i + 2].Split('=')[1];
                            // An "inf" rate is stored as the default 25 fps.
                            if (value.Equals("inf"))
                            {
                                capability.fpsMin = FFMPegCapture.defaultFramerate;
                            }
                            else
                            {
                                try
                                {
                                    // Invariant culture makes the dot the decimal separator
                                    // whatever the system locale. The cast truncates, so 29.97
                                    // becomes 29. An unparsable value falls back to 25.
                                    capability.fpsMin = (int)Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                                }
                                catch (Exception)
                                {
                                    Trace.WriteLine("#in# FFmpegCapture=>getCapability fpsMin=" + value, "ERROR");
                                    capability.fpsMin = FFMPegCapture.defaultFramerate;
                                }
                            }

                        }
                            
                    }
                    else if (property.Contains("max") && (i + 2) < properties.Length)
                    {
                        if (properties[i + 1].Contains('='))
                        {
                            capability.resolutionMax = properties[i + 1].Split('=')[1];
                        }
                            
                        if (properties[i + 2].Contains('='))
                        {
                            String value = properties[i + 2].Split('=')[1];
                            if (value.Equals("inf"))
                            {
                                capability.fpsMax = FFMPegCapture.defaultFramerate;
                            }
                            else
                            {
                                try
                                {
                                    // Same parsing as the minimum: invariant culture, truncated to
                                    // an int, and 25 for "inf" or an unparsable value.
                                    capability.fpsMax = (int)Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                                }
                                catch (Exception)
                                {
                                    Trace.WriteLine("#in# FFmpegCapture=>getCapability fpsMin=" + value, "ERROR");
                                    capability.fpsMax = FFMPegCapture.defaultFramerate;
                                }
                                
                            }
                        }
                            
                    }
                }


                Trace.WriteLine("#out# FFmpegCapture=>getCapability", "INFO");
                return capability;
            }
            catch (Exception e)
            {
                Trace.WriteLine("#error# FFmpegCapture=>getCapability message=>" + e.Message, "INFO");
                return null;
            }
        }

        /// <summary>
        /// Get all camera capabilities. Capabilities are saved in settings respectively to the camera index.
        /// You can get different informations about camera supported formats to use in getCapabilities method.
        /// </summary>
        public void getCapabilities(Device d)
        {
            Trace.WriteLine("#in# FFmpegCapture=>getCapabilities", "INFO");
            // Only video devices are queried. For any other type this method does nothing.
            if (d.type == Device.deviceType.Video)
            {
                // The device name is escaped and wrapped in quotes so that names containing spaces
                // stay one argument.
                String outputGetCapability = this.ExecuteBackground(ffmpegFilepath, getCapabilitiesCommandLine + '"' + EscapeArgument(d.name) + '"', false);

                // Analyze output and save capabilities
                String[] lines = outputGetCapability.Split(Environment.NewLine.ToCharArray());
                foreach (string line in lines)
                {
                    VideoCapability c = getCapability(line);

                    // A capability equal to one already on the camera is not added again, so
                    // calling this repeatedly doesn't grow the list.
                    if (c != null
                    && !((Camera)d).capability.Any(VideoCapability => VideoCapability.equals(c))
                    )
                    {
                        ((Camera)d).capability.Add(c);
                    }
                }
            }
            Trace.WriteLine("#out# FFmpegCapture=>getCapabilities", "INFO");

        }

        /// <summary>
        /// Record the audio and the video.
        /// 
        /// The video have default framerate (25fps) and default audio and video bitrate (128 kb/s and 500kb/s respectively).
        /// </summary>
        /// <param name="videoDevice">The camera used for recording.</param>
        /// <param name="audioDevice">The microphone used for recording.</param>
        /// <param name="output">To full path of the movie.</param>
        public void record(Camera videoDevice, Microphone audioDevice, String output)
        {
            Trace.WriteLine("#in# FFmpegCapture=>record1", "INFO");
            FileInfo fileOutput = new FileInfo(output);

            // The extension comparison is exact and case-sensitive, so ".MP4" takes the last
            // branch and gets WMV2/WMAv2 codecs.
            if (fileOutput.Extension == ".wmv")
            {
                record(videoDevice, audioDevice, output, defaultFramerate, defaultAudioBitRate, defaultVideoBitRate,
                    defaultResolution, CODEC_WMV2, CODEC_WMAv2);
            }
            else if (fileOutput.Extension == ".mp4")
            {
                record(videoDevice, audioDevice, output, defaultFramerate, defaultAudioBitRate, defaultVideoBitRate,
                    defaultResolution, CODEC_MPEG4, CODEC_AAC);
            }
            else
            {
                record(videoDevice, audioDevice, output, defaultFramerate, defaultAudioBitRate, defaultVideoBitRate,
                    defaultResolution, CODEC_WMV2, CODEC_WMAv2);
            }
            Trace.WriteLine("#out# FFmpegCapture=>record1", "INFO");
        }

        /// <summary>
        /// Record the audio and the video with specific framerate, bitrate video and audio.
        /// </summary>
        /// <param name="videoDevice">The camera used for recording.</param>
        /// <param name="audioDevice">The microphone used for recording.</param>
        /// <param name="output">The full path of the movie.</param>
        /// <param name="framerate">The number of frames per second</param>
        /// <param name="audioBitRate">The audio bitrate in kilo byte.</param>
        /// <param name="videoBitRate">The video bitrate in kilo byte.</param>
        public void record(Camera videoDevice, Microphone audioDevice, String output, int framerate, int audioBitRate, int videoBitRate)
        {
            Trace.WriteLine("#in# FFmpegCapture=>record2", "INFO");
            FileInfo fileOutput = new FileInfo(output);

            if (fileOutput.Extension == ".wmv")
            {
                record(videoDevice, audioDevice, output, framerate, audioBitRate, videoBitRate,
                    defaultResolution, CODEC_WMV2, CODEC_WMAv2);
            }
            else if (fileOutput.Extension == ".mp4")
            {
                record(videoDevice, audioDevice, output, framerate, audioBitRate, videoBitRate,
                    defaultResolution, CODEC_MPEG4, CODEC_AAC);
            }
            else
            {
                record(videoDevice, audioDevice, output, framerate, audioBitRate, videoBitRate,
                    defaultResolution, CODEC_WMV2, CODEC_WMAv2);
            }
            Trace.WriteLine("#out# FFmpegCapture=>record2", "INFO");
        }

        /// <summary>
        /// Record the audio and the video with specific framerate, bitrate video, audio and resolution.
        /// </summary>
        /// <param name="videoDevice">The camera used for recording.</param>
        /// <param name="audioDevice">The microphone used for recording.</param>
        /// <param name="output">The full path of the movie.</param>
        /// <param name="resolution">The resolution of camera.</param>
        /// <param name="fps">The number of frames per second</param>
        /// <param name="audioBitRate">The audio bitrate in kilo byte.</param>
        /// <param name="videoBitRate">The video bitrate in kilo byte.</param>
        public void record(Camera videoDevice, Microphone audioDevice, String output,
            String resolution, int fps, int audioBitRate, int videoBitRate)
        {
            Trace.WriteLine("#in# FFmpegCapture=>record3", "INFO");
            FileInfo fileOutput = new FileInfo(output);

            if (fileOutput.Extension == ".wmv")
            {
                record(videoDevice, audioDevice, output, fps, audioBitRate, videoBitRate, resolution,
                    CODEC_WMV2, CODEC_WMAv2);
            }
            else if (fileOutput.Extension == ".mp4")
            {
                record(videoDevice, audioDevice, output, fps, audioBitRate, videoBitRate, resolution,
                    CODEC_MPEG4, CODEC_AAC);
            }
            else
            {
                record(videoDevice, audioDevice, output, fps, audioBitRate, videoBitRate, resolution,
                    CODEC_WMV2, CODEC_WMAv2);
            }
            Trace.WriteLine("#in# FFmpegCapture=>record3", "INFO");
        }

        /// <summary>
        /// Record the video (and audio).
        /// </summary>
        /// <param name="videoDevice">The camera used for recording.</param>
        /// <param name="audioDevice">The microphone used for recording.</param>
        /// <param name="output">The full path of the movie.</param>
        /// <param name="framerate">The number of frames per second</param>
        /// <param name="audioBitRate">The audio bitrate in kilo byte.</param>
        /// <param name="videoBitRate">The video bitrate in kilo byte.</param>
        public void record(Camera videoDevice, Microphone audioDevice, String output, int framerate, int audioBitRate, int videoBitRate, 
            String resolution, String codecVideo, String codecAudio)
        {
            Trace.WriteLine("#in# FFmpegCapture=>record4", "INFO");
            FileInfo fileOutput = new FileInfo(output);

            // An .mp4 recording is written first to an underscore-prefixed file in the same
            // folder, for example C:\v\clip.mp4 becomes C:\v\_clip.mp4. stopRecord later turns it
            // into the requested name. Every other extension is written directly.
            if (fileOutput.Extension == ".mp4")
            {
                tempoFile = fileOutput.DirectoryName + @"\_" + fileOutput.Name;
            }
            else
            {
                tempoFile = output;
            }

            StringBuilder commandLine = new StringBuilder();
            commandLine.Append(" -y").Append(" -f ").Append("dshow");
            // The -s option is added only when a resolution is given, and before -i, so it asks
            // the camera for that size. An empty string leaves the device at its own default.
            if (resolution != String.Empty)
            {
                commandLine.Append(" -s ").Append(resolution);
            }
            // The real-time input buffer is defaultBufferSize with a "k" suffix, so 100000k, about
            // 100 MB. Because these options appear before -i, they apply to the capture device
            // rather than to the output.
            commandLine.Append(" -rtbufsize " ).Append(defaultBufferSize).Append("k")
                       .Append(" -i video=\"").Append(EscapeArgument(videoDevice.name)).Append("\":audio=\"").Append(EscapeArgument(audioDevice.name)).Append("\"")
                       .Append(" -c:v ").Append(codecVideo).Append(" -b:v ").Append(videoBitRate).Append("k")
                       .Append(" -c:a ").Append(codecAudio).Append(" -b:a ").Append(audioBitRate).Append("k");

            // "Focusrite Scarlett Solo USB"
            if (audioDevice.name.ToLower().Contains("scarlett"))
            {
                commandLine.Append(" -ac ").Append("1");
            }

            // The -r option comes after the input, so it sets the output frame rate. The quoted
            // target is the temporary file, not necessarily the requested output.
            commandLine.Append(" -r ").Append(framerate)
                       .Append(" \"").Append(EscapeArgument(tempoFile)).Append("\"");

            String commandLineString = commandLine.ToString();

            // The encoder is started on its own thread so record returns immediately. stopRecord
            // waits for that thread to have run ExecuteBackground before it uses the process and
            // its input writer.
            recordThread = new Thread(() => ExecuteBackground(ffmpegFilepath, commandLineString, true));
            recordThread.Start();
            Trace.WriteLine("#out# FFmpegCapture=>record4", "INFO");
        }

        /// <summary>
        /// Record just the audio.
        /// </summary>
        /// <param name="audioDevice">The microphone used for recording.</param>
        /// <param name="output">The full path of the movie.</param>
        public void audioRecord(Microphone audioDevice, String output)
        {
            Trace.WriteLine("#in# FFmpegCapture=>audioRecord1", "INFO");
            FileInfo fileOutput = new FileInfo(output);

            // The extension comparison is exact. Anything other than ".mp3", including upper case,
            // is encoded with WMAv2.
            if (fileOutput.Extension == ".wma")
            {
                audioRecord(audioDevice, output, defaultAudioBitRate, CODEC_WMAv2);
            }
            else if (fileOutput.Extension == ".mp3")
            {
                audioRecord(audioDevice, output, defaultAudioBitRate, "libmp3lame");
            }
            else
            {
                audioRecord(audioDevice, output, defaultAudioBitRate, CODEC_WMAv2);
            }
            Trace.WriteLine("#in# FFmpegCapture=>audioRecord1", "INFO");
        }

        /// <summary>
        /// Record just the audio.
        /// </summary>
        /// <param name="audioDevice">The microphone used for recording.</param>
        /// <param name="output">The full path of the movie.</param>
        /// <param name="audioBitRate">The audio bitrate in kilo byte.</param>
        public void audioRecord(Microphone audioDevice, String output, int audioBitRate)
        {
            Trace.WriteLine("#in# FFmpegCapture=>audioRecord1", "INFO");
            FileInfo fileOutput = new FileInfo(output);

            if (fileOutput.Extension == ".wma")
            {
                audioRecord(audioDevice, output, audioBitRate, CODEC_WMAv2);
            }
            else if (fileOutput.Extension == ".mp3")
            {
                audioRecord(audioDevice, output, audioBitRate, "libmp3lame");
            }
            else
            {
                audioRecord(audioDevice, output, audioBitRate, CODEC_WMAv2);
            }
            Trace.WriteLine("#in# FFmpegCapture=>audioRecord1", "INFO");
        }

        /// <summary>
        /// Record just the audio.
        /// </summary>
        /// <param name="audioDevice">The microphone used for recording.</param>
        /// <param name="output">The full path of the movie.</param>
        /// <param name="audioBitRate">The audio bitrate in kilo byte.</param>
        /// <param name="audioCodec">The name of audio codec to use.</param>
        public void audioRecord(Microphone audioDevice, String output, int audioBitRate, String audioCodec)
        {
            Trace.WriteLine("#in# FFmpegCapture=>audioRecord2", "INFO");
            // Audio output is written directly to the requested file with no temporary name.
            // stopRecord therefore only waits for the process to finish here.
            tempoFile = output;

            StringBuilder commandLine = new StringBuilder();
            commandLine.Append(" -y").Append(" -f ").Append("dshow").Append(" -rtbufsize ").Append(defaultBufferSize).Append("k")
                       .Append(" -i audio=\"").Append(EscapeArgument(audioDevice.name)).Append("\"")
                       .Append(" -c:a ").Append(audioCodec).Append(" -b:a ").Append(audioBitRate).Append("k");

            // "Focusrite Scarlett Solo USB"
            if (audioDevice.name.ToLower().Contains("scarlett"))
            {
                commandLine.Append(" -ac ").Append("1");
            }
            
            commandLine.Append(" \"").Append(EscapeArgument(output)).Append("\"");

            String commandLineString = commandLine.ToString();
            recordThread = new Thread(() => ExecuteBackground(ffmpegFilepath, commandLineString, true));
            recordThread.Start();
            Trace.WriteLine("#out# FFmpegCapture=>audioRecord2", "INFO");
        }

        /// <summary>
        /// Stop recording audio-video.
        /// </summary>
        public void stopRecord()
        {
            Trace.WriteLine("#in# FFmpegCapture=>stopRecord", "INFO");
            // The settings are read before stopping because the video flag decides whether the
            // .mp4 finishing step runs.
            Setting settings = TimecoderAddIn.GetInstance().settings;
            // The recording's process and input writer are set once its thread has started it.
            recordThread.Join();
            // Write the character 'q' for stop recording.
            backgroundProcessStreamWriter.Write("q");
            // Closing the writer flushes the "q" to the encoder's standard input, which ends the
            // recording. The encoder then finalises the file itself instead of being killed
            // mid-write.
            backgroundProcessStreamWriter.Close();
            backgroundProcessStreamWriter.Dispose();

            try
            {
                // HasExited throws InvalidOperationException when no process is associated with
                // the object, which is caught below.
                if (!ffmpegProcess.HasExited)
                {
                    Trace.WriteLine("## FFmpegCapture=>stopRecord wait for ffmpeg exit", "INFO");
                    ffmpegProcess.WaitForExit();
                    Trace.WriteLine("## FFmpegCapture=>stopRecord end of waitting for ffmpeg exit", "INFO");
                }
            }
            catch (InvalidOperationException e)
            {
                Trace.WriteLine("FFMpeg was not closed properly : " + e.Message, "INFO");
            }
            
            Trace.WriteLine("## FFmpegCapture=>stopRecord SLEEP FOR 3 SEC", "INFO");
            // The process has already exited or been waited for at this point. The extra 3 seconds
            // are spent before the temporary file is read and rewritten below.
            Thread.Sleep(3000);

            // Create final output (without '_').
            if (settings.mediaSettings.CaptureStreamVideo)
            {
                FileInfo fileOutput = new FileInfo(tempoFile);
                if (fileOutput.Extension == ".mp4")
                {
                    // The temporary name always starts with the underscore that record added, so
                    // removing the first character gives the requested name back. For example,
                    // C:\v\_clip.mp4 becomes C:\v\clip.mp4.
                    String newNameFile = fileOutput.Name;
                    newNameFile = newNameFile.Remove(0, 1);
                    String output = fileOutput.DirectoryName + @"\" + newNameFile;

                    Mp4MetadatasOrganizer mp4 = new Mp4MetadatasOrganizer();
                    Trace.WriteLine("## FFmpegCapture=>stopRecord move mp4 metadata");
                    // Writes the final file from the temporary one with its metadata moved. This
                    // runs only for .mp4 output while video capture is enabled in settings.
                    // Audio-only recordings never reach this step.
                    mp4.moveMetaDataMp4(tempoFile, output, true);

                    Trace.WriteLine("## FFmpegCapture=>stopRecord fileExist=" + File.Exists(output) + " for " + output, "INFO");
                }
            }

            Trace.WriteLine("#out# FFmpegCapture=>stopRecord", "INFO");
        }


    }
}
