using System;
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

        public object FeedbackWindow
        {
            get { throw new NotImplementedException(); }
        }

        public object TranscriptWindow
        {
            get { throw new NotImplementedException(); }
        }

        public void ShowFeedbackWindow(bool show)
        {
            throw new NotImplementedException();
        }

        public void ShowTranscriptWindow(bool show)
        {
            throw new NotImplementedException();
        }

        public void UpdateCapture()
        {
            throw new NotImplementedException();
        }

        public void SetWindowsVisibility(bool visible)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Recording and export

        public void StartRecording(SynchronizationSettings synchronizationSettings)
        {
            throw new NotImplementedException();
        }

        public void StopRecording(bool save)
        {
            throw new NotImplementedException();
        }

        public void ExportPresentation(SynchronizationSettings synchronizationSettings)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
