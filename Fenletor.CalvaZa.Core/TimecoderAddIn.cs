using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Core.CaptureMethods;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Core.Properties;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.Utils.File;
using Fenletor.CalvaZa.Core.View;
using Fenletor.CalvaZa.Core.Business;
using Fenletor.CalvaZa.Core.Resource;
using Fenletor.CalvaZa.Core.Utils.Registry;
using Fenletor.CalvaZa.Core.View.EndPresentationDialog;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// The add-in itself, one instance for the PowerPoint process: its settings, its state and
    /// the recordings and exports it runs. The Office add-in class starts and stops it; the
    /// ribbon follows it through the three events below.
    /// </summary>
    public class TimecoderAddIn
    {
        #region Ribbon contract

        /// <summary>
        /// The states of the ribbon's controls.
        /// </summary>
        public enum ButtonsStates
        {
            AddInNotActivated,
            AllButtonsActivated,
            RecordingStarted,
            RecordingPaused,
            RecordingResumed
        }

        public delegate void Event_RecordingButtonsStats(bool videoRecordButton, bool audioRecordButton);
        public delegate void Event_SetButtonsState(ButtonsStates state);
        public delegate void Event_UpdateButtons();

        public event Event_RecordingButtonsStats SetRecordingButtonsState;
        public event Event_SetButtonsState SetButtonsState;
        public event Event_UpdateButtons UpdateButtons;

        #endregion

        #region Fields

        private static TimecoderAddIn instance;

        /// <summary>
        /// The version of the Office application the add-in runs in.
        /// </summary>
        public static Enums.AddonVersion version = Enums.AddonVersion.VersionUnknown;

        /// <summary>
        /// The capture engine of the preview and of the recordings that do not use FFmpeg.
        /// </summary>
        public static ICapture Capture;

        public Setting settings;
        public CultureInfo currentCulture;
        public PowerPoint.Application currentPowerpointApplication;

        public bool IsFenletorStudioInstalled;
        public bool IsFenletorStudioForLMSInstalled;
        public bool IsFenletorMakerInstalled;
        public bool IsMyCorpTVMakerInstalled;

        /// <summary>
        /// The window playing the imported media during a recording, null otherwise.
        /// </summary>
        public IPlayerWindow PlayerWindow;

        /// <summary>
        /// The synchronizer of the recording in progress, null otherwise.
        /// </summary>
        public Synchronizer synchronization;

        #endregion

        private TimecoderAddIn()
        {
            // Defaults until Startup reads the settings file, so the ribbon can load first.
            settings = new Setting();
            currentCulture = Thread.CurrentThread.CurrentUICulture;
        }

        public static TimecoderAddIn GetInstance()
        {
            if (instance == null)
                instance = new TimecoderAddIn();
            return instance;
        }

        /// <summary>
        /// The name of the product, as the title of its windows.
        /// </summary>
        public static string GetProductName()
        {
            switch (Configurer.currentProduct)
            {
                case Enums.AddonProductName.AlvoLixMaker:
                    return Messages.AssemblyProductMyCorpTVMaker;
                case Enums.AddonProductName.FenletorMaker:
                    return Messages.AssemblyProductFenletorMaker;
                default:
                    return Messages.AssemblyProductCalvaZa;
            }
        }

        #region Start and stop

        /// <summary>
        /// Starts the add-in in the given PowerPoint. The ribbon stays disabled until the
        /// settings, the capture devices and the installed programs are known.
        /// </summary>
        public void Startup(PowerPoint.Application application)
        {
            if (SetButtonsState != null)
                SetButtonsState(ButtonsStates.AddInNotActivated);

            currentPowerpointApplication = application;
            version = GetAddonVersion(application.Version);
            currentCulture = Thread.CurrentThread.CurrentUICulture;

            Trace.Listeners.Add(new TimecoderTextWriterTraceListener("Timecoder.log"));
            Trace.AutoFlush = true;
            Trace.WriteLine("Start of " + GetProductName() + " in PowerPoint " + application.Version, "INFO");

            settings.read();
            try
            {
                FileUtils.EmptyTempFolder();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Unable to empty the temporary folder: " + ex.Message, "ERROR");
            }
            DevicesInitilization.InitializeCaptureSettings();
            settings.write();
            SearchForStudios();

            if (UpdateButtons != null)
                UpdateButtons();
            if (SetButtonsState != null)
                SetButtonsState(ButtonsStates.AllButtonsActivated);
            setRecordingButtonState(!string.IsNullOrEmpty(settings.mediaSettings.CaptureVideoDevice),
                                    !string.IsNullOrEmpty(settings.mediaSettings.CaptureAudioDevice));
            Trace.WriteLine("Add-in started.", "INFO");
            Business.PresentationExporter.ExportFromCommandLine();
        }

        /// <summary>
        /// Saves the settings when PowerPoint closes.
        /// </summary>
        public void Shutdown()
        {
            Trace.WriteLine("End of " + GetProductName(), "INFO");
            settings.write();
            Trace.Flush();
        }

        /// <summary>
        /// Office 2003 is version 11, 2007 is 12, 2010 is 14, 2013 is 15 and 2016 is 16.
        /// </summary>
        private static Enums.AddonVersion GetAddonVersion(string officeVersion)
        {
            switch (officeVersion.Split('.')[0])
            {
                case "11": return Enums.AddonVersion.Version2003;
                case "12": return Enums.AddonVersion.Version2007;
                case "14": return Enums.AddonVersion.Version2010;
                case "15": return Enums.AddonVersion.Version2013;
                case "16": return Enums.AddonVersion.Version2016;
                default: return Enums.AddonVersion.VersionUnknown;
            }
        }

        /// <summary>
        /// Looks in the registry for the programs a recording can be opened with.
        /// </summary>
        public void SearchForStudios()
        {
            IsFenletorStudioInstalled = IsSoftwareInstalled("Fenletor Studio");
            IsFenletorStudioForLMSInstalled = IsSoftwareInstalled("Fenletor Studio for LMS");
            IsFenletorMakerInstalled = IsSoftwareInstalled("Fenletor Maker");
            IsMyCorpTVMakerInstalled = IsSoftwareInstalled("MyCorpTV Maker");
        }

        /// <summary>
        /// A program is installed when its key, under the 32-bit or the 64-bit registry path,
        /// gives its folder in DirPath.
        /// </summary>
        private static bool IsSoftwareInstalled(string name)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Fenletor\\" + name);
            if (key == null)
                key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Fenletor\\" + name);
            bool installed = key != null && key.GetValue("DirPath") != null;
            Trace.WriteLine(name + (installed ? " is installed." : " is not installed."), "INFO");
            return installed;
        }

        #endregion

        #region Windows and ribbon

        /// <summary>
        /// The PowerPoint window, owner of the add-in's dialogs.
        /// </summary>
        public OfficeWindow GetOfficeWindow()
        {
            return new OfficeWindow(new IntPtr(currentPowerpointApplication.HWND));
        }

        /// <summary>
        /// The folder to save in: the given one, or the user's documents when the presentation
        /// was never saved or its folder is gone.
        /// </summary>
        public string getValidActivePresentationPath(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            return path;
        }

        /// <summary>
        /// Shows the settings dialog over PowerPoint, saves it on OK, and updates the ribbon.
        /// </summary>
        public void ShowSettingsDialog(ITimecoderSettingsDialog dialog)
        {
            if (dialog.ShowDialog(GetOfficeWindow()) == DialogResult.OK)
                dialog.Save();
            if (UpdateButtons != null)
                UpdateButtons();
        }

        /// <summary>
        /// Enables each record button when a device of its kind is there.
        /// </summary>
        public void setRecordingButtonState(bool video, bool audio)
        {
            if (SetRecordingButtonsState != null)
                SetRecordingButtonsState(video, audio);
        }

        private IAddInWindow feedbackWindow;
        private IAddInWindow transcriptWindow;

        /// <summary>
        /// The capture preview window, null when it is closed.
        /// </summary>
        public IAddInWindow FeedbackWindow
        {
            get { return feedbackWindow; }
        }

        /// <summary>
        /// The prompter window, null when it is closed.
        /// </summary>
        public IAddInWindow TranscriptWindow
        {
            get { return transcriptWindow; }
        }

        /// <summary>
        /// Opens or closes the preview. Closed by its own button too, it unchecks the ribbon's
        /// toggle, which follows RibbonSettings.
        /// </summary>
        public void ShowFeedbackWindow(bool show)
        {
            if (!show)
            {
                settings.ribbonSettings.DisplayFeedbackWindow = false;
                if (feedbackWindow != null)
                    feedbackWindow.Close();
                return;
            }
            if (feedbackWindow == null)
            {
                feedbackWindow = AddInWindows.OpenFeedbackWindow();
                feedbackWindow.Closed += (sender, e) =>
                {
                    feedbackWindow = null;
                    settings.ribbonSettings.DisplayFeedbackWindow = false;
                    if (UpdateButtons != null)
                        UpdateButtons();
                };
            }
            feedbackWindow.Show();
            settings.ribbonSettings.DisplayFeedbackWindow = true;
        }

        /// <summary>
        /// Opens or closes the prompter, as ShowFeedbackWindow does the preview.
        /// </summary>
        public void ShowTranscriptWindow(bool show)
        {
            if (!show)
            {
                settings.ribbonSettings.DisplayTranscriptWindow = false;
                if (transcriptWindow != null)
                    transcriptWindow.Close();
                return;
            }
            if (transcriptWindow == null)
            {
                transcriptWindow = AddInWindows.OpenTranscriptWindow();
                transcriptWindow.Closed += (sender, e) =>
                {
                    transcriptWindow = null;
                    settings.ribbonSettings.DisplayTranscriptWindow = false;
                    if (UpdateButtons != null)
                        UpdateButtons();
                };
            }
            transcriptWindow.Show();
            settings.ribbonSettings.DisplayTranscriptWindow = true;
        }

        /// <summary>
        /// Configures the capture again from the settings.
        /// </summary>
        public void UpdateCapture()
        {
            if (Capture != null)
                new Media.Capture.CaptureConfigurer().ConfigureFromSettings(ref Capture);
        }

        /// <summary>
        /// Hides the open windows, e.g. while a slide is captured, or shows them again.
        /// </summary>
        public void SetWindowsVisibility(bool visible)
        {
            foreach (IAddInWindow window in new IAddInWindow[] { feedbackWindow, transcriptWindow })
            {
                if (window == null)
                    continue;
                if (visible)
                    window.Show();
                else
                    window.Hide();
            }
        }

        #endregion

        #region Recording and export

        private SynchronizationSettings recordingSettings;
        private DirectoryInfo temporaryDirectory;

        /// <summary>
        /// The captured or imported media, null in a recording without. It is kept beside the
        /// temporary folder, which becomes the synchronisation file.
        /// </summary>
        private string mediaFile;
        private bool recordingPaused;

        /// <summary>
        /// The slide the slide show showed last, and when the show ended (zero while it runs).
        /// </summary>
        private int lastSlideShown;
        private TimeSpan slideShowEnded;

        /// <summary>
        /// Starts a recording: checks the devices of a capture or asks for the media of an import,
        /// starts the capture or plays the media, then the slide show, whose slides and animation
        /// steps are synchronized until its end asks to save or to pause.
        /// </summary>
        public void StartRecording(SynchronizationSettings synchronizationSettings)
        {
            Trace.WriteLine("Start of a recording.", "INFO");
            bool capture = synchronizationSettings.CaptureMedia && (synchronizationSettings.RecordVideo || synchronizationSettings.RecordAudio);
            if (capture && !DevicesStatus.IsDeviceReady(synchronizationSettings.RecordVideo, synchronizationSettings.RecordAudio))
                return;
            string importedMedia = null;
            if (synchronizationSettings.ImportMedia)
            {
                using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
                {
                    dialog.Filter = "mp4, wmv, mp3, wma|*.mp4;*.wmv;*.mp3;*.wma|" + Messages.TextAllFiles + "|*.*";
                    if (dialog.ShowDialog(GetOfficeWindow()) != DialogResult.OK)
                        return;
                    importedMedia = dialog.FileName;
                }
            }

            DirectoryInfo imagesDirectory;
            DirectoryTools.CreateTemporaryDirectory(out temporaryDirectory, out imagesDirectory);
            recordingSettings = synchronizationSettings;
            recordingPaused = false;
            slideShowEnded = TimeSpan.Zero;
            mediaFile = null;
            synchronization = new Synchronizer(temporaryDirectory, imagesDirectory, synchronizationSettings.CaptureInterval);

            if (capture && !StartCapture())
            {
                synchronization = null;
                return;
            }
            if (importedMedia != null)
            {
                mediaFile = Path.Combine(GetMediaDirectory(), Path.GetFileName(importedMedia));
                File.Copy(importedMedia, mediaFile);
                PlayerWindow = ShowPlayerWindow(mediaFile);
            }
            synchronization.Start(DateTime.Now.TimeOfDay);

            currentPowerpointApplication.SlideShowBegin += Application_SlideShowBegin;
            currentPowerpointApplication.SlideShowNextSlide += Application_SlideShowNextSlide;
            currentPowerpointApplication.SlideShowNextBuild += Application_SlideShowNextBuild;
            currentPowerpointApplication.SlideShowEnd += Application_SlideShowEnd;
            EventSynchronizerPool.ErrorOccured += EventSynchronizerPool_ErrorOccured;
            if (SetButtonsState != null)
                SetButtonsState(ButtonsStates.RecordingStarted);
            currentPowerpointApplication.ActivePresentation.SlideShowSettings.Run();
        }

        /// <summary>
        /// Records the devices into the media file, named after the presentation, with FFmpeg in
        /// the output format of the settings, or else with the capture engine in its format.
        /// False when it cannot start.
        /// </summary>
        private bool StartCapture()
        {
            MediaSettings media = settings.mediaSettings;
            string baseName = Path.Combine(GetMediaDirectory(), FileUtils.GetBaseFileName(false));
            try
            {
                if (media.useFFmpeg)
                {
                    VideoEditing.FFmpeg ffmpeg = VideoEditing.FFmpeg.GetInstance();
                    if (ffmpeg == null)
                        return false;
                    mediaFile = baseName + "." + (recordingSettings.RecordVideo ? media.OutputVideoFileFormat : media.OutputAudioFileFormat).extension;
                    ffmpeg.prepare();
                    ffmpeg.setFFmpegError(new VideoEditing.FFmpegErrorCapture.FFmpegCaptureError(synchronization, recordingSettings));
                    ffmpeg.record(mediaFile);
                }
                else
                {
                    if (Capture == null)
                        Capture = new Media.Capture.CaptureFactory().GetCapture();
                    new Media.Capture.CaptureConfigurer().ConfigureFromSettings(ref Capture);
                    mediaFile = baseName + Capture.GetOutputFileExtension();
                    Capture.SetOutputFilename(mediaFile, true);
                    Capture.Start();
                }
                return true;
            }
            catch (Exception ex)
            {
                mediaFile = null;
                Errors.ShowErrorMessage(Messages.CaptureStartException, ex);
                return false;
            }
        }

        private string GetMediaDirectory()
        {
            return Directory.CreateDirectory(temporaryDirectory.FullName + " media").FullName;
        }

        /// <summary>
        /// The player of an imported media: a WPF window, named only here.
        /// </summary>
        private IPlayerWindow ShowPlayerWindow(string media)
        {
            return new View.PlayerWindow(media);
        }

        /// <summary>
        /// A slide show started while the recording is paused resumes it. Started on an earlier
        /// slide than the one shown last, it goes back to that slide's last showing: what was
        /// recorded from there is dropped.
        /// </summary>
        private void Application_SlideShowBegin(PowerPoint.SlideShowWindow Wn)
        {
            slideShowEnded = TimeSpan.Zero;
            if (!recordingPaused)
                return;
            EventSynchronizerPool.WaitForAllSynchronizers();
            TimeSpan now = DateTime.Now.TimeOfDay;
            int slide = Wn.View.Slide.SlideIndex;
            TimeSpan rollbackTo = slide < lastSlideShown ? synchronization.GetLastSlideTime(slide) : TimeSpan.Zero;
            synchronization.Synchronize(rollbackTo == TimeSpan.Zero ? (Action)new ResumeAction(now) : new RollbackAction(now, rollbackTo));
            recordingPaused = false;
            if (SetButtonsState != null)
                SetButtonsState(ButtonsStates.RecordingResumed);
        }

        private void Application_SlideShowNextSlide(PowerPoint.SlideShowWindow Wn)
        {
            lastSlideShown = Wn.View.Slide.SlideIndex;
            EventSynchronizerPool.QueueSynchronizer(new SlideShowEventSynchronizer(ref synchronization, ref Wn));
        }

        private void Application_SlideShowNextBuild(PowerPoint.SlideShowWindow Wn)
        {
            EventSynchronizerPool.QueueSynchronizer(new AnimationShowEventSynchronizer(ref synchronization, ref Wn));
        }

        /// <summary>
        /// The end of the slide show asks to save or to pause; the time the question waits is not
        /// recorded.
        /// </summary>
        private void Application_SlideShowEnd(PowerPoint.Presentation Pres)
        {
            slideShowEnded = DateTime.Now.TimeOfDay;
            IEndPresentationDialog dialog = new PlatformManager().GetEndPresentationDialog();
            dialog.ButtonClicked += EndPresentationDialog_ButtonClicked;
            dialog.Show();
        }

        private void EndPresentationDialog_ButtonClicked(EndPresentationDialogResult result)
        {
            if (result == EndPresentationDialogResult.Save)
            {
                try
                {
                    StopRecording(true);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("The recording was not saved: " + ex, "ERROR");
                    Errors.ShowError(Messages.SaveException + "\n" + ex.Message);
                }
                return;
            }
            synchronization.Synchronize(new PauseAction(slideShowEnded));
            recordingPaused = true;
            if (SetButtonsState != null)
                SetButtonsState(ButtonsStates.RecordingPaused);
        }

        private void EventSynchronizerPool_ErrorOccured(Exception ex)
        {
            Errors.ShowError(ex.Message);
        }

        /// <summary>
        /// Ends the recording: the slide show is no longer followed and the capture or the player
        /// stops. To save, the recording is saved in the output folder, then the post-record action
        /// of the settings runs; otherwise it is abandoned.
        /// </summary>
        public void StopRecording(bool save)
        {
            if (synchronization == null)
                return;
            Trace.WriteLine(save ? "End of the recording." : "The recording is abandoned.", "INFO");
            TimeSpan end = slideShowEnded != TimeSpan.Zero ? slideShowEnded : DateTime.Now.TimeOfDay;
            currentPowerpointApplication.SlideShowBegin -= Application_SlideShowBegin;
            currentPowerpointApplication.SlideShowNextSlide -= Application_SlideShowNextSlide;
            currentPowerpointApplication.SlideShowNextBuild -= Application_SlideShowNextBuild;
            currentPowerpointApplication.SlideShowEnd -= Application_SlideShowEnd;
            EventSynchronizerPool.ErrorOccured -= EventSynchronizerPool_ErrorOccured;

            string synchronizationFile = null;
            try
            {
                if (PlayerWindow != null)
                    PlayerWindow.Stop();
                else if (mediaFile != null && settings.mediaSettings.useFFmpeg)
                    VideoEditing.FFmpeg.GetInstance().stopRecord();
                else if (mediaFile != null)
                    Capture.Stop();
                EventSynchronizerPool.WaitForAllSynchronizers();
                if (save)
                    synchronizationFile = SaveRecording(end);
            }
            finally
            {
                synchronization = null;
                PlayerWindow = null;
                if (SetButtonsState != null)
                    SetButtonsState(ButtonsStates.AllButtonsActivated);
                setRecordingButtonState(!string.IsNullOrEmpty(settings.mediaSettings.CaptureVideoDevice),
                                        !string.IsNullOrEmpty(settings.mediaSettings.CaptureAudioDevice));
            }
            if (save)
                RunPostRecordAction(recordingSettings.PostRecordAction, recordingSettings.PostRecordFenletorSoftwareToStart, synchronizationFile);
        }

        /// <summary>
        /// Saves the synchronisation file, and the media cut to its kept parts beside it, in a new
        /// folder of the output folder; returns the file.
        /// </summary>
        private string SaveRecording(TimeSpan end)
        {
            synchronization.Stop(end);
            string baseName = FileUtils.GetBaseFileName(false);
            string outputDirectory = FileUtils.GetOutputDirectory(baseName, false);
            Directory.CreateDirectory(outputDirectory);
            string synchronizationFile = Path.Combine(outputDirectory, baseName + FileUtils.GetFileExtension(false));
            if (mediaFile == null)
                SaveSynchronization(synchronizationFile, null);
            else
                SaveMedia(synchronizationFile);
            return synchronizationFile;
        }

        /// <summary>
        /// The paused and rolled-back parts are first cut out of the media (MediaManager), while
        /// the save's progress shows: a WPF window, named only here.
        /// </summary>
        private void SaveMedia(string synchronizationFile)
        {
            SaveProgressDialog dialog = new SaveProgressDialog();
            VideoEditing.MediaManager mediaManager = new VideoEditing.MediaManager();
            mediaManager.SaveProgressDlg = dialog;
            Exception error = null;
            Thread worker = new Thread(delegate()
            {
                try
                {
                    dialog.CurrentStep = SaveProgressDialog.Step.Begin;
                    dialog.CurrentStep = SaveProgressDialog.Step.MediaManagement;
                    mediaManager.GenerateFinalMedia(mediaFile, Path.Combine(GetMediaDirectory(), "parts"), synchronization.Intervals);
                    dialog.CurrentStep = SaveProgressDialog.Step.GenerateArchive;
                    // Without a cut media (its errors are only logged), the media is kept whole.
                    SaveSynchronization(synchronizationFile, File.Exists(mediaManager.MediaFinalName) ? mediaManager.MediaFinalName : mediaFile);
                    dialog.CurrentStep = SaveProgressDialog.Step.End;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                dialog.Dispatcher.Invoke(new MethodInvoker(delegate { dialog.HasToClose = true; dialog.Close(); }));
            });
            worker.SetApartmentState(ApartmentState.STA);
            worker.Start();
            new System.Windows.Interop.WindowInteropHelper(dialog).Owner = GetOfficeWindow().Handle;
            dialog.ShowDialog();
            if (error != null)
                throw error;
        }

        /// <summary>
        /// The media (when there is one) beside the synchronisation file, then the slides with
        /// their resources, images and timecodes, the media and the metadata in the file.
        /// </summary>
        private void SaveSynchronization(string synchronizationFile, string media)
        {
            string outputDirectory = Path.GetDirectoryName(synchronizationFile);
            List<Model.Media> medias = new List<Model.Media>();
            if (media != null)
            {
                string savedMedia = Path.Combine(outputDirectory, Path.GetFileNameWithoutExtension(synchronizationFile) + Path.GetExtension(media));
                File.Copy(media, savedMedia);
                medias.Add(GetMedia(savedMedia));
            }
            PowerPoint.Presentation presentation = currentPowerpointApplication.ActivePresentation;
            IPresentationSaver saver = new SynchronizationSaver(temporaryDirectory, new DirectoryInfo(outputDirectory), Path.GetFileName(synchronizationFile),
                                                                medias.Count > 0 ? medias[0].File : string.Empty);
            synchronization.Save(saver, new PresentationResources(recordingSettings).GetSlides(presentation), medias,
                                 PresentationExporter.GetMetadata(presentation));
            PresentationExporter.CreateSynchronizationFile(saver);
        }

        /// <summary>
        /// The saved media: a captured one with its streams as the settings record them, its length
        /// and checksum; an imported one by its file only.
        /// </summary>
        private Model.Media GetMedia(string file)
        {
            if (recordingSettings.ImportMedia)
                return new Model.Media(Path.GetFileName(file));
            MediaSettings media = settings.mediaSettings;
            string[] size = (media.FFMPEGResolution ?? string.Empty).Split('x');
            Model.Media saved = new Model.Media(media.FFMPEGResolution, size.Length == 2 ? int.Parse(size[0]) : 0, size.Length == 2 ? int.Parse(size[1]) : 0,
                                                media.FFMPEGVideobitRate, media.FFMPEGFps, media.FFMPEGAudioBitRate,
                                                settings.internalSettings.CaptureProfileAudioSamplingRate, 16, (short)settings.internalSettings.CaptureProfileAudioChannels);
            if (!recordingSettings.RecordVideo)
                saved.Streams.RemoveAt(0);
            saved.File = Path.GetFileName(file);
            saved.Duration = synchronization.Duration;
            using (FileStream stream = File.OpenRead(file))
                saved.Checksum = BitConverter.ToString(saved.ChecksumEngine.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            return saved;
        }

        /// <summary>
        /// What the settings ask after a recording: nothing, close PowerPoint, run the custom
        /// program with its arguments, or open the file in the maker's program through its launcher
        /// (FenletorLauncher.exe, found as ffmpeg.exe is).
        /// </summary>
        internal void RunPostRecordAction(PostRecordAction action, FenletorSoftware software, string synchronizationFile)
        {
            Trace.WriteLine("After the recording: " + action, "INFO");
            switch (action)
            {
                case PostRecordAction.AutoClose:
                    currentPowerpointApplication.Quit();
                    break;
                case PostRecordAction.CustomAction:
                    if (!string.IsNullOrEmpty(settings.recordSettings.PostRecordProgram))
                        Process.Start(new ProcessStartInfo(settings.recordSettings.PostRecordProgram, settings.recordSettings.PostRecordArguments) { UseShellExecute = false });
                    break;
                case PostRecordAction.StartFenletorSoftware:
                    string launcher = null;
                    if (RegistryUtil.SearchApplication("FenletorLauncher.exe", ref launcher))
                        Process.Start(new ProcessStartInfo(launcher, software + " \"" + synchronizationFile + "\"") { UseShellExecute = false });
                    else
                        Trace.WriteLine("FenletorLauncher.exe was not found.", "ERROR");
                    break;
            }
        }

        /// <summary>
        /// Exports the active presentation with no media (ribbon's Export).
        /// </summary>
        public void ExportPresentation(SynchronizationSettings synchronizationSettings)
        {
            Business.PresentationExporter.ExportPresentation(synchronizationSettings);
        }

        #endregion
    }
}
