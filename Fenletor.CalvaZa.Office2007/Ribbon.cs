/*
 * Builds the PowerPoint ribbon tab that starts media capture, media import and presentation export
 * runs, and toggles the feedback and transcript windows. On Load it subscribes three handlers to
 * the add-in's events. It then makes the controls mirror the shared Setting object from
 * TimecoderAddIn.GetInstance(), enables the record buttons according to the configured devices,
 * and relabels the tab and export button per product. Click handlers first write the chosen mode
 * into those settings and persist them with write(). They then copy the settings into a fresh
 * SynchronizationSettings that is handed to the add-in. Afterwards the add-in pushes enabled
 * states back through the subscribed events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.CaptureMethods;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.View;
using ppt = Microsoft.Office.Interop.PowerPoint;
using Fenletor.CalvaZa.Core.InputsSimulator;

namespace Fenletor.CalvaZa.Office2007
{
    /// <summary>
    /// Ribbon class for presentation windows; its controls exist only after InitializeComponent,
    /// and their state from settings is applied only when Load fires.
    /// </summary>
    public class Ribbon : OfficeRibbon
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent creates every control and wires Load to Ribbon_Load, so no settings
        /// are read until the ribbon actually loads.
        /// </summary>
        public Ribbon()
        {
            InitializeComponent();
        }

        private void Ribbon_Load(object sender, RibbonUIEventArgs e)
        {
            // Routes the add-in's three notifications into this ribbon: device availability into
            // enableRecordingButtons, work state into ribbon_SetButtonsState, and a general
            // refresh into UpdateRibbonControls.
            Globals.Office2007AddIn.CalvaZa.SetRecordingButtonsState +=
                new TimecoderAddIn.Event_RecordingButtonsStats(enableRecordingButtons);

            Globals.Office2007AddIn.CalvaZa.SetButtonsState +=
                new TimecoderAddIn.Event_SetButtonsState(ribbon_SetButtonsState);

            Globals.Office2007AddIn.CalvaZa.UpdateButtons +=
                new TimecoderAddIn.Event_UpdateButtons(UpdateRibbonControls);


            Setting settings = TimecoderAddIn.GetInstance().settings;

            // Must come before UpdateRibbonControls, which copies this flag into
            // tbTranscript.Checked, so the toggle starts unchecked whatever value was stored.
            settings.ribbonSettings.DisplayTranscriptWindow = false;    // at launch, transcript is still hidden

            UpdateRibbonControls();

            // Toggle buttons

            bool noVideoDevice = (settings.mediaSettings.CaptureVideoDevice == null || settings.mediaSettings.CaptureVideoDevice == string.Empty);
            // A null or empty device name counts as no device; for example video "" and audio set
            // gives enableRecordingButtons(false, true), disabling only btnRecordVideo.
            bool noAudioDevice = (settings.mediaSettings.CaptureAudioDevice == null || settings.mediaSettings.CaptureAudioDevice == string.Empty);

            enableRecordingButtons(!noVideoDevice, !noAudioDevice);


            // Products other than these two keep the tab label and export button text and image
            // applied from resources in InitializeComponent.
            if (Configurer.currentProduct == Enums.AddonProductName.AlvoLixMaker)
            {
                tabTimecoder.Label = "AlvoLix Maker";
                btnExport.Image = Fenletor.CalvaZa.Resources.Properties.Resources.btn_export_maker;
                btnExport.Label = Properties.Messages.ButtonLabelExportAlvoLixMaker;
                btnExport.ScreenTip = Properties.Messages.ButtonScreenTipExportAlvoLixMaker;
                btnExport.SuperTip = Properties.Messages.ButtonSuperTipExportAlvoLixMaker;
            }
            else if (Configurer.currentProduct == Enums.AddonProductName.FenletorMaker)
            {
                tabTimecoder.Label = "Fenletor Maker";
                btnExport.Image = Fenletor.CalvaZa.Resources.Properties.Resources.btn_export_fenletor_maker;
                btnExport.Label = Properties.Messages.ButtonLabelExportFenletorMaker;
                btnExport.ScreenTip = Properties.Messages.ButtonScreenTipExportFenletorMaker;
                btnExport.SuperTip = Properties.Messages.ButtonSuperTipExportFenletorMaker;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on the managed path; the base class always gets the
            // call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ribbon));
            Microsoft.Office.Tools.Ribbon.RibbonDialogLauncher dialogLauncherImpl1 = new Microsoft.Office.Tools.Ribbon.RibbonDialogLauncher();
            this.tabTimecoder = new Microsoft.Office.Tools.Ribbon.RibbonTab();
            this.grpRecord = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.btnRecordVideo = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnRecordAudio = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnImportMedia = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.grpExport = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.btnExport = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.grpSynchronize = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.chkImportKeyword = new Microsoft.Office.Tools.Ribbon.RibbonCheckBox();
            this.chkImportUrl = new Microsoft.Office.Tools.Ribbon.RibbonCheckBox();
            this.chkImportTranscript = new Microsoft.Office.Tools.Ribbon.RibbonCheckBox();
            this.grpPrompter = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.tbTranscript = new Microsoft.Office.Tools.Ribbon.RibbonToggleButton();
            this.btnNext = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.grpVideo = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.tbPreview = new Microsoft.Office.Tools.Ribbon.RibbonToggleButton();
            this.grpHelp = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.btnOptions = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.btnHelp = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.tabTimecoder.SuspendLayout();
            this.grpRecord.SuspendLayout();
            this.grpExport.SuspendLayout();
            this.grpSynchronize.SuspendLayout();
            this.grpPrompter.SuspendLayout();
            this.grpVideo.SuspendLayout();
            this.grpHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabTimecoder
            // 
            this.tabTimecoder.Groups.Add(this.grpRecord);
            this.tabTimecoder.Groups.Add(this.grpExport);
            this.tabTimecoder.Groups.Add(this.grpSynchronize);
            this.tabTimecoder.Groups.Add(this.grpPrompter);
            this.tabTimecoder.Groups.Add(this.grpVideo);
            this.tabTimecoder.Groups.Add(this.grpHelp);
            resources.ApplyResources(this.tabTimecoder, "tabTimecoder");
            this.tabTimecoder.Name = "tabTimecoder";
            // 
            // grpRecord
            // 
            this.grpRecord.Items.Add(this.btnRecordVideo);
            this.grpRecord.Items.Add(this.btnRecordAudio);
            this.grpRecord.Items.Add(this.btnImportMedia);
            resources.ApplyResources(this.grpRecord, "grpRecord");
            this.grpRecord.Name = "grpRecord";
            // 
            // btnRecordVideo
            // 
            this.btnRecordVideo.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btnRecordVideo, "btnRecordVideo");
            this.btnRecordVideo.Name = "btnRecordVideo";
            this.btnRecordVideo.ShowImage = true;
            this.btnRecordVideo.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnRecordVideo_Click);
            // 
            // btnRecordAudio
            // 
            this.btnRecordAudio.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btnRecordAudio, "btnRecordAudio");
            this.btnRecordAudio.Name = "btnRecordAudio";
            this.btnRecordAudio.ShowImage = true;
            this.btnRecordAudio.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnRecordAudio_Click);
            // 
            // btnImportMedia
            // 
            this.btnImportMedia.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btnImportMedia, "btnImportMedia");
            this.btnImportMedia.Name = "btnImportMedia";
            this.btnImportMedia.ShowImage = true;
            this.btnImportMedia.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnImportMedia_Click);
            // 
            // grpExport
            // 
            this.grpExport.Items.Add(this.btnExport);
            resources.ApplyResources(this.grpExport, "grpExport");
            this.grpExport.Name = "grpExport";
            // 
            // btnExport
            // 
            this.btnExport.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.ShowImage = true;
            this.btnExport.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnExport_Click);
            // 
            // grpSynchronize
            // 
            this.grpSynchronize.DialogLauncher = dialogLauncherImpl1;
            this.grpSynchronize.Items.Add(this.chkImportKeyword);
            this.grpSynchronize.Items.Add(this.chkImportUrl);
            this.grpSynchronize.Items.Add(this.chkImportTranscript);
            resources.ApplyResources(this.grpSynchronize, "grpSynchronize");
            this.grpSynchronize.Name = "grpSynchronize";
            this.grpSynchronize.DialogLauncherClick += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.grpSynchronize_DialogLauncherClick);
            // 
            // chkImportKeyword
            // 
            resources.ApplyResources(this.chkImportKeyword, "chkImportKeyword");
            this.chkImportKeyword.Name = "chkImportKeyword";
            this.chkImportKeyword.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.chkImportKeyword_Click);
            // 
            // chkImportUrl
            // 
            resources.ApplyResources(this.chkImportUrl, "chkImportUrl");
            this.chkImportUrl.Name = "chkImportUrl";
            this.chkImportUrl.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.chkImportUrl_Click);
            // 
            // chkImportTranscript
            // 
            resources.ApplyResources(this.chkImportTranscript, "chkImportTranscript");
            this.chkImportTranscript.Name = "chkImportTranscript";
            this.chkImportTranscript.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.chkTranscript_Click);
            // 
            // grpPrompter
            // 
            this.grpPrompter.Items.Add(this.tbTranscript);
            this.grpPrompter.Items.Add(this.btnNext);
            resources.ApplyResources(this.grpPrompter, "grpPrompter");
            this.grpPrompter.Name = "grpPrompter";
            // 
            // tbTranscript
            // 
            this.tbTranscript.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.tbTranscript, "tbTranscript");
            this.tbTranscript.Name = "tbTranscript";
            this.tbTranscript.ShowImage = true;
            this.tbTranscript.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.tbTranscript_Click);
            // 
            // btnNext
            // 
            this.btnNext.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.ShowImage = true;
            this.btnNext.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnNext_Click);
            // 
            // grpVideo
            // 
            this.grpVideo.Items.Add(this.tbPreview);
            resources.ApplyResources(this.grpVideo, "grpVideo");
            this.grpVideo.Name = "grpVideo";
            // 
            // tbPreview
            // 
            this.tbPreview.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.tbPreview, "tbPreview");
            this.tbPreview.Name = "tbPreview";
            this.tbPreview.ShowImage = true;
            this.tbPreview.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.tbPreview_Click);
            // 
            // grpHelp
            // 
            this.grpHelp.Items.Add(this.btnOptions);
            this.grpHelp.Items.Add(this.btnHelp);
            resources.ApplyResources(this.grpHelp, "grpHelp");
            this.grpHelp.Name = "grpHelp";
            // 
            // btnOptions
            // 
            this.btnOptions.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.ShowImage = true;
            this.btnOptions.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnOptions_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.ShowImage = true;
            this.btnHelp.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnHelp_Click);
            // 
            // Ribbon
            // 
            this.Name = "Ribbon";
            this.RibbonType = "Microsoft.PowerPoint.Presentation";
            this.Tabs.Add(this.tabTimecoder);
            this.Load += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs>(this.Ribbon_Load);
            this.tabTimecoder.ResumeLayout(false);
            this.tabTimecoder.PerformLayout();
            this.grpRecord.ResumeLayout(false);
            this.grpRecord.PerformLayout();
            this.grpExport.ResumeLayout(false);
            this.grpExport.PerformLayout();
            this.grpSynchronize.ResumeLayout(false);
            this.grpSynchronize.PerformLayout();
            this.grpPrompter.ResumeLayout(false);
            this.grpPrompter.PerformLayout();
            this.grpVideo.ResumeLayout(false);
            this.grpVideo.PerformLayout();
            this.grpHelp.ResumeLayout(false);
            this.grpHelp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Control fields assigned in InitializeComponent; every handler below assumes they are
        /// non-null, which holds because the constructor runs that method first.
        /// </summary>
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpRecord;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpExport; 
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpHelp; 
        public Microsoft.Office.Tools.Ribbon.RibbonTab tabTimecoder; 
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnOptions;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton tbPreview;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpSynchronize;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkImportUrl;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkImportKeyword;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnExport;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkImportTranscript;
        internal Microsoft.Office.Tools.Ribbon.RibbonToggleButton tbTranscript;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpPrompter;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnNext;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpVideo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnRecordVideo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnRecordAudio;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnImportMedia;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHelp;

        /// <summary>
        /// Makes visibility and checked state mirror the current settings without touching Enabled,
        /// so it can run at any time without undoing ribbon_SetButtonsState. grpRecord is hidden
        /// only when all three of its items are hidden; for example video false, audio false,
        /// import true leaves the group visible with just the import button. btnOptions and grpHelp
        /// are never hidden here.
        /// </summary>
        private void UpdateRibbonControls()
        {
            Setting settings = TimecoderAddIn.GetInstance().settings;

            // Record (Capture, Import)
            btnRecordVideo.Visible = settings.ribbonSettings.DisplayVideoRecord;
            btnRecordAudio.Visible = settings.ribbonSettings.DisplayAudioRecord;
            btnImportMedia.Visible = settings.ribbonSettings.DisplayImport;
            grpRecord.Visible = (
                   settings.ribbonSettings.DisplayVideoRecord
                || settings.ribbonSettings.DisplayAudioRecord
                || settings.ribbonSettings.DisplayImport
                           );

            grpExport.Visible = settings.ribbonSettings.DisplayExportGroup;
            grpSynchronize.Visible = settings.ribbonSettings.DisplaySynchronizationGroup;
            grpPrompter.Visible = settings.ribbonSettings.DisplayPrompterGroup;
            grpVideo.Visible = settings.ribbonSettings.DisplayVideoGroup;
            
            btnHelp.Visible = settings.ribbonSettings.DisplayHelp;

            // checkbox display
            chkImportKeyword.Checked = settings.slideSettings.synchronizeKeywords;
            chkImportUrl.Checked = settings.slideSettings.ImportUrls;
            // The two toggles reflect the stored window flags, so they show the window state the
            // settings claim rather than querying the windows.
            tbPreview.Checked = settings.ribbonSettings.DisplayFeedbackWindow;
            tbTranscript.Checked = settings.ribbonSettings.DisplayTranscriptWindow;
            chkImportTranscript.Checked = settings.slideSettings.synchronizeTranscripts;
            
        }
       
        /// <summary>
        /// Changes only the two record buttons; import and every other control keep their state.
        /// Whichever of this and ribbon_SetButtonsState runs last wins, because AllButtonsActivated
        /// also sets these two buttons.
        /// </summary>
        public void enableRecordingButtons(bool videoRecordButton, bool audioRecordButton)
        {
            btnRecordVideo.Enabled = videoRecordButton;
            btnRecordAudio.Enabled = audioRecordButton;
        }

        #region Available Work (enabled) status for this ribbon

        /// <summary>
        /// Each handled state sets the same twelve controls: AddInNotActivated and the three
        /// recording states disable all of them, AllButtonsActivated enables all of them, including
        /// the record buttons whether or not a device is configured. A state with no case leaves
        /// every control unchanged, since there is no default branch.
        /// </summary>
        public void ribbon_SetButtonsState(TimecoderAddIn.ButtonsStates state)
        {
            switch (state)
            {
                case TimecoderAddIn.ButtonsStates.AddInNotActivated:
                    btnRecordVideo.Enabled = false;
                    btnRecordAudio.Enabled = false;
                    btnImportMedia.Enabled = false;

                    chkImportUrl.Enabled = false;
                    chkImportKeyword.Enabled = false;
                    tbPreview.Enabled = false;
                    btnOptions.Enabled = false;
                    btnExport.Enabled = false;
                    chkImportTranscript.Enabled = false;
                    tbTranscript.Enabled = false;
                    btnNext.Enabled = false;

                    btnHelp.Enabled = false;
                    break;

                case TimecoderAddIn.ButtonsStates.AllButtonsActivated:
                    btnRecordVideo.Enabled = true;
                    btnRecordAudio.Enabled = true;
                    btnImportMedia.Enabled = true;
                    chkImportUrl.Enabled = true;
                    chkImportKeyword.Enabled = true;
                    tbPreview.Enabled = true;
                    btnOptions.Enabled = true;
                    btnExport.Enabled = true;
                    chkImportTranscript.Enabled = true;
                    tbTranscript.Enabled = true;
                    btnNext.Enabled = true;
                    btnHelp.Enabled = true;
                    break;

                case TimecoderAddIn.ButtonsStates.RecordingStarted:
                    btnRecordVideo.Enabled = false;
                    btnRecordAudio.Enabled = false;
                    btnImportMedia.Enabled = false;
                    chkImportUrl.Enabled = false;
                    chkImportKeyword.Enabled = false;
                    tbPreview.Enabled = false;
                    btnOptions.Enabled = false;
                    btnExport.Enabled = false;
                    chkImportTranscript.Enabled = false;
                    tbTranscript.Enabled = false;
                    btnNext.Enabled = false;

                    btnHelp.Enabled = false;
                    break;

                case TimecoderAddIn.ButtonsStates.RecordingPaused:
                    btnRecordVideo.Enabled = false;
                    btnRecordAudio.Enabled = false;
                    btnImportMedia.Enabled = false;
                    chkImportKeyword.Enabled = false;
                    chkImportUrl.Enabled = false;
                    tbPreview.Enabled = false;
                    btnOptions.Enabled = false;
                    btnExport.Enabled = false;
                    chkImportTranscript.Enabled = false;
                    tbTranscript.Enabled = false;
                    btnNext.Enabled = false;

                    btnHelp.Enabled = false;
                    break;

                case TimecoderAddIn.ButtonsStates.RecordingResumed:
                    btnRecordVideo.Enabled = false;
                    btnRecordAudio.Enabled = false;
                    btnImportMedia.Enabled = false;
                    chkImportKeyword.Enabled = false;
                    chkImportUrl.Enabled = false;
                    tbPreview.Enabled = false;
                    btnOptions.Enabled = false;
                    btnExport.Enabled = false;
                    chkImportTranscript.Enabled = false;
                    tbTranscript.Enabled = false;
                    btnNext.Enabled = false;

                    btnHelp.Enabled = false;
                    break;
            }
        }


        #endregion

        /// <summary>
        /// Snapshots the settings into a new SynchronizationSettings and passes it to the add-in,
        /// so later settings changes do not alter a run already started. Callers must write the
        /// capture and import flags into settings first. Each keyword style flag is ANDed with
        /// synchronizeKeywords; for example bold search on but keyword sync off gives
        /// ImportTextBold false. Titles and comments are always imported, and ExportPresentation
        /// stays false, unlike the export path.
        /// </summary>
        private void StartRecording()
        {
            Setting settings = TimecoderAddIn.GetInstance().settings;
            TimecoderAddIn timecoderAddIn = Globals.Office2007AddIn.CalvaZa;

            SynchronizationSettings syncSettings = new SynchronizationSettings();
            syncSettings.ExportPresentation = false;
            syncSettings.CaptureInterval = settings.slideSettings.captureInterval;

            syncSettings.CaptureMedia = settings.internalSettings.CaptureMedia;
            syncSettings.RecordAudio = settings.mediaSettings.CaptureStreamAudio;
            syncSettings.RecordVideo = settings.mediaSettings.CaptureStreamVideo;
            syncSettings.ImportMedia = settings.internalSettings.ImportMedia;
            syncSettings.ImportKeywords = settings.slideSettings.synchronizeKeywords;
            syncSettings.ImportTranscripts = settings.slideSettings.synchronizeTranscripts;

            syncSettings.ImportTextBold = settings.slideSettings.KeywordsSearchFromTextBold && settings.slideSettings.synchronizeKeywords;
            syncSettings.ImportComment = true;
            syncSettings.ImportTextItalic = settings.slideSettings.KeywordsSearchFromTextItalic && settings.slideSettings.synchronizeKeywords;
            syncSettings.ImportTextUnderline = settings.slideSettings.KeywordsSearchFromTextUnderline && settings.slideSettings.synchronizeKeywords;
            syncSettings.ImportTitle = true;
            syncSettings.ImportQuotationMarks = settings.slideSettings.KeywordsSearchBetweenQuotationMarks && settings.slideSettings.synchronizeKeywords;
            syncSettings.ImportUrls = settings.slideSettings.ImportUrls;

            syncSettings.PostRecordAction = settings.recordSettings.PostRecordOption;
            syncSettings.PostRecordFenletorSoftwareToStart = settings.recordSettings.PostRecordFenletorSoftware;

            timecoderAddIn.StartRecording(syncSettings);
        }

        /// <summary>
        /// This overload of SettingsForm takes no page index, unlike the dialog launcher (0) and
        /// help button (5), which pass one.
        /// </summary>
        private void btnOptions_Click(object sender, RibbonControlEventArgs e)
        {
            Globals.Office2007AddIn.CalvaZa.SearchForStudios();

            TimecoderAddIn.GetInstance().ShowSettingsDialog(new SettingsForm(Globals.Office2007AddIn.CalvaZa));
        }

        /// <summary>
        /// The feedback window is shown only when capture is on and the window object exists;
        /// otherwise it is hidden. Because &amp;&amp; binds tighter than ||, the transcript test
        /// reads (!capture &amp;&amp; !import) || window == null; for example capture off, import
        /// on and an existing window leaves the transcript window as it was.
        /// </summary>
        private static void UpdateWindowsControls()
        {
            Setting settings = TimecoderAddIn.GetInstance().settings;

            if (settings.internalSettings.CaptureMedia && TimecoderAddIn.GetInstance().FeedbackWindow != null)
            {
                Globals.Office2007AddIn.CalvaZa.UpdateCapture();
                TimecoderAddIn.GetInstance().ShowFeedbackWindow(true);
            }
            else
                TimecoderAddIn.GetInstance().ShowFeedbackWindow(false);


            if (!settings.internalSettings.CaptureMedia && !settings.internalSettings.ImportMedia || TimecoderAddIn.GetInstance().TranscriptWindow == null)
                TimecoderAddIn.GetInstance().ShowTranscriptWindow(false);
        }

        /// <summary>
        /// When the device check fails, the toggle is forced back to unchecked so it does not
        /// appear on while no window was shown.
        /// </summary>
        private void tbPreview_Click(object sender, RibbonControlEventArgs e)
        {
            if (DevicesStatus.IsDeviceReady(true, true))
                TimecoderAddIn.GetInstance().ShowFeedbackWindow(tbPreview.Checked);
            else
                tbPreview.Checked = false;
        }

        /// <summary>
        /// Gated on btnOptions.Enabled, which ribbon_SetButtonsState clears while recording or not
        /// activated, so the dialog cannot open in those states; the form opens at index 0.
        /// </summary>
        private void grpSynchronize_DialogLauncherClick(object sender, RibbonControlEventArgs e)
        {
            if (btnOptions.Enabled)
            {
                TimecoderAddIn.GetInstance().ShowSettingsDialog(
                    new SettingsForm(Globals.Office2007AddIn.CalvaZa, 0));
            }
        }

        /// <summary>
        /// The checkbox value is written into slideSettings and persisted with settings.write();
        /// unlike the keyword and transcript handlers, Core's Settings.Default is not saved here.
        /// </summary>
        private void chkImportUrl_Click(object sender, RibbonControlEventArgs e)
        {
            TimecoderAddIn.GetInstance().settings.slideSettings.ImportUrls = ((RibbonCheckBox)sender).Checked;
            TimecoderAddIn.GetInstance().settings.write();
        }

        /// <summary>
        /// Persists through both settings.write() and Core's Settings.Default.Save();
        /// StartRecording and export read this flag to gate every keyword style option.
        /// </summary>
        private void chkImportKeyword_Click(object sender, RibbonControlEventArgs e)
        {
            TimecoderAddIn.GetInstance().settings.slideSettings.synchronizeKeywords = ((RibbonCheckBox)sender).Checked;
            TimecoderAddIn.GetInstance().settings.write();
            Fenletor.CalvaZa.Core.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Same persistence as the keyword handler, for the transcript sync flag read by both
        /// StartRecording and export.
        /// </summary>
        private void chkTranscript_Click(object sender, RibbonControlEventArgs e)
        {
            TimecoderAddIn.GetInstance().settings.slideSettings.synchronizeTranscripts = ((RibbonCheckBox)sender).Checked;
            TimecoderAddIn.GetInstance().settings.write();
            Fenletor.CalvaZa.Core.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Builds an export-only run: interval 0 and all capture, record and import media flags
        /// false, with the post-record action fixed to presentation export regardless of
        /// recordSettings. Keyword flags use the same AND rule as StartRecording. Unlike the record
        /// buttons, no settings are written here.
        /// </summary>
        private void btnExport_Click(object sender, RibbonControlEventArgs e)
        {
            Setting settings = TimecoderAddIn.GetInstance().settings;
            TimecoderAddIn timecoderAddIn = TimecoderAddIn.GetInstance();

            SynchronizationSettings syncSettings = new SynchronizationSettings();
            syncSettings.ExportPresentation = true;
            syncSettings.CaptureInterval = 0;

            syncSettings.CaptureMedia = false;
            syncSettings.RecordAudio = false;
            syncSettings.RecordVideo = false;
            syncSettings.ImportMedia = false;
            syncSettings.ImportKeywords = settings.slideSettings.synchronizeKeywords;
            syncSettings.ImportTranscripts = settings.slideSettings.synchronizeTranscripts;
            syncSettings.ImportTextBold = settings.slideSettings.KeywordsSearchFromTextBold && settings.slideSettings.synchronizeKeywords;
            syncSettings.ImportComment = true;
            syncSettings.ImportTextItalic = settings.slideSettings.KeywordsSearchFromTextItalic && settings.slideSettings.synchronizeKeywords;
            syncSettings.ImportTextUnderline = settings.slideSettings.KeywordsSearchFromTextUnderline && settings.slideSettings.synchronizeKeywords;
            syncSettings.ImportTitle = true;
            syncSettings.ImportQuotationMarks = settings.slideSettings.KeywordsSearchBetweenQuotationMarks && settings.slideSettings.synchronizeKeywords;
            syncSettings.ImportUrls = settings.slideSettings.ImportUrls;
            syncSettings.PostRecordAction = PostRecordAction.PpaExportPresentation;
            syncSettings.PostRecordFenletorSoftwareToStart = settings.recordSettings.PostRecordFenletorSoftware;

            timecoderAddIn.ExportPresentation(syncSettings);
        }

        /// <summary>
        /// Passes the toggle's new state straight through; ribbonSettings.DisplayTranscriptWindow
        /// is not updated here.
        /// </summary>
        private void tbTranscript_Click(object sender, RibbonControlEventArgs e)
        {
            TimecoderAddIn.GetInstance().ShowTranscriptWindow(tbTranscript.Checked);
        }

        private void btnNext_Click(object sender, RibbonControlEventArgs e)
        {
            // The marker must be on the clipboard before the simulated paste, which inserts it
            // into whichever window has focus. The marker replaces any earlier clipboard contents
            // and stays there afterwards.
            Clipboard.SetText("<NEXT>", TextDataFormat.Text);
            KeyboardSimulator.SimulateStandardShortcut(StandardShortcut.Paste);
        }


        /// <summary>
        /// Writes the mode before StartRecording, which reads these flags back; video recording
        /// always includes audio, and the choice remains in the saved settings after the run.
        /// </summary>
        private void btnRecordVideo_Click(object sender, RibbonControlEventArgs e)
        {
            Setting settings = TimecoderAddIn.GetInstance().settings;

            // change to video + audio
            settings.internalSettings.CaptureMedia = true;
            settings.mediaSettings.CaptureStreamAudio = true;
            settings.mediaSettings.CaptureStreamVideo = true;
            settings.internalSettings.ImportMedia = false;
            settings.write();

            StartRecording();
        }

        /// <summary>
        /// Audio-only mode: video capture is turned off and persisted before StartRecording copies
        /// the flags.
        /// </summary>
        private void btnRecordAudio_Click(object sender, RibbonControlEventArgs e)
        {
            Setting settings = TimecoderAddIn.GetInstance().settings;

            // change to audio
            settings.internalSettings.CaptureMedia = true;
            settings.mediaSettings.CaptureStreamAudio = true;
            settings.mediaSettings.CaptureStreamVideo = false;
            settings.internalSettings.ImportMedia = false;
            settings.write();

            StartRecording();
        }

        /// <summary>
        /// Import mode turns capture off and import on; the feedback window is hidden when the
        /// preview toggle is on, though the toggle itself is left checked. Settings are written
        /// only after that, then StartRecording copies them.
        /// </summary>
        private void btnImportMedia_Click(object sender, RibbonControlEventArgs e)
        {
            Setting settings = TimecoderAddIn.GetInstance().settings;

            // change to import record
            settings.internalSettings.CaptureMedia = false;
            settings.mediaSettings.CaptureStreamAudio = false;
            settings.mediaSettings.CaptureStreamVideo = false;
            settings.internalSettings.ImportMedia = true;

            if (tbPreview.Checked)
                TimecoderAddIn.GetInstance().ShowFeedbackWindow(false);

            settings.write();

            StartRecording();
        }

        /// <summary>
        /// Opens the settings form at index 5 rather than a separate help view, and only when
        /// btnOptions is enabled, matching the dialog launcher's gating.
        /// </summary>
        private void btnHelp_Click(object sender, RibbonControlEventArgs e)
        {
            if (btnOptions.Enabled)
            {
                TimecoderAddIn.GetInstance().ShowSettingsDialog(
                    new SettingsForm(Globals.Office2007AddIn.CalvaZa, 5));
            }
        }

    }
}
