/*
 * Wraps the ffmpeg executable to cut media into pieces, join pieces back together and drive device
 * capture through an FFMPegCapture helper. The executable is found by a registry search when
 * GetInstance first creates the single instance. Splitting and merging each build a command line,
 * kill running encoders and run StartFFmpeg up to four times until it exits with zero. ffmpegMode,
 * set by the split or merge entry point, tells StartFFmpeg how to read the error stream; for a
 * split, a worker thread turns its time= lines into ProgressEvent notifications built from
 * totalSteps and currentStep. prepare resets that progress state and the cancel flag set by Abort,
 * and picks default devices before record is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Fenletor.CalvaZa.Core.Object;
using Fenletor.CalvaZa.Core.VideoEditing.FFmpegCapture;
using Fenletor.CalvaZa.Core.VideoEditing.FFmpegErrorCapture;
using Fenletor.CalvaZa.Core.Properties;
using System.Runtime.InteropServices;
using Fenletor.CalvaZa.Core.Utils.Registry;

namespace Fenletor.CalvaZa.Core.VideoEditing
{
    class FFmpeg : Observable
    {
        #region FFmpeg globals

        /// <summary>
        /// Set by SplitMedia or MergeMedias before each run; StartFFmpeg reads it to decide whether
        /// the error stream is parsed for progress or just drained, so it must be set before every
        /// run.
        /// </summary>
        enum FFmpegMode
        {
            Split,
            Merge
        }

        FFmpegMode ffmpegMode;

        /// <summary>
        /// Filled by the constructor's registry search and used as the program for every run and by
        /// the recorder.
        /// </summary>
        String ffmpegPath = "";

        //Progresses datas
        private Int32 currentStep;
        /// <summary>
        /// Number of intervals in the running SplitMedias and the 1-based one being cut; both go
        /// into each ProgressEvent, and prepare resets them to zero.
        /// </summary>
        private Int32 totalSteps;
        /// <summary>
        /// Set by Abort and cleared only by prepare; while it is set, SplitMedias stops before its
        /// next piece and MergeMedias skips running the encoder.
        /// </summary>
        private Boolean mediaCancelled;

        //to manage FFMPEG
        private Process processFFmpeg;
        /// <summary>
        /// Reader thread started by DisplayPercentageSplit for the latest split run; Abort stops
        /// it.
        /// </summary>
        private  Thread threadWorker;

        //allows to get the capture devices
        private FFMPegCapture ffmpegRecorder;
        /// <summary>
        /// Devices handed to the recorder by record; prepare fills each one only while it is still
        /// null, and setSelectedDevices replaces them by name.
        /// </summary>
        private Camera selectedCamera;
        private Microphone selectedMicrophone;

        //List of temporary files to delete
        private List<String> temporaryFiles = new List<string>();

        /// <summary>
        /// Created on the first successful GetInstance call and reused afterwards.
        /// </summary>
        private static FFmpeg ffmpegInstance = null;

        /// <summary>
        /// When the executable is not found, the constructor's exception becomes an error message
        /// and null is returned; the field stays null, so the next call searches again.
        /// </summary>
        public static FFmpeg GetInstance()
        {
            try
            {
                if (ffmpegInstance == null)
                {
                    ffmpegInstance = new FFmpeg();
                }
            }
            catch (FileNotFoundException ex)
            {
                Errors.ShowErrorMessage(Messages.FFmpegFileNotFoundException, ex);
                return null;
            }
            return ffmpegInstance;
        }
        #endregion

        #region constructor

        /// <summary>
        /// Constructors
        /// </summary>
        private FFmpeg()
        {
            // SearchApplication writes the found path into ffmpegPath by reference and reports
            // success; on failure the constructor throws, and GetInstance catches that exception.
            if (!RegistryUtil.SearchApplication("ffmpeg.exe", ref ffmpegPath))
            {
                Trace.WriteLine("## FFmpeg=>FFmpeg, ffmpeg.exe not found", "ERROR");
                throw new FileNotFoundException("FFmpeg was not found");
            }
            ffmpegRecorder = new FFMPegCapture(ffmpegPath);
        }
        #endregion

        #region Split

        /// <summary>
        /// Cuts from the very start of the source. timecodeOut ends up as the -t value, so it is a
        /// length in milliseconds, not an end point.
        /// </summary>
        public Int32 SplitMedia(String source, String destination, double timecodeOut)
        {
            Trace.WriteLine("#in# FFmpeg=>SplitMedia1", "INFO");
            return SplitMedia(source, destination, 0, timecodeOut);
        }

        public Int32 SplitMedia(String source, String destination, double timecodeIn, double timecodeOut)
        {
            Trace.WriteLine("#in# FFmpeg=>SplitMedia2", "INFO");
            // Both values become hh:mm:ss.fff text, e.g. 10000 ms gives 00:00:10.000.
            return SplitMedia(source, destination, ConvertTimeToString(timecodeIn), ConvertTimeToString(timecodeOut));
        }

        public Int32 SplitMedia(String source, String destination, String timecodeIn, String timecodeOut)
        {
            Trace.WriteLine("#in# FFmpeg=>SplitMedia3","INFO");
            // Must be set before StartFFmpeg so that the split output is parsed for progress.
            ffmpegMode = FFmpegMode.Split;
            Fenletor.CalvaZa.Core.SettingsAddon.Setting setting = TimecoderAddIn.GetInstance().settings;
            int videoBitRate = 0;
            int audioBitRate = 0;
            // With the ffmpeg setting on, its own bitrates are used as they stand; otherwise they
            // come from the capture quality level. A level that yields 0 falls back to the ffmpeg
            // bitrates, e.g. quality 9 matches no case in GetBitRates, both stay 0 and both fall
            // back.
            if (setting.mediaSettings.useFFmpeg && setting.mediaSettings != null)
            {
                videoBitRate = setting.mediaSettings.FFMPEGVideobitRate;
                audioBitRate = setting.mediaSettings.FFMPEGAudioBitRate;
            }
            else
            {
                GetBitRates(ref videoBitRate, ref audioBitRate);
                videoBitRate = (videoBitRate == 0) ? setting.mediaSettings.FFMPEGVideobitRate : videoBitRate;
                audioBitRate = (audioBitRate == 0) ? setting.mediaSettings.FFMPEGAudioBitRate : audioBitRate;
            }

            FileInfo fi = new FileInfo(source);
            StringBuilder arguments = new StringBuilder();
            // -y makes ffmpeg overwrite an existing destination instead of asking.
            arguments.Append(" -y " );
            //Source
            arguments.Append(" -i " );
            arguments.Append(" \"" + source + "\" " );

            //Output file : codecs, bitrates and time to cut
            if (setting.mediaSettings.CaptureStreamVideo)
            {
                // The codec follows the source extension, compared exactly as written: .mp4 gives
                // mpeg4, and any other extension, .MP4 included, gives wmv2. Bitrates are in
                // kilobits, so 800 becomes -b:v 800k.
                String videoCodec = (fi.Extension == ".mp4") ? "mpeg4" : "wmv2";
                arguments.Append(" -c:v " + videoCodec + " -b:v " + videoBitRate + "k ");
            }
            if (setting.mediaSettings.CaptureStreamAudio)
            {
                // .mp3 gives libmp3lame, .mp4 gives aac, and anything else gives wmav2.
                String audioCodec = (fi.Extension == ".mp3") ? "libmp3lame" :
                        ((fi.Extension == ".mp4") ? "aac" : "wmav2");

                arguments.Append(" -c:a " + audioCodec + " -b:a " + audioBitRate + "k ");
            }
            // -ss and -t come after the input, so they act as output options. StartFFmpeg later
            // reads the duration as the token after the last -t, so that value must stay a single
            // token without spaces.
            arguments.Append(" -ss " + timecodeIn);
            arguments.Append(" -t " + timecodeOut);
            arguments.Append(" \"" + destination + "\" ");


            //execution
            Int32 result = 0;
            int tryNumber = 0;
            // Runs at most four times. Before each run every ffmpeg process is killed, and a
            // failure to kill is only logged. The loop stops at the first zero exit code; after a
            // fourth non-zero code FFmpegException is thrown.
            do
            {
                try
                {
                    GetInstance().killAllffmpegProcesses();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("## FFmpeg=>SplitMedia3 KILL FFMPEG BEFORE SPLIT ERROR "+ex.Message, "ERROR");
                }
                tryNumber++;
                Trace.WriteLine("## FFmpeg=>SplitMedia3, Split try number #" + tryNumber);
                result = StartFFmpeg(arguments.ToString());
            } while (tryNumber < 4 && result != 0);
            if (result != 0)
            {
                throw new FFmpegException("Error : FFmpeg exited with ExitCode=" + result);
            }
            Trace.WriteLine("#out# FFmpeg=>SplitMedia3", "INFO");
            return result;
        }

        /// <summary>
        /// Cuts the source into one file per interval inside the destination folder, named 1, 2,
        /// ... with the source extension, e.g. out\1.mp4. Starts are taken relative to startTime:
        /// TimecodeIn 00:01:10 with startTime 00:01:00 cuts from 10000 ms for the interval's
        /// Length.
        /// </summary>
        public List<String> SplitMedias(String source, String destination, List<Interval> intervals, TimeSpan startTime)
        {
            Trace.WriteLine("#in# FFmpeg=>SplitMedias ", "INFO");
            List<String> splittedMedias = new List<string>();
            
            // The source and the output folder are recorded for ClearTemporaryFiles, which deletes
            // folders with their content.
            temporaryFiles.Add(source);
            temporaryFiles.Add(destination);

            totalSteps = intervals.Count;
            Trace.WriteLine("## FFmpeg=>SplitMedias totalSteps=" + totalSteps, "INFO");
            for (int index = 0; index < totalSteps; index++)
            {
                // Cancellation is checked only between pieces, so a piece already running
                // finishes. On cancel the returned list is emptied, but pieces already written
                // stay on disk.
                if (mediaCancelled)
                {
                    Trace.WriteLine("## FFmpeg=>SplitMedias mediacanceled part=" + index, "INFO");
                    splittedMedias.Clear();
                    break;
                }
                // 1-based step number, sent with each progress event.
                currentStep = index + 1;

                String splitedDestination = destination + "\\" + (index + 1) + Path.GetExtension(source);
                Trace.WriteLine("## FFmpeg=>SplitMedias splitedDestination=" + splitedDestination, "INFO");
                // A piece that still fails after four tries throws out of this loop, so later
                // intervals are not cut.
                SplitMedia(source, splitedDestination, (intervals[index].TimecodeIn - startTime).TotalMilliseconds, intervals[index].Length);
                Trace.WriteLine("## FFmpeg=>SplitMedias fileExist=" + File.Exists(splitedDestination) + " for " + splitedDestination, "INFO");
                splittedMedias.Add(splitedDestination);
            }
            Trace.WriteLine("#out# FFmpeg=>SplitMedias ", "INFO");
            return splittedMedias;
        }

        #endregion

        #region Merge

        /// <summary>
        /// Joins the sources in array order into destination without re-encoding, using the concat
        /// demuxer and a list file. sources must hold at least one path, because sources[0] is read
        /// first to place that list.
        /// </summary>
        public Int32 MergeMedias(String[] sources, String destination)
        {
            
            Trace.WriteLine("#in# FFmpeg=>MergeMedias2", "INFO");
            ffmpegMode = FFmpegMode.Merge;
            
            String arguments = "";

            //file containing all files to merge
            String filelistFFmpeg = null;

            //file creation
            filelistFFmpeg = Directory.GetParent(sources[0]) + "\\list.txt";

            // The list is always named list.txt, sits in the first source's folder, and is
            // overwritten by each merge; each entry is a line of the form file 'path'.
            using (StreamWriter filelistWrite = new StreamWriter(filelistFFmpeg))
            {
                for (int index = 0; index < sources.Length; index++)
                {
                    filelistWrite.WriteLine("file '" + sources[index] + "'");
                }
            }

            //parameters
            arguments = "-y -f concat -safe 0 -i " +
                "\"" + filelistFFmpeg + "\"" + " -c copy " +
                "\"" + destination + "\"";

            //execute FFMPEG
            Int32 result = 0;
            // When cancelled, no run happens and result stays 0, so the list file is still deleted
            // below and the mp4 step still runs if destination exists.
            if (!mediaCancelled)
            {
                int tryNumber = 0;
                do
                {
                    try
                    {
                        GetInstance().killAllffmpegProcesses();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("## FFmpeg=>MergeMedias2 KILL FFMPEG BEFORE MERGE ERROR " + ex.Message, "ERROR");
                    }
                    tryNumber++;
                    Trace.WriteLine("## FFmpeg=>MergeMedias2, Merge try number #" + tryNumber);
                    result = StartFFmpeg(arguments);
                } while (tryNumber < 4 && result != 0);
                if (result != 0)
                {
                    throw new FFmpegException("Error : FFmpeg exited with ExitCode=" + result);
                }
            }
            //delete file
            if (result == 0 && filelistFFmpeg != null)
            {
                Trace.WriteLine("## FFmpeg=>MergeMedias2 delete file=" + filelistFFmpeg, "INFO");
                File.Delete(filelistFFmpeg);
            }
            //FFMpeg Mpeg4 : The moov atom is at the end of the file, so we need to move it at the beginning. VLC doesnt read moov at the end of the file.
            Trace.WriteLine("## FFmpeg=>MergeMedias2, file exist=true for:" + destination, "INFO");
            FileInfo outFileInfo = new FileInfo(destination);
            
            if (outFileInfo.Extension == ".mp4" && File.Exists(destination))
            {
                // The reorganised copy goes to a sibling file with a leading underscore (out.mp4
                // gives _out.mp4) and is then moved back to the destination name.
                string newMP4FilenameOut = Path.Combine(outFileInfo.Directory.FullName, "_" + outFileInfo.Name);

                Mp4MetadatasOrganizer proc = new Mp4MetadatasOrganizer();
                proc.moveMetaDataMp4(destination, newMP4FilenameOut, true);
                Trace.WriteLine("## FFmpeg=>MergeMedias2 fileExist=" + File.Exists(newMP4FilenameOut) + " for " + newMP4FilenameOut, "INFO");
                Trace.WriteLine("## FFmpeg=>MergeMedias2 move file=" + newMP4FilenameOut + " to file=" + destination, "INFO");
                File.Move(newMP4FilenameOut, destination);
                Trace.WriteLine("## FFmpeg=>MergeMedias2 fileExist=" + File.Exists(destination) + " for " + destination, "INFO");
            }
            Trace.WriteLine("#out# FFmpeg=>MergeMedias2", "INFO");
            return result;
        }

        #endregion

        #region get cameras and microphones

        /// <summary>
        /// Returns the recorder's dictionary itself, keyed by device name, so later changes made by
        /// the recorder show through.
        /// </summary>
        public IDictionary<String, Camera> getCameras()
        {
            return ffmpegRecorder.cameras;
        }

        public IDictionary<String, Microphone> getMicrophones()
        {
            return ffmpegRecorder.microphones;
        }

        /// <summary>
        /// Hands the error handler to the recorder, which keeps it in its ffmpegError field.
        /// </summary>
        public void setFFmpegError(FFmpegCaptureError error)
        {
            ffmpegRecorder.ffmpegError = error;
        }
        #endregion

        #region FFmpeg capture

        /// <summary>
        /// Called before a new job: it resets the progress state, the cancel flag, the
        /// temporary-file list and the process and thread references. It then walks the recorder's
        /// devices, makes the first video device the camera and the first audio device the
        /// microphone while none is chosen yet, and fetches capabilities for every device.
        /// </summary>
        public void prepare()
        {
            Trace.WriteLine("#in# FFmpeg=>prepare", "INFO");
            //initialize datas 
            temporaryFiles = new List<string>();
            currentStep = 0;
            totalSteps = 0;
            mediaCancelled = false;
            processFFmpeg = null;
            threadWorker = null;

            List<Device> devices = ffmpegRecorder.getDevices();
            foreach (Device d in devices)
            {
                if (selectedCamera == null && d.type == Device.deviceType.Video)
                {
                    selectedCamera = (Camera)d;
                }
                else if (selectedMicrophone == null && d.type == Device.deviceType.Audio)
                {
                    selectedMicrophone = (Microphone)d;
                }
                ffmpegRecorder.getCapabilities(d);
            }
            Trace.WriteLine("#out# FFmpeg=>prepare", "INFO");
        }

        /// <summary>
        /// Returns null for an unknown name or a null entry. Otherwise it refreshes that camera's
        /// capabilities through the recorder, logs each entry and returns the camera's own list.
        /// </summary>
        public List<VideoCapability> getCapabilities(String deviceName)
        {
            Trace.WriteLine("#in# FFmpeg=>getCapabilities", "INFO");
            List<VideoCapability> result = new List<VideoCapability>();
            Camera currentCamera;
            Boolean cameraFound = ffmpegRecorder.cameras.TryGetValue(deviceName, out currentCamera);
            if (!cameraFound || currentCamera == null)
            {
                Trace.WriteLine("#out-1# FFmpeg=>getCapabilities", "INFO");
                return null;
            }
            ffmpegRecorder.getCapabilities(currentCamera);
            String logMsg = "device=" + deviceName;
            foreach (VideoCapability vc in currentCamera.capability)
            {
                logMsg += "\r\npixelFormat=" + vc.pixelFormat + " resMin=" + vc.resolutionMin + " resMax=" + vc.resolutionMax +
                          " fpsMin=" + vc.fpsMin + " fpsMax=" + vc.fpsMax;
            }
            Trace.WriteLine("#out# FFmpeg=>getCapabilities" + logMsg, "INFO");
            return currentCamera.capability;
        }

        /// <summary>
        /// With video capture on, records the camera and microphone using the resolution, fps and
        /// bitrates from the settings, audio bitrate before video bitrate; otherwise it records
        /// sound only from the microphone.
        /// </summary>
        public void record(String outputfile)
        {
            Trace.WriteLine("#in# FFmpeg=>record", "INFO");
            Fenletor.CalvaZa.Core.SettingsAddon.Setting setting = TimecoderAddIn.GetInstance().settings;
            if (setting.mediaSettings.CaptureStreamVideo)
            {
                ffmpegRecorder.record(this.selectedCamera, this.selectedMicrophone, outputfile,
                     setting.mediaSettings.FFMPEGResolution,
                     setting.mediaSettings.FFMPEGFps,
                     setting.mediaSettings.FFMPEGAudioBitRate,
                     setting.mediaSettings.FFMPEGVideobitRate);
            }
            else
            {
                ffmpegRecorder.audioRecord(this.selectedMicrophone, outputfile);
            }
            Trace.WriteLine("#out# FFmpeg=>record", "INFO");
        }

        /// <summary>
        /// An empty name leaves that selection as it is; a name missing from the dictionary makes
        /// the indexer throw KeyNotFoundException.
        /// </summary>
        public void setSelectedDevices(String cameraName, String microName)
        {
            getCameras();
            if (cameraName != String.Empty)
            {
                this.selectedCamera = getCameras()[cameraName];
            }
            if (microName != String.Empty)
            {
                this.selectedMicrophone = getMicrophones()[microName];
            }
        }

        public void stopRecord()
        {
            ffmpegRecorder.stopRecord();
        }

        /// <summary>
        /// Exposes the recorder's process, e.g. to watch or wait on a running capture.
        /// </summary>
        public Process getRecordingProcess()
        {
            return this.ffmpegRecorder.ffmpegProcess;
        }

        /// <summary>
        /// Returns the text between the first and the last double quote, e.g. [x] "Mic 1" gives Mic
        /// 1. With fewer than two quotes the computed length is -1, and Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static String getDeviceNamefromFFMPEGline(String outputLine)
        {
            Int32 indexQuote = outputLine.IndexOf("\"");
            Int32 lastQuote = outputLine.LastIndexOf("\"");
            String deviceName = outputLine.Substring(indexQuote + 1, lastQuote - indexQuote - 1);
            return deviceName;
        }

        /// <summary>
        /// Kills every process of either name on the machine, not only those this class started.
        /// Kill does not wait for the process to end.
        /// </summary>
        public void killAllffmpegProcesses()
        {
            Trace.WriteLine("#in# FFmpeg=>killAllffmpegProcesses", "INFO");
            //ffmpeg without extension (merge)
            Process[] processes = Process.GetProcessesByName("ffmpeg");
            if (processes.Length != 0)
            {
                foreach (Process process in processes)
                {
                    Trace.WriteLine("## FFmpeg=>killAllffmpegProcesses, kill process=" + process.ProcessName, "INFO");
                    process.Kill();
                }
            }
            //ffmpeg with extension (split)
            processes = Process.GetProcessesByName("ffmpeg.exe");
            if (processes.Length != 0)
            {
                foreach (Process process in processes)
                {
                    Trace.WriteLine("## FFmpeg=>killAllffmpegProcesses, kill process=" + process.ProcessName, "INFO");
                    process.Kill();
                }
            }
            Trace.WriteLine("#out# FFmpeg=>killAllffmpegProcesses", "INFO");
        }

        #endregion

        #region Tool

        /// <summary>
        /// Runs the encoder and blocks until it exits, and returns its exit code. SplitMedia and
        /// MergeMedias try again on a non-zero code, and throw FFmpegException after the last try.
        /// </summary>
        private Int32 StartFFmpeg(String args)
        {
            Trace.WriteLine("#in# FFmpeg=>StartFFmpeg", "INFO");
            Trace.WriteLine("\r\n|| EXECUTE FFMPEG || :\r\n" + 
                            "\"" + ffmpegPath + "\" " + args + "\r\n", "INFO");
            // Each run replaces the field with a new Process. UseShellExecute must be false for
            // the redirections below to work.
            processFFmpeg = new Process();

            processFFmpeg.StartInfo.FileName = ffmpegPath;
            processFFmpeg.StartInfo.Arguments = args;
            processFFmpeg.StartInfo.UseShellExecute = false;

            //allow to retrieve output
            processFFmpeg.StartInfo.RedirectStandardOutput = true;
            processFFmpeg.StartInfo.RedirectStandardError = true;
            processFFmpeg.StartInfo.CreateNoWindow = true;
            
            processFFmpeg.Start();
            
            // ffmpeg writes its log and time= progress lines to standard error.
            StreamReader sr = processFFmpeg.StandardError;
            if (ffmpegMode == FFmpegMode.Split)
            {
                // The split arguments are cut at spaces, and the token after the last -t is the
                // duration, e.g. 00:00:10.000.
                string[] fields = args.Split(' ');
                string time = fields[Array.LastIndexOf(fields, "-t") + 1];
                // Returns at once, because the reading happens on a worker thread while
                // WaitForExit below blocks. In merge mode all output is read here instead, before
                // WaitForExit.
                DisplayPercentageSplit(sr, time);
            }
            else if (ffmpegMode == FFmpegMode.Merge)
            {
                DisplayPercentageMerge(sr);
            }

            processFFmpeg.WaitForExit();

            // The exit code is read after the wait and before Close releases the process
            // resources.
            Int32 returnValue = processFFmpeg.ExitCode;
            Trace.WriteLine("## FFmpeg=>StartFFmpeg Exit code=" + returnValue, "INFO");
            processFFmpeg.Close();
            Trace.WriteLine("#out# FFmpeg=>StartFFmpeg", "INFO");
            return returnValue;
        }

        /// <summary>
        /// Turns the -t duration and each time= line into a percentage of that duration, sent as a
        /// ProgressEvent.
        /// </summary>
        private void DisplayPercentageSplit(StreamReader sr, String time)
        {
            //Allows to retrieve the duration of the file
            String timePattern = @"(\d{1,2}):(\d{1,2}):(\d{1,2}).(\d{1,2})";
            Regex regex = new Regex(timePattern);

            //Allows to retreive the progression
            Regex regexProgress = new Regex(@".*time=" + timePattern + @".*");

            TimeSpan duration = TimeSpan.Zero;
            TimeSpan progress = TimeSpan.Zero;
            int lastPercent = 0;
            int percent = 0;

            Match match = regex.Match(time);
            // If the duration text does not match, duration stays zero and every percent stays 0.
            if (match.Success)
            {
                duration = new TimeSpan(0,
                                        int.Parse(match.Groups[1].Value),
                                        int.Parse(match.Groups[2].Value),
                                        int.Parse(match.Groups[3].Value),
                                        int.Parse(match.Groups[4].Value) * 10);
            }

            // The thread reads until ffmpeg closes the stream and keeps the whole output for a
            // single log entry at the end.
            threadWorker = new Thread(new ThreadStart(delegate()
            {
                StringBuilder sb = new StringBuilder("");
                String message;
                while ((message = sr.ReadLine()) != null)
                {
                    sb.Append("\n" + message);
                    Match matchTemp = regexProgress.Match(message);
                    if (matchTemp.Success)
                    {
                        progress = new TimeSpan(0,
                                                int.Parse(matchTemp.Groups[1].Value),
                                                int.Parse(matchTemp.Groups[2].Value),
                                                int.Parse(matchTemp.Groups[3].Value),
                                                int.Parse(matchTemp.Groups[4].Value) * 10);
                        if (duration.Ticks != 0)
                        {
                            // E.g. 5 s of a 10 s duration gives 50; Convert.ToInt32 rounds the
                            // ratio.
                            percent = Convert.ToInt32(((Double)progress.Ticks / duration.Ticks) * 100);
                        }

                        //only notify when the percentage does not go down
                        if (percent >= lastPercent && percent <= 100)
                        {
                            lastPercent = percent;
                            Trace.WriteLine("Progression of the media encoding : " + percent + "%", "INFO");
                            // Notify is called on this worker thread, not on the caller's thread.
                            Notify(new ProgressEvent(totalSteps, currentStep, percent));
                        }
                        else
                        {
                            // A value above 100 or below the last one is dropped and replaced by
                            // the last sent value, so events never go backwards; an equal value is
                            // sent again.
                            percent = lastPercent;
                        }

                        Trace.WriteLine("## FFmpeg=>DisplayPercentageSplit : percent=" + percent, "INFO");
                    }
                }
                Trace.WriteLine("FFmpeg output :\n" + sb, "INFO");
            }
            ));
            threadWorker.Start();
        }

        private void DisplayPercentageMerge(StreamReader sr)
        {
            //no progress information is available while merging, but the output is read to its
            //end so that the encoder never waits on a full error pipe
            sr.ReadToEnd();
        }

        /// <summary>
        /// Stops a running split reader thread and waits for it to end, then sets the cancel flag.
        /// The encoder process itself is not stopped here.
        /// </summary>
        public void Abort()
        {
            Trace.WriteLine("#in# FFmpeg=>Abort", "INFO");
            if (threadWorker != null && threadWorker.ThreadState == System.Threading.ThreadState.Running)
            {
                threadWorker.Abort();
                Trace.WriteLine("## FFmpeg=>Abort : threadWorker Abort","INFO");
                threadWorker.Join();
                Trace.WriteLine("## FFmpeg=>Abort : threadWorker Join", "INFO");
            }
            mediaCancelled = true;
            Trace.WriteLine("#out# FFmpeg=>Abort", "INFO");
        }

        /// <summary>
        /// Deletes each recorded path: a folder together with its content, or a single file; paths
        /// that no longer exist are skipped.
        /// </summary>
        private void ClearTemporaryFiles()
        {
            Trace.WriteLine("#in# FFmpeg=>ClearTemporaryFiles", "INFO");
            if (temporaryFiles != null)
            {
                foreach (String file in temporaryFiles)
                {
                    if (Directory.Exists(file))
                    {
                        Directory.Delete(file, true);
                        Trace.WriteLine("## FFmpeg=>ClearTemporaryFiles : Delete=" + file, "INFO");
                    }
                    else if (File.Exists(file))
                    {
                        File.Delete(file);
                        Trace.WriteLine("## FFmpeg=>ClearTemporaryFiles : Delete=" + file, "INFO");
                    }
                }

            }
            Trace.WriteLine("#out# FFmpeg=>ClearTemporaryFiles", "INFO");
        }

        /// <summary>
        /// Splits milliseconds into hours, minutes, seconds and milliseconds by rounding; TimeSpan
        /// adds up negative remainders. E.g. for 1500 ms, seconds round to 2 and milliseconds
        /// become -500, giving 00:00:01.500: always with a dot, whatever the culture.
        /// </summary>
        private String ConvertTimeToString(Double timeInMilliseconds)
        {
            Int32 hour = Convert.ToInt32(timeInMilliseconds / 3600000);
            timeInMilliseconds = timeInMilliseconds - (hour * 3600000);
            Int32 minute = Convert.ToInt32(timeInMilliseconds / 60000);
            timeInMilliseconds = timeInMilliseconds - (minute * 60000);
            Int32 second = Convert.ToInt32(timeInMilliseconds / 1000);
            timeInMilliseconds = timeInMilliseconds - (second * 1000);

            Int32 milliSec = Convert.ToInt32(timeInMilliseconds);
            // The hh format shows only the hours part of the TimeSpan, so 25 hours (90000000 ms)
            // is written as 01:00:00.000.
            TimeSpan timeOfInterest = new TimeSpan(0, hour, minute, second, milliSec);
            
            return String.Format(@"{0:hh\:mm\:ss\.fff}", timeOfInterest);
        }

        /// <summary>
        /// Maps CaptureQuality 0 to 5 onto the internal capture-profile bitrates; levels 1 to 3
        /// share one audio bitrate, and 4 and 5 share the HD one. Any other level leaves both
        /// arguments unchanged.
        /// </summary>
        private void GetBitRates(ref int videoBitRate, ref int audioBitRate)
        {
            Trace.WriteLine("#in# FFmpeg=>GetBitRates", "INFO");
            Fenletor.CalvaZa.Core.SettingsAddon.Setting setting = TimecoderAddIn.GetInstance().settings;
            Int32 captureQuality = setting.mediaSettings.CaptureQuality;
            switch (captureQuality)
            {
                //low quality
                case 0:
                    videoBitRate = setting.internalSettings.CaptureProfileLowerVideoBitrate;
                    audioBitRate = setting.internalSettings.CaptureProfileLowerAudioBitrate;
                    break;
                case 1:
                    videoBitRate = setting.internalSettings.CaptureProfileLowVideoBitrate;
                    audioBitRate = setting.internalSettings.CaptureProfileAudioBitrate;
                    break;
                case 2:
                    videoBitRate = setting.internalSettings.CaptureProfileMediumVideoBitrate;
                    audioBitRate = setting.internalSettings.CaptureProfileAudioBitrate;
                    break;
                case 3:
                    videoBitRate = setting.internalSettings.CaptureProfileLargeVideoBitrate;
                    audioBitRate = setting.internalSettings.CaptureProfileAudioBitrate;
                    break;
                case 4:
                    videoBitRate = setting.internalSettings.CaptureProfileHDVideoBitrate;
                    audioBitRate = setting.internalSettings.CaptureProfileHDAudioBitrate;
                    break;
                case 5:
                    videoBitRate = setting.internalSettings.CaptureProfileHDPlusVideoBitrate;
                    audioBitRate = setting.internalSettings.CaptureProfileHDAudioBitrate;
                    break;
                }

                Trace.WriteLine("Getting informations for video editing : " +
                                "Audio bitrate : " + audioBitRate + "\n" +
                                "Video bitrate : " + videoBitRate, "INFO");
            Trace.WriteLine("#out# FFmpeg=>GetBitRates", "INFO");
        }
        #endregion
    }
}
