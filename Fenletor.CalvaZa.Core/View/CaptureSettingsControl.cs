/*
 * Settings-dialog page that lets the user pick capture video and audio devices, an output format,
 * a quality preset and a few capture flags, and copies those choices into the shared add-in
 * Setting object. The constructor loads the stored Setting values into the controls, then
 * refreshDevicesList fills the device combos through UpdateInputDevicesLists and builds the
 * quality list along one of two paths chosen by mediaSettings.useFFmpeg. The DirectShow path uses
 * a fixed six-entry preset list. The FFmpeg path derives the list from the selected camera's
 * capabilities and keeps it index-aligned with FFMPegRecordSettings. cbQuality is owner-drawn from
 * the same data, and Save writes the control state back, persists it, updates the add-in recording
 * buttons and raises SettingsModified.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Capture.Format;
using Fenletor.CalvaZa.Core.Media.Capture;
using Fenletor.CalvaZa.Core.View.Capture;
using Fenletor.CalvaZa.Core.Properties;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.VideoEditing;
using Fenletor.CalvaZa.Core.VideoEditing.FFmpegCapture;
using Fenletor.CalvaZa.Core.VideoEditing.MediaExtension;
using Fenletor.CalvaZa.DirectShow;
using Fenletor.CalvaZa.Resources;
using Fenletor.CalvaZa.Capture.DirectShow.Format.Mp4;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace Fenletor.CalvaZa.Core.View { 
    /// <summary>
    /// The User Controller used in the Settings dialog for Capture Settings
    /// </summary>
    public class CaptureSettingsControl : UserControl, ITimecoderSettingUserControl
    {
        /// <summary>
        /// Raised at the end of Save when a handler is attached and captureModified is true; the
        /// sender is this control and the event args are null.
        /// </summary>
        public event EventHandler SettingsModified;

        /// <summary>
        /// Set by UpdateInputDevicesLists from the provider's video device count; Save reads it to
        /// clear the stored video identifier and to tell the add-in whether video recording is
        /// possible.
        /// </summary>
        private bool noVideoDevices = false;
        /// <summary>
        /// Audio counterpart of noVideoDevices, set from the provider's audio device count and read
        /// by Save in the same two places.
        /// </summary>
        private bool noAudioDevices = false;

        /// <summary>
        /// In FFmpeg mode, one entry per cbQuality item in the same order, filled by
        /// setComboboxQualityList. Save and cbQuality_DrawItem look entries up by the combo index,
        /// so both lists must always be rebuilt together. It stays null until the FFmpeg quality
        /// list is first built.
        /// </summary>
        List<CaptureSettings> FFMPegRecordSettings;
        
        #region Init
        /// <summary>
        /// The PowerPoint version information of the computer
        /// </summary>
        private OfficeVersion powerpointVersion = OfficeVersion.Office2003;

        /// <summary>
        /// While false, refreshDevicesList leaves the MP4 and AAC DirectShow output formats out of
        /// the format combos.
        /// </summary>
        private bool useMP4Format;

        /// <summary>
        /// Obtain or setting the actual version of the Powerpoint
        /// </summary>
        public OfficeVersion PowerpointVersion
        {
            get { return powerpointVersion; }
            // Gives the three group headers the title style that matches the version, then
            // invalidates so CaptureSettingsControl_Paint redraws with the matching background and
            // border. Every version other than Office2003 gets the Office2007 styles.
            set
            {
                powerpointVersion = value;

                gtGeneral.Style = PowerpointVersion == OfficeVersion.Office2003 ?
                    GroupTitle.TitleStyle.Office2003Title : GroupTitle.TitleStyle.Office2007Title;
                gtOutput.Style = PowerpointVersion == OfficeVersion.Office2003 ?
                    GroupTitle.TitleStyle.Office2003Subtitle : GroupTitle.TitleStyle.Office2007Subtitle;

                gtDevices.Style = PowerpointVersion == OfficeVersion.Office2003 ?
                    GroupTitle.TitleStyle.Office2003Subtitle : GroupTitle.TitleStyle.Office2007Subtitle;

                this.Invalidate();
            }
        }

        /// <summary>
        /// The constructor of CaptureSettingsControl
        /// Will find the list of recording devices and set selected items
        /// </summary>
        public CaptureSettingsControl()
        {
            Trace.WriteLine("CaptureSettingsControl init", "INFO");
            InitializeComponent();
            this.BorderStyle = BorderStyle.None;

            Setting setting = TimecoderAddIn.GetInstance().settings;
            this.chkRecordingTimer.Checked = setting.mediaSettings.DisplayRecordingTimer;
            this.chkDVCapture.Checked = setting.mediaSettings.CaptureDV;

            bool useFFmpeg = setting.mediaSettings.useFFmpeg;
            // chkFFmpegUse is checked by default in InitializeComponent, so a stored false raises
            // chkFFmpegUse_CheckedChanged here. That handler writes the same flag back and runs
            // refreshDevicesList once before the explicit call below.
            this.chkFFmpegUse.Checked = useFFmpeg;
            // default values                        
            rbFormatwmv.Checked = true;

            // Both radios sit in formatGroupBox, so checking MP4 afterwards unchecks WMV. MP4 is
            // restored only in FFmpeg mode and only when the stored video format's extension
            // equals MP4's. Otherwise WMV stays checked, and without FFmpeg the format box is
            // disabled.
            if (useFFmpeg)
            {
                if (setting.mediaSettings.OutputVideoFileFormat.extension == MediaOutputExtension.MP4.extension)
                {
                    rbFormatmp4.Checked = true;
                }
            }
            else
            {
                this.formatGroupBox.Enabled = false;
            }

            Trace.WriteLine("Enter in CaptureSettingsControl refreshDevicesList", "INFO");
            // Fills the device combos and the format lists, and in FFmpeg mode also the quality
            // list. It sets the no-device panels that the following line reads.
            refreshDevicesList();
            Trace.WriteLine("Exit from CaptureSettingsControl refreshDevicesList", "INFO");
            
            /* is there any device */
            this.btnConfigure.Enabled = !this.plNoVideoDevice.Visible || !this.plNoAudioDevice.Visible;
            // The test button follows the configure button, which is enabled when at least one of
            // the two no-device panels is hidden, so finding a single kind of device is enough.
            this.btnTest.Enabled = this.btnConfigure.Enabled;
            Trace.WriteLine("Enter in CaptureSettingsControl addItemsToQualityComboBox", "INFO");
            addItemsToQualityComboBox();
            Trace.WriteLine("Exit from CaptureSettingsControl addItemsToQualityComboBox", "INFO");
        }

        /// <summary>
        /// Chooses the quality list source from the stored useFFmpeg flag. In DirectShow mode it
        /// installs six presets whose order matches the index switch in cbQuality_DrawItem (0
        /// Smaller through 5 HD+). Each preset carries an image index into captureSizeImageList,
        /// and Smaller and Small share image 0.
        /// </summary>
        private void addItemsToQualityComboBox()
        {
            Trace.WriteLine("Enter in CaptureSettingsControl addItemsToQualityComboBox", "INFO");
            Setting setting = TimecoderAddIn.GetInstance().settings;
            if (setting.mediaSettings.useFFmpeg)
            {
                setComboboxQualityList();
            }
            else
            {
                cbQuality.Items.Clear();
                cbQuality.Items.Add(new ImageComboBoxItem(Messages.TextVideoSizeSmaller, Messages.TextVideoSizeSmallerDescription, 0));
                cbQuality.Items.Add(new ImageComboBoxItem(Messages.TextVideoSizeSmall, Messages.TextVideoSizeSmallDescription, 0));
                cbQuality.Items.Add(new ImageComboBoxItem(Messages.TextVideoSizeMedium, Messages.TextVideoSizeMediumDescription, 1));
                cbQuality.Items.Add(new ImageComboBoxItem(Messages.TextVideoSizeLarge, Messages.TextVideoSizeLargeDescription, 2));
                cbQuality.Items.Add(new ImageComboBoxItem(Messages.TextVideoSizeHD, Messages.TextVideoSizeHDDescription, 3));
                cbQuality.Items.Add(new ImageComboBoxItem(Messages.TextVideoSizeHDPlus, Messages.TextVideoSizeHDPlusDescription, 4));

                // Restores the stored preset index when it lies within 0..5. Any other value, such
                // as -1 or 7, selects index 3, the Large preset.
                if(setting.mediaSettings.CaptureQuality >= 0 && setting.mediaSettings.CaptureQuality <= (cbQuality.Items.Count-1))
                {
                    cbQuality.SelectedIndex = setting.mediaSettings.CaptureQuality;                       
                }
                else
                {
                    cbQuality.SelectedIndex = 3; //Large        
                }                
            }
            Trace.WriteLine("Exit from CaptureSettingsControl addItemsToQualityComboBox", "INFO");
        }
        #endregion Init

        #region Public methods
        /// <summary>
        /// Save display and recording settings
        /// </summary>
        public void Save()
        {
            // Copies control state into the shared Setting object in place and persists it with
            // settings.write(). The steps after the write only notify the add-in and any
            // listeners.
            Trace.WriteLine("SAVE CAPTURE SETTINGS BEGIN", "DEBUG");
            bool captureModified = true;
            Setting settings = TimecoderAddIn.GetInstance().settings;

            settings.mediaSettings.DisplayRecordingTimer = this.chkRecordingTimer.Checked;
            
            /*  save the selected devices names in “Settings”.   */
            // save new FFMPeg settings
            if (settings.mediaSettings.useFFmpeg)
            {
                // In FFmpeg mode the device names, taken from the combo items' ToString, go to the
                // FFmpeg singleton, and an empty string is passed for a combo with no selection.
                Fenletor.CalvaZa.Core.VideoEditing.FFmpeg ffmpegInstance = Fenletor.CalvaZa.Core.VideoEditing.FFmpeg.GetInstance();                
                ffmpegInstance.setSelectedDevices(cbVideoDevice.SelectedItem == null ? String.Empty : cbVideoDevice.SelectedItem.ToString()
                    , cbAudioDevice.SelectedItem == null ? String.Empty : cbAudioDevice.SelectedItem.ToString());
                
                // FFMPegRecordSettings is indexed by the combo index, which relies on
                // setComboboxQualityList having built it in step with cbQuality's items. With no
                // selection (-1), the stored FFmpeg bitrates, resolution and window size keep
                // their previous values.
                if (this.cbQuality.SelectedIndex >= 0)
                {
                    CaptureSettings cs = FFMPegRecordSettings[this.cbQuality.SelectedIndex];                    
                    settings.mediaSettings.FFMPEGAudioBitRate = cs.audioBitRate;
                    settings.mediaSettings.FFMPEGVideobitRate = cs.videoBitRate;
                    settings.mediaSettings.FFMPEGResolution = cs.resolution.ToString();
                    // The saved frame rate is the resolution's fpsMax, which
                    // setComboboxQualityList has already capped at 30 for capabilities above 23
                    // fps.
                    settings.mediaSettings.FFMPEGFps = cs.resolution.fpsMax;
                    
                    /* FeedBackWindow size save */
                    int FeedBackWidth = cs.resolution.width;
                    int FeedBackHeight = cs.resolution.height;
                    
                    //max limit for FeedBackHeight
                    int FeedBackHeightMax = 450;
                    // The feedback window is capped at 450 pixels high, and its width is scaled to
                    // keep the aspect ratio, using decimal division so the ratio is not truncated
                    // to an integer. For 1280x720, 450 * (1280/720) = 800, so the window becomes
                    // 800x450; 640x480 is under the cap and is kept as is.
                    if(FeedBackHeight > FeedBackHeightMax)
                    {
                        FeedBackWidth = (int)Math.Round(FeedBackHeightMax * ((decimal)FeedBackWidth / (decimal)FeedBackHeight));
                        FeedBackHeight = FeedBackHeightMax;
                    }                    

                    settings.windowsSettings.FeedbackWindowWidth = FeedBackWidth;
                    settings.windowsSettings.FeedbackWindowHeight = FeedBackHeight;
                }                                
                captureModified = true;
            }
            
            // A device identifier is stored only when a device is selected and the provider
            // reported at least one device of that kind; otherwise the stored identifier is set to
            // null.
            if (this.cbVideoDevice.SelectedItem != null && !noVideoDevices)
            {
                captureModified = captureModified || (settings.mediaSettings.CaptureVideoDevice != (string)(cbVideoDevice.SelectedItem as IVideoDevice).GetIdentifier());//if changed
                settings.mediaSettings.CaptureVideoDevice = (string)(this.cbVideoDevice.SelectedItem as IVideoDevice).GetIdentifier();
            }
            else
            {
                settings.mediaSettings.CaptureVideoDevice = null;
            }

            if (this.cbAudioDevice.SelectedItem != null && !noAudioDevices)
            {
                captureModified = captureModified || (settings.mediaSettings.CaptureAudioDevice != (string)(cbAudioDevice.SelectedItem as IAudioDevice).GetIdentifier());//if changed
                settings.mediaSettings.CaptureAudioDevice = (string)(cbAudioDevice.SelectedItem as IAudioDevice).GetIdentifier();
            }
            else
            {
                settings.mediaSettings.CaptureAudioDevice = null;
            }

            // WMV pairs with WMA audio and MP4 with MP3 audio. If neither radio is checked, the
            // stored formats are left unchanged.
            if (this.rbFormatwmv.Checked)
            {
                settings.mediaSettings.OutputAudioFileFormat = MediaOutputExtension.WMA;
                settings.mediaSettings.OutputVideoFileFormat = MediaOutputExtension.WMV;

            }
            else if (this.rbFormatmp4.Checked)
            {
                settings.mediaSettings.OutputAudioFileFormat = MediaOutputExtension.MP3;
                settings.mediaSettings.OutputVideoFileFormat = MediaOutputExtension.MP4;

            }
            captureModified = captureModified || !(settings.mediaSettings.CaptureQuality == cbQuality.SelectedIndex); //if changed
            // In FFmpeg mode this index points into the capability-based list, while in DirectShow
            // mode it is one of the six presets, so the same stored number can mean different
            // presets in the two modes.
            settings.mediaSettings.CaptureQuality = cbQuality.SelectedIndex;

            captureModified = captureModified || !(settings.mediaSettings.CaptureDV == chkDVCapture.Checked); //if changed
            settings.mediaSettings.CaptureDV = chkDVCapture.Checked;
            //Save the configurations on the disk
            settings.write();

            // Recording buttons are enabled per kind from the device counts found by the last
            // UpdateInputDevicesLists run, not from the current combo selection.
            bool VideoRecordingEnabled = !noVideoDevices;
            bool AudioRecordingEnabled = !noAudioDevices;

            TimecoderAddIn.GetInstance().setRecordingButtonState(VideoRecordingEnabled, AudioRecordingEnabled);

            // Handlers receive null event args and must not read them.
            if (captureModified && SettingsModified != null)
            {
                SettingsModified.Invoke(this, null);
            }
            Trace.WriteLine("SAVE CAPTURE SETTINGS END", "DEBUG");
        }

        #endregion Public methods

        #region UI Handling
        /// <summary>
        /// Handles the control’s paint events in order to change its background color
        /// 
        /// </summary>
        /// <param name="sender">Control send the paint event</param>
        /// <param name="e">Information for the paint event</param>
        private void CaptureSettingsControl_Paint(object sender, PaintEventArgs e)
        {
            // Runs on every paint, including the one that the PowerpointVersion setter triggers.
            // Office2003 makes the control transparent with no border. Office2007 uses the window
            // color and draws a one-pixel solid border around the client area by hand, since
            // BorderStyle stays None. Other versions keep the current look.
            switch (this.powerpointVersion)
            {
                case OfficeVersion.Office2003:
                    this.BackColor = Color.Transparent;
                    this.BorderStyle = BorderStyle.None;
                    break;
                case OfficeVersion.Office2007:
                    this.BackColor = SystemColors.Window;
                    ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
                    break;
            }
        }

        /// <summary>
        /// Shared Click handler for btnConfigure and btnTest, which it tells apart by sender. Test
        /// opens TestDialog and Configure opens DevicesSettingsDialog, each given the current
        /// devices, the stored volume and the DV flag. Any other sender returns without opening
        /// anything.
        /// </summary>
        private void btnConfigureCapture_Click(object sender, EventArgs e)
        {
            Setting settings = TimecoderAddIn.GetInstance().settings;

            Form captureForm = null;

            if (btnTest.Equals(sender))
            {             
                captureForm = new TestDialog(cbVideoDevice.SelectedItem as IVideoDevice, cbAudioDevice.SelectedItem as IAudioDevice , settings.mediaSettings.CaptureVolume, chkDVCapture.Checked );
            }
            else if (btnConfigure.Equals(sender))
            {
                captureForm = new DevicesSettingsDialog(cbVideoDevice.SelectedItem as IVideoDevice, cbAudioDevice.SelectedItem as IAudioDevice, settings.mediaSettings.CaptureVolume, chkDVCapture.Checked);
            }
            else
            {
                return;

            }

            // On OK the device lists are rebuilt first, so assigning the dialog's devices below
            // selects from fresh items. The dialog's choices are then read through ICaptureForm,
            // and the volume goes into the in-memory Setting.
            if (captureForm.ShowDialog(this) == DialogResult.OK)
            {
                UpdateInputDevicesLists();

                cbVideoDevice.SelectedItem = (captureForm as ICaptureForm).VideoDevice;
                cbAudioDevice.SelectedItem = (captureForm as ICaptureForm).AudioDevice;
                chkDVCapture.Checked = (captureForm as ICaptureForm).IsDVCapture;
                settings.mediaSettings.CaptureVolume = (captureForm as ICaptureForm).Volume;
                // Settings.Default is the Properties settings class, which is saved apart from the
                // Setting object that Save persists with write().
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Stops the add-in's running capture, then builds a fresh ICapture from CaptureFactory,
        /// set up with the selected devices and the stored volume. DV capture is turned on only
        /// when the checkbox is checked and the selected video device reports DV output; the
        /// &amp;&amp; skips the device call when the box is unchecked.
        /// </summary>
        private ICapture ConfigureCapture()
        {
            TimecoderAddIn.Capture.Stop();

            ICapture capture = new CaptureFactory().GetCapture();
            capture.SetAudioDevice(cbAudioDevice.SelectedItem as IAudioDevice);
            capture.IsDVCapture = chkDVCapture.Checked && (cbVideoDevice.SelectedItem as IVideoDevice).IsOutputDeviceDV();
            capture.SetVideoDevice(cbVideoDevice.SelectedItem as IVideoDevice);            
            capture.SetVolume(TimecoderAddIn.GetInstance().settings.mediaSettings.CaptureVolume);

            return capture;
        }
        /// <summary>
        /// this method fills the combobox of video and audio devices as well as selecting the audio and video device 
        /// </summary>
        private void UpdateInputDevicesLists()
        {    
            // For each kind of device, the combo is cleared and refilled from a new provider, and
            // the stored identifier is resolved in order: the saved device, then the provider's
            // default, and failing both the combo is hidden and the no-device panel shown.
            // Selecting a video device raises cbVideoDevice_SelectedIndexChanged, which in FFmpeg
            // mode rebuilds the quality list for that camera.
            Trace.WriteLine("Enter in CaptureSettingsControl.UpdateInputDevicesLists", "INFO");
            IDevicesProvider provider = new DevicesProviderFactory().GetDevicesProvider();
            //video
            cbVideoDevice.Items.Clear();
            Trace.WriteLine("Enter in CaptureSettingsControl.UpdateInputDevicesLists provider.GetVideoDevices().Count =" + provider.GetVideoDevices().Count, "INFO");
            // noVideoDevices is updated on every call, so Save and the recording buttons use the
            // latest count.
            noVideoDevices = (provider.GetVideoDevices().Count == 0) ;
            Setting settings = TimecoderAddIn.GetInstance().settings;           

            if (!noVideoDevices)
            {
                Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists Video Device selected", "INFO");
                cbVideoDevice.Items.AddRange(provider.GetVideoDevices().ToArray());
                IVideoDevice v = null;
                try
                {
                    v = provider.GetVideoDevice(settings.mediaSettings.CaptureVideoDevice);
                    Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists v=" + v.ToString(), "INFO");
                }
                catch (DeviceNotFoundException)
                {
                    Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists Video DeviceNotFoundException", "ERROR");
                    try
                    {
                        v = provider.GetDefaultVideoDevice();
                    }
                    catch (NoVideoDeviceException)
                    {
                        cbVideoDevice.Visible = false;
                        this.plNoVideoDevice.Visible = true;
                        this.cbQuality.Enabled = false;
                        Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists NoVideoDeviceException", "ERROR");
                    }
                }
                cbVideoDevice.SelectedItem = v;
                // The quality combo is enabled only when a video device ended up selected. When v
                // is null, as after NoVideoDeviceException, it stays disabled.
                this.cbQuality.Enabled = v != null;
            }
            else
            {
                this.cbVideoDevice.Visible = false;
                this.plNoVideoDevice.Visible = true;
                this.cbQuality.Enabled = false;
            }
            //audio
            cbAudioDevice.Items.Clear();
            Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists before GetAudioDevices", "INFO");
            // Audio follows the same saved, then default, then no-device fallback as video, but
            // never changes cbQuality.
            noAudioDevices = (provider.GetAudioDevices().Count == 0);
            Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists after GetAudioDevices noAudioDevices=" + this.noAudioDevices, "INFO");

            if (!noAudioDevices)
            {                
                Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists Audio Device selected", "INFO");
                this.cbAudioDevice.Items.AddRange(provider.GetAudioDevices().ToArray());
                IAudioDevice a = null;
                try
                {
                    Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists before provider.GetAudioDevice", "INFO");
                    a = provider.GetAudioDevice(settings.mediaSettings.CaptureAudioDevice);
                    Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists after provider.GetAudioDevice", "INFO");
                }
                catch (DeviceNotFoundException)
                {
                    Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists Audio DeviceNotFoundException", "ERROR");
                    try
                    {
                        a = provider.GetDefaultAudioDevice();
                    }
                    catch (NoAudioDeviceException)
                    {
                        cbAudioDevice.Visible = false;
                        this.plNoAudioDevice.Visible = true;
                        Trace.WriteLine("CaptureSettingsControl.UpdateInputDevicesLists NoAudioDeviceException", "ERROR");
                    }
                }
                this.cbAudioDevice.SelectedItem = a;
            }
            else
            {
                this.cbAudioDevice.Visible = false;
                this.plNoAudioDevice.Visible = true;
            }
            Trace.WriteLine("Exit in CaptureSettingsControl.UpdateInputDevicesLists", "INFO");
        }

        /// <summary>
        /// Handles the Draw item event of cbQuality combobox in order to draw a list item with an
        /// image 
        /// </summary>
        /// <param name="sender">Control who send the draw items event</param>
        /// <param name="e">Information for the draw items event</param>
        private void cbQuality_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Draws each cbQuality row in two lines. The first holds the image, the title and a
            // description or warning; the second holds the ratio, size, video bitrate, audio
            // bitrate and fps, with 16-pixel icons between them. Any exception while drawing, such
            // as the cast failing for the plain strings InitializeComponent adds to cbQuality,
            // drops to the catch, which writes the item's text alone.
            Setting setting = TimecoderAddIn.GetInstance().settings;
            e.DrawBackground();
            e.DrawFocusRectangle();

            ImageComboBoxItem item;
            Size imageSize = captureSizeImageList.ImageSize;
            Rectangle imageBounds = e.Bounds;

            try
            {
                item = (ImageComboBoxItem)cbQuality.Items[e.Index];
                // A disabled combo draws its rows with the Control and ButtonShadow system
                // brushes, so they read as greyed out.
                Brush backColor = (cbQuality.Enabled ? new SolidBrush(e.BackColor) : SystemBrushes.Control);
                Brush textColor = (cbQuality.Enabled ? new SolidBrush(e.ForeColor) : SystemBrushes.ButtonShadow);

                e.Graphics.FillRectangle(backColor, e.Bounds);

                // Items whose image index is -1 are drawn as plain text at the row's top-left
                // corner. Every item this class builds has an index from 0 to 4.
                if (item.ImageIndex != -1)
                {
                    captureSizeImageList.Draw(e.Graphics, imageBounds.Left, imageBounds.Top, imageSize.Width, imageSize.Height, item.ImageIndex);
                    Font titleFont = new Font(e.Font.FontFamily, 11f);
                    Font descriptionFont = new Font(e.Font, FontStyle.Italic);
                    SizeF titleSize = e.Graphics.MeasureString(item.Text, titleFont);
                    SizeF descriptionSize = e.Graphics.MeasureString(item.Description, descriptionFont);
                    // The title's bottom edge is held 23 pixels below the row top by subtracting
                    // its measured height. The description's bottom edge sits at 21 pixels, just
                    // after the title's measured width.
                    e.Graphics.DrawString(item.Text, titleFont, textColor, imageBounds.Left + imageSize.Width + 3, imageBounds.Top + 23 - titleSize.Height);

                    // In FFmpeg mode, entries under 24 fps show a red warning in place of the
                    // description. The warning is in English when the add-in culture equals en-US
                    // and in French otherwise. Indexing FFMPegRecordSettings by e.Index relies on
                    // it matching the combo items.
                    if (!setting.mediaSettings.useFFmpeg || FFMPegRecordSettings[e.Index].resolution.fpsMax >= 24)
                    {
                        e.Graphics.DrawString(item.Description, descriptionFont, textColor, imageBounds.Left + imageSize.Width + titleSize.Width + 3f, imageBounds.Top + 21 - descriptionSize.Height);
                    }
                    else
                    {
                        // frame rates below 24 fps are not recommended
                        string warning = new CultureInfo("en-US", false).Equals(TimecoderAddIn.GetInstance().currentCulture) ? "(not recommended)" : "(non recommandé)";
                        e.Graphics.DrawString(warning, descriptionFont, new SolidBrush(Color.Red), imageBounds.Left + imageSize.Width + titleSize.Width + 3f, imageBounds.Top + 21 - descriptionSize.Height);
                    }

                    Font f = e.Font;
                    string qualityConfigVideoBitrate = "";
                    string qualityConfigAudioBitrate = "";
                    string qualityConfigSize = "";
                    string qualityConfigFps = "";
                    string ratio = string.Empty;

                    // DirectShow presets take their size and bitrates from internalSettings by
                    // index 0 to 5, in the order addItemsToQualityComboBox uses. Smaller shares
                    // the low size with Small but has its own lower bitrates, and HD and HD+ share
                    // the HD audio bitrate. Indexes outside 0..5 leave the strings empty.
                    switch (e.Index)
                    {
                        case 0: //Smaller
                            qualityConfigVideoBitrate = string.Format("{0} kbps, ", setting.internalSettings.CaptureProfileLowerVideoBitrate);
                            qualityConfigAudioBitrate = string.Format("{0} kbps", setting.internalSettings.CaptureProfileLowerAudioBitrate);
                            qualityConfigSize = string.Format("{0}p, ", setting.internalSettings.CaptureProfileLowSize.Height);
                            break;
                        case 1: //Small
                            qualityConfigVideoBitrate = string.Format("{0} kbps, ", setting.internalSettings.CaptureProfileLowVideoBitrate);
                            qualityConfigAudioBitrate = string.Format("{0} kbps", setting.internalSettings.CaptureProfileAudioBitrate);
                            qualityConfigSize = string.Format("{0}p, ", setting.internalSettings.CaptureProfileLowSize.Height);
                            break;
                        case 2: //Medium
                            qualityConfigVideoBitrate = string.Format("{0} kbps, ", setting.internalSettings.CaptureProfileMediumVideoBitrate);
                            qualityConfigAudioBitrate = string.Format("{0} kbps", setting.internalSettings.CaptureProfileAudioBitrate);
                            qualityConfigSize = string.Format("{0}p, ", setting.internalSettings.CaptureProfileMediumSize.Height);
                            break;
                        case 3: //Large
                            qualityConfigVideoBitrate = string.Format("{0} kbps, ", setting.internalSettings.CaptureProfileLargeVideoBitrate);
                            qualityConfigAudioBitrate = string.Format("{0} kbps", setting.internalSettings.CaptureProfileAudioBitrate);
                            qualityConfigSize = string.Format("{0}p, ", setting.internalSettings.CaptureProfileLargeSize.Height);
                            break;
                        case 4: //HD
                            qualityConfigVideoBitrate = string.Format("{0} kbps, ", setting.internalSettings.CaptureProfileHDVideoBitrate);
                            qualityConfigAudioBitrate = string.Format("{0} kbps", setting.internalSettings.CaptureProfileHDAudioBitrate);
                            qualityConfigSize = string.Format("{0}p, ", setting.internalSettings.CaptureProfileHDSize.Height);
                            break;
                        case 5: //HD +
                            qualityConfigVideoBitrate = string.Format("{0} kbps, ", setting.internalSettings.CaptureProfileHDPlusVideoBitrate);
                            qualityConfigAudioBitrate = string.Format("{0} kbps", setting.internalSettings.CaptureProfileHDAudioBitrate);
                            qualityConfigSize = string.Format("{0}p, ", setting.internalSettings.CaptureProfileHDPlusSize.Height);
                            break;
                    }
                    
                    // In FFmpeg mode the per-entry values from FFMPegRecordSettings replace
                    // whatever the switch produced. The fps text is filled in only in this mode.
                    if(setting.mediaSettings.useFFmpeg )
                    {
                        qualityConfigSize = FFMPegRecordSettings[e.Index].resolution.ToString();
                        qualityConfigVideoBitrate = FFMPegRecordSettings[e.Index].videoBitRate.ToString() + " kbps";
                        qualityConfigAudioBitrate = FFMPegRecordSettings[e.Index].audioBitRate.ToString() + " kbps";
                        qualityConfigFps = FFMPegRecordSettings[e.Index].resolution.fpsMax.ToString() + " fps";

                        double aspect = (double)FFMPegRecordSettings[e.Index].resolution.width / (double)FFMPegRecordSettings[e.Index].resolution.height;
                        // The aspect ratio is truncated to two decimals before matching. 1280x720
                        // gives 1.7777, truncated to 1.77 and labelled 16/9; 640x480 gives 1.3333,
                        // truncated to 1.33 and labelled 4/3. Other shapes, such as 1.25 for
                        // 1280x1024, get no label.
                        aspect = Math.Truncate(100.0 * aspect) / 100.0;
                        if (aspect >= 1.76 && aspect <= 1.78)
                        {
                            ratio = @" 16/9";
                        }
                        else if (aspect >= 1.32 && aspect <= 1.34)
                        {
                            ratio = @" 4/3";
                        }
                    }

                    // Each text segment is measured so the next icon starts right after it. left
                    // advances by each text width plus 16 pixels per icon along the second line,
                    // 30 pixels below the row top.
                    SizeF ratioSize = e.Graphics.MeasureString(ratio, f);
                    SizeF videoSizeSize = e.Graphics.MeasureString(qualityConfigSize, f);
                    SizeF videoBitrateSize = e.Graphics.MeasureString(qualityConfigVideoBitrate, f);
                    SizeF audioBitrateSize = e.Graphics.MeasureString(qualityConfigAudioBitrate, f);

                    // draw icon and stuffs
                    int iconSize = 16;
                    float left = imageBounds.Left + imageSize.Width + 3;
                    // draw ratio
                    e.Graphics.DrawString(ratio, f, textColor, left, imageBounds.Top + 30);
                    left += ratioSize.Width;                    
                    
                    // draw video size icon
                    e.Graphics.DrawImage(Fenletor.CalvaZa.Resources.Properties.Resources.listitem_size_small, left, imageBounds.Top + 30, iconSize, iconSize);
                    left += iconSize;
                    // draw video size
                    e.Graphics.DrawString(qualityConfigSize, f, textColor, left, imageBounds.Top + 30);
                    left += videoSizeSize.Width;

                    // draw video icon
                    e.Graphics.DrawImage(Fenletor.CalvaZa.Resources.Properties.Resources.listitem_video_small, left, imageBounds.Top + 30, iconSize, iconSize);
                    left += iconSize;
                    // draw video bitrate
                    e.Graphics.DrawString(qualityConfigVideoBitrate, f, textColor, left, imageBounds.Top + 30);
                    left += videoBitrateSize.Width;

                    // draw audio icon
                    e.Graphics.DrawImage(Fenletor.CalvaZa.Resources.Properties.Resources.listitem_audio_small, left, imageBounds.Top + 30, iconSize, iconSize);
                    left += iconSize;
                    // draw audio bitrate
                    e.Graphics.DrawString(qualityConfigAudioBitrate, f, textColor, left, imageBounds.Top + 30);
                    left += audioBitrateSize.Width;

                    e.Graphics.DrawString(qualityConfigFps, f, textColor, left, imageBounds.Top + 30);
                }
                else
                {
                    e.Graphics.DrawString(item.Text, e.Font, textColor, imageBounds.Left, imageBounds.Top);
                }
            }
            catch {
                // Fallback drawing writes the item's ToString at the row's top-left, or the
                // control's Text when the index is -1.
                if (e.Index != -1)
                {                    
                    e.Graphics.DrawString(cbQuality.Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), imageBounds.Left, imageBounds.Top);
                }
                else
                {
                    e.Graphics.DrawString(this.Text, e.Font, new SolidBrush(e.ForeColor), imageBounds.Left, imageBounds.Top);
                }
            }
        }

        /// <summary>
        /// In DirectShow mode, the DV checkbox is enabled only for a video device that reports DV
        /// output, and the audio combo is disabled while DV capture is both enabled and checked.
        /// This branch needs a selected IVideoDevice, since it calls the device without a null
        /// check. In FFmpeg mode the quality list is rebuilt from the new camera's capabilities
        /// instead.
        /// </summary>
        private void cbVideoDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.chkFFmpegUse.Checked)
            {
                
                this.chkDVCapture.Enabled = (cbVideoDevice.SelectedItem as IVideoDevice).IsOutputDeviceDV();
                this.cbAudioDevice.Enabled = !this.chkDVCapture.Enabled || !this.chkDVCapture.Checked;
            }
            else
            {
                setComboboxQualityList();
            }
        }

        /// <summary>
        /// Wired to both CheckedChanged and EnabledChanged of chkDVCapture, so the audio combo is
        /// re-evaluated when the box is toggled and when a device change enables or disables it.
        /// Enabled and checked disables the audio combo; unchecked or disabled enables it.
        /// </summary>
        private void chkDVCapture_CheckedChanged(object sender, EventArgs e)
        {
            this.cbAudioDevice.Enabled = !this.chkDVCapture.Enabled || !this.chkDVCapture.Checked;
        }
        /// <summary>
        /// Orders resolutions by height alone.
        /// </summary>
        private int compareHeightResolution(CaptureSettings.Resolution r1, CaptureSettings.Resolution r2)
        {            
            return r1.height.CompareTo(r2.height);         
        }
        /// <summary>
        /// Orders resolutions by width alone.
        /// </summary>
        private int compareWidthResolution(CaptureSettings.Resolution r1, CaptureSettings.Resolution r2)
        {
            return r1.width.CompareTo(r2.width);
        }
        /// <summary>
        /// Orders ascending by fpsMax, then width, then height. The final area comparison is
        /// reached only when all three are equal, where it returns 0. For example, 1280x720@15
        /// sorts before 640x480@30, and 640x480@30 before 1280x720@30.
        /// </summary>
        private int CompareResolution(CaptureSettings.Resolution r1, CaptureSettings.Resolution r2)
        {
            int fps = r1.fpsMax.CompareTo(r2.fpsMax);
            int height = r1.height.CompareTo(r2.height);
            int width = r1.width.CompareTo(r2.width);
            
            if(fps != 0)
                return fps;
            if(width != 0)
                return width;
            if (height != 0)
                return height;
            return (r1.width * r1.height).CompareTo(r2.width * r2.height);
        }
        /// <summary>
        /// Rebuilds cbQuality and FFMPegRecordSettings together from the FFmpeg capabilities of the
        /// camera named by the selected video item. The combo is cleared first, so an early return
        /// leaves it empty. That happens when no device is selected, when FFmpeg is unavailable or
        /// when no capabilities come back.
        /// </summary>
        private void setComboboxQualityList()
        {
            Trace.WriteLine("Enter in CaptureSettingsControl setComboboxQualityList", "INFO");
            Setting setting = TimecoderAddIn.GetInstance().settings;
            cbQuality.Items.Clear();

            Fenletor.CalvaZa.Core.VideoEditing.FFmpeg ffmpeg = Fenletor.CalvaZa.Core.VideoEditing.FFmpeg.GetInstance();

            if (cbVideoDevice.SelectedItem == null || ffmpeg == null) return;
            
            List<VideoCapability> vcl = ffmpeg.getCapabilities(cbVideoDevice.SelectedItem.ToString());
            if (vcl == null) return;

            List<CaptureSettings.Resolution> res = new List<CaptureSettings.Resolution>();

            foreach (VideoCapability vc in vcl)
            {
                // A capability whose resolutionMax does not split into exactly two parts on 'x' is
                // skipped, and int.Parse throws on a non-numeric part. For example, "1280x720"
                // gives width 1280 and height 720.
                string[] vres = vc.resolutionMax.Split('x');
                if (vres.Length == 2)
                {
                    int width = int.Parse(vres[0]), height = int.Parse(vres[1]);
                    
                    // Capabilities above 23 fps are always added, with their maximum capped at 30,
                    // so a 60 fps capability becomes an entry with a maximum of 30 fps.
                    if (vc.fpsMax > 23) // keep only vid caps with high fps (framerate supposed unstable below 24 fps)
                    {
                        int fps = vc.fpsMax > 30 ? 30 : vc.fpsMax; // limit fps @ 30
                        res.Add(new CaptureSettings.Resolution(width, height, vc.fpsMin, fps));
                    }
                    else
                    {
                        // looking if this size is present in the list
                        CaptureSettings.Resolution existing_best = null; int fps_max = 0;
                        // For a slower capability, the code looks for the earlier entry with the
                        // same size and the highest fpsMax. If there is none, a new entry keeps
                        // the capability's raw fps range. If that earlier entry is faster, this
                        // capability is skipped; otherwise the same earlier object is added to res
                        // once more.
                        foreach (CaptureSettings.Resolution r in res)
                        {
                            if(r.height==height && r.width==width && r.fpsMax>fps_max)
                            {
                                fps_max = r.fpsMax;
                                existing_best = r;
                            }
                        }
                        CaptureSettings.Resolution rr;
                        if (null == existing_best)
                        {
                            rr = new CaptureSettings.Resolution(width, height, vc.fpsMin, vc.fpsMax);
                        }
                        else
                        {
                            if (vc.fpsMax < existing_best.fpsMax) continue; // not using existing size if fps is lower
                            rr = existing_best;
                        }
                        res.Add(rr);
                    }

                }
            }
            // sorting resolutions
            res.Sort(compareWidthResolution);
            res.Sort(compareHeightResolution);
            // After the three sorts, the list is in CompareResolution order: ascending fps, then
            // width, then height, so the last entry is the fastest and widest mode.
            res.Sort(CompareResolution);

            // defining 5 cutoff zones
            int[] threshold = { 240, 360, 480, 720, 1080, Int32.MaxValue };
            // Heights fall into the buckets [240,360), [360,480), [480,720), [720,1080) and [1080,
            // Int32.MaxValue), with images 0 to 4. Each bucket maps to a single shared
            // ImageComboBoxItem that is added once per resolution in that bucket, so several rows
            // can carry the same label.
            IDictionary<int, ImageComboBoxItem> names = new Dictionary<int, ImageComboBoxItem>();
            names[threshold[0]] = new ImageComboBoxItem(Messages.TextVideoSizeSmall, Messages.TextVideoSizeSmallDescription, 0);
            names[threshold[1]] = new ImageComboBoxItem(Messages.TextVideoSizeMedium, Messages.TextVideoSizeMediumDescription, 1);
            names[threshold[2]] = new ImageComboBoxItem(Messages.TextVideoSizeLarge, Messages.TextVideoSizeLargeDescription, 2);
            names[threshold[3]] = new ImageComboBoxItem(Messages.TextVideoSizeHD, Messages.TextVideoSizeHDDescription, 3);
            names[threshold[4]] = new ImageComboBoxItem(Messages.TextVideoSizeHDPlus, Messages.TextVideoSizeHDPlusDescription, 4);

            FFMPegRecordSettings = new List<CaptureSettings>();
            foreach (CaptureSettings.Resolution resolution in res)
            {                
                for (int i = 0; i < threshold.Length; i ++)
                {
                    // The first bucket containing the height is used and the loop breaks, so each
                    // matched resolution adds one combo item and one CaptureSettings at the same
                    // index.
                    if (resolution.height >= threshold[i] && resolution.height < threshold[i + 1])
                    {
                        CaptureSettings resSetting = new CaptureSettings();
                        cbQuality.Items.Add(names[threshold[i]]);
                        resSetting.resolution = resolution;
                        // Video bitrate in kbps is width*height*30*0.07/1000, truncated, with 200
                        // added when the result is under 200. For example, 1280x720 gives
                        // 921600*30*0.07/1000 = 1935.36, so 1935; 320x240 gives 161, which becomes
                        // 361. The factor 30 is fixed whatever the entry's fps.
                        resSetting.videoBitRate = (int)((resolution.width * resolution.height * 30 * 0.07) / 1000.0);
                        if (resSetting.videoBitRate < 200)
                        {
                            resSetting.videoBitRate += 200;
                        }
                        // Audio is 128 kbps below 720 lines and 192 kbps from 720 lines up.
                        resSetting.audioBitRate = resolution.height < 720 ? 128 : 192;
                        FFMPegRecordSettings.Add(resSetting);
                        break;
                    }
                }
            }

            // select best available item
            for (int i = 0; i < cbQuality.Items.Count; i++)
            {
                // Selects the last item whose Text equals the literal "Grande". When no label
                // matches, this loop selects nothing.
                if (((ImageComboBoxItem)cbQuality.Items[i]).Text == "Grande")
                {
                    cbQuality.SelectedIndex = i;
                }
            }

            // look for a better matching setting
            for (int i = 0; i < FFMPegRecordSettings.Count; i++)
                if (FFMPegRecordSettings[i].audioBitRate == setting.mediaSettings.FFMPEGAudioBitRate
                    && FFMPegRecordSettings[i].videoBitRate == setting.mediaSettings.FFMPEGVideobitRate
                    && FFMPegRecordSettings[i].resolution.ToString() == setting.mediaSettings.FFMPEGResolution)
                {
                    // The first entry whose audio bitrate, video bitrate and resolution string all
                    // equal the values Save stored is selected, overriding the choice above, and
                    // the method ends.
                    cbQuality.SelectedIndex = i;
                    return;
                }

            // With neither a stored match nor a label match, the last entry is selected, which
            // after sorting has the highest fps and width. An empty list leaves the index at -1.
            if (cbQuality.SelectedIndex < 0)
            {
                cbQuality.SelectedIndex = cbQuality.Items.Count - 1;
            }
            Trace.WriteLine("Exit from CaptureSettingsControl setComboboxQualityList", "INFO");
        }

        /// <summary>
        /// Refreshes the list of video and audio devices available on the computer as well as
        /// the capture type settings and the capture quality settings.
        /// </summary>
        private void refreshDevicesList()
        {
            // Clears both format combos, which drops the items InitializeComponent put in
            // cbVideoFormat. Device lists are refilled before either branch runs, because the
            // FFmpeg quality list reads the selected video device. FFmpeg mode enables the format
            // box and lists camera and microphone names; DirectShow mode disables it, installs the
            // fixed presets and lists DirectShow output formats.
            Trace.WriteLine("Enter in refreshDevicesList", "[INFO]");
            //Reset the list
            this.cbAudioFormat.Items.Clear();
            this.cbVideoFormat.Items.Clear();

            bool useFFmpeg = TimecoderAddIn.GetInstance().settings.mediaSettings.useFFmpeg;
            UpdateInputDevicesLists();
            
            if (useFFmpeg)
            {
                this.formatGroupBox.Enabled = true;

                Fenletor.CalvaZa.Core.VideoEditing.FFmpeg ffmpeg = Fenletor.CalvaZa.Core.VideoEditing.FFmpeg.GetInstance();
                Debug.Assert(ffmpeg != null, "ffmpeg is null");
                // After prepare, the format combos receive the dictionary keys of getCameras and
                // getMicrophones as plain strings.
                ffmpeg.prepare();               

                List<string> cameras = new List<string>(ffmpeg.getCameras().Keys);
                List<string> microphones = new List<string>(ffmpeg.getMicrophones().Keys);
                if (cameras != null)
                {
                    foreach (string c in cameras)
                        cbVideoFormat.Items.Add(c);
                }

                if (microphones != null)
                {
                    foreach (string m in microphones)
                        cbAudioFormat.Items.Add(m);
                }
 
                setComboboxQualityList();
            }
            else
            {
                rbFormatwmv.Select();
                this.formatGroupBox.Enabled = false;
                addItemsToQualityComboBox();
                //Set the settings of the capture
                IOutputFormatFactory formatFactory = new DirectShowOutputFormatFactory();

                //Set video formats and audio formats
                foreach (OutputFormat format in formatFactory.GetOutputFormats())
                {
                    // While useMP4Format is false, formats equal to a freshly built Mp4 or Aac
                    // DirectShow format are skipped, which relies on OutputFormat equality.
                    if (!useMP4Format && (format.Equals(new Mp4DirectShowOutputFormat()) || format.Equals(new AacDirectShowOutputFormat())))
                        continue;

                    // Audio-only formats go to the audio combo, and every other format goes to the
                    // video combo.
                    if (format.HasAudio() && !format.HasVideo())
                    {
                        cbAudioFormat.Items.Add(format);
                    }
                    else
                    {
                        cbVideoFormat.Items.Add(format);
                    }
                }
            }
            this.Refresh();
            Trace.WriteLine("Exit in refreshDevicesList", "[INFO]");
        }
        #endregion

        /// <summary>
        /// The flag is written into the in-memory Setting at once, before Save, because
        /// refreshDevicesList and the quality-list methods read useFFmpeg from Setting rather than
        /// from the checkbox. It reaches disk through write() in Save.
        /// </summary>
        private void chkFFmpegUse_CheckedChanged(object sender, EventArgs e)
        {            
            TimecoderAddIn.GetInstance().settings.mediaSettings.useFFmpeg = this.chkFFmpegUse.Checked;                   
            
            refreshDevicesList();          
        }
        #region Windows definitions

        /// <summary>
        /// Releases the components of the control.
        /// </summary>
        /// <param name="disposing">true to release managed resources</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns captureSizeImageList and toolTip, but only on an
            // explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaptureSettingsControl));
            this.btnConfigure = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbVideoDevice = new System.Windows.Forms.ComboBox();
            this.cbAudioDevice = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbVideoFormat = new System.Windows.Forms.ComboBox();
            this.cbQuality = new System.Windows.Forms.ComboBox();
            this.cbAudioFormat = new System.Windows.Forms.ComboBox();
            this.captureSizeImageList = new System.Windows.Forms.ImageList(this.components);
            this.plNoVideoDevice = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.plNoAudioDevice = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.chkDVCapture = new System.Windows.Forms.CheckBox();
            this.chkRecordingTimer = new System.Windows.Forms.CheckBox();
            this.chkFFmpegUse = new System.Windows.Forms.CheckBox();
            this.formatGroupBox = new System.Windows.Forms.GroupBox();
            this.rbFormatmp4 = new System.Windows.Forms.RadioButton();
            this.rbFormatwmv = new System.Windows.Forms.RadioButton();
            this.gtOutput = new Core.View.GroupTitle();
            this.gtDevices = new Core.View.GroupTitle();
            this.gtGeneral = new Core.View.GroupTitle();
            this.plNoVideoDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.plNoAudioDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.formatGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConfigure
            // 
            resources.ApplyResources(this.btnConfigure, "btnConfigure");
            this.btnConfigure.Name = "btnConfigure";
            this.toolTip.SetToolTip(this.btnConfigure, resources.GetString("btnConfigure.ToolTip"));
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigureCapture_Click);
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.toolTip.SetToolTip(this.btnTest, resources.GetString("btnTest.ToolTip"));
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnConfigureCapture_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbVideoDevice
            // 
            resources.ApplyResources(this.cbVideoDevice, "cbVideoDevice");
            this.cbVideoDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVideoDevice.FormattingEnabled = true;
            this.cbVideoDevice.Name = "cbVideoDevice";
            this.cbVideoDevice.SelectedIndexChanged += new System.EventHandler(this.cbVideoDevice_SelectedIndexChanged);
            // 
            // cbAudioDevice
            // 
            resources.ApplyResources(this.cbAudioDevice, "cbAudioDevice");
            this.cbAudioDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAudioDevice.FormattingEnabled = true;
            this.cbAudioDevice.Name = "cbAudioDevice";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbVideoFormat
            // 
            resources.ApplyResources(this.cbVideoFormat, "cbVideoFormat");
            this.cbVideoFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVideoFormat.FormattingEnabled = true;
            this.cbVideoFormat.Items.AddRange(new object[] {
            resources.GetString("cbVideoFormat.Items"),
            resources.GetString("cbVideoFormat.Items1"),
            resources.GetString("cbVideoFormat.Items2"),
            resources.GetString("cbVideoFormat.Items3")});
            this.cbVideoFormat.Name = "cbVideoFormat";
            // 
            // cbQuality
            // 
            resources.ApplyResources(this.cbQuality, "cbQuality");
            this.cbQuality.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbQuality.DropDownHeight = 160;
            this.cbQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbQuality.FormattingEnabled = true;
            this.cbQuality.Items.AddRange(new object[] {
            resources.GetString("cbQuality.Items"),
            resources.GetString("cbQuality.Items1"),
            resources.GetString("cbQuality.Items2")});
            this.cbQuality.Name = "cbQuality";
            this.cbQuality.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbQuality_DrawItem);
            // 
            // cbAudioFormat
            // 
            resources.ApplyResources(this.cbAudioFormat, "cbAudioFormat");
            this.cbAudioFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAudioFormat.FormattingEnabled = true;
            this.cbAudioFormat.Name = "cbAudioFormat";
            // 
            // captureSizeImageList
            // 
            this.captureSizeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("captureSizeImageList.ImageStream")));
            this.captureSizeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.captureSizeImageList.Images.SetKeyName(0, "video_size_small.png");
            this.captureSizeImageList.Images.SetKeyName(1, "video_size_medium.png");
            this.captureSizeImageList.Images.SetKeyName(2, "video_size_large_wide.png");
            this.captureSizeImageList.Images.SetKeyName(3, "video_size_hd.png");
            this.captureSizeImageList.Images.SetKeyName(4, "video_size_hd2.png");
            // 
            // plNoVideoDevice
            // 
            resources.ApplyResources(this.plNoVideoDevice, "plNoVideoDevice");
            this.plNoVideoDevice.Controls.Add(this.label6);
            this.plNoVideoDevice.Controls.Add(this.pictureBox1);
            this.plNoVideoDevice.Name = "plNoVideoDevice";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // plNoAudioDevice
            // 
            resources.ApplyResources(this.plNoAudioDevice, "plNoAudioDevice");
            this.plNoAudioDevice.Controls.Add(this.label7);
            this.plNoAudioDevice.Controls.Add(this.pictureBox2);
            this.plNoAudioDevice.Name = "plNoAudioDevice";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // chkDVCapture
            // 
            resources.ApplyResources(this.chkDVCapture, "chkDVCapture");
            this.chkDVCapture.Name = "chkDVCapture";
            this.chkDVCapture.UseVisualStyleBackColor = true;
            this.chkDVCapture.CheckedChanged += new System.EventHandler(this.chkDVCapture_CheckedChanged);
            this.chkDVCapture.EnabledChanged += new System.EventHandler(this.chkDVCapture_CheckedChanged);
            // 
            // chkRecordingTimer
            // 
            resources.ApplyResources(this.chkRecordingTimer, "chkRecordingTimer");
            this.chkRecordingTimer.Name = "chkRecordingTimer";
            this.chkRecordingTimer.UseVisualStyleBackColor = true;
            // 
            // chkFFmpegUse
            // 
            resources.ApplyResources(this.chkFFmpegUse, "chkFFmpegUse");
            this.chkFFmpegUse.Checked = true;
            this.chkFFmpegUse.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFFmpegUse.Name = "chkFFmpegUse";
            this.chkFFmpegUse.UseVisualStyleBackColor = true;
            this.chkFFmpegUse.CheckedChanged += new System.EventHandler(this.chkFFmpegUse_CheckedChanged);
            // 
            // formatGroupBox
            // 
            resources.ApplyResources(this.formatGroupBox, "formatGroupBox");
            this.formatGroupBox.Controls.Add(this.rbFormatmp4);
            this.formatGroupBox.Controls.Add(this.rbFormatwmv);
            this.formatGroupBox.Name = "formatGroupBox";
            this.formatGroupBox.TabStop = false;
            // 
            // rbFormatmp4
            // 
            resources.ApplyResources(this.rbFormatmp4, "rbFormatmp4");
            this.rbFormatmp4.Checked = true;
            this.rbFormatmp4.Name = "rbFormatmp4";
            this.rbFormatmp4.TabStop = true;
            this.rbFormatmp4.UseVisualStyleBackColor = true;
            // 
            // rbFormatwmv
            // 
            resources.ApplyResources(this.rbFormatwmv, "rbFormatwmv");
            this.rbFormatwmv.Name = "rbFormatwmv";
            this.rbFormatwmv.UseVisualStyleBackColor = true;
            // 
            // gtOutput
            // 
            resources.ApplyResources(this.gtOutput, "gtOutput");
            this.gtOutput.BackColor = System.Drawing.SystemColors.Window;
            this.gtOutput.ForeColor = System.Drawing.Color.FromArgb(88, 88, 88);
            this.gtOutput.Name = "gtOutput";
            this.gtOutput.Style = GroupTitle.TitleStyle.Office2007Subtitle;
            // 
            // gtDevices
            // 
            resources.ApplyResources(this.gtDevices, "gtDevices");
            this.gtDevices.BackColor = System.Drawing.SystemColors.Window;
            this.gtDevices.ForeColor = System.Drawing.Color.FromArgb(88, 88, 88);
            this.gtDevices.Name = "gtDevices";
            this.gtDevices.Style = GroupTitle.TitleStyle.Office2007Subtitle;
            // 
            // gtGeneral
            // 
            resources.ApplyResources(this.gtGeneral, "gtGeneral");
            this.gtGeneral.BackColor = System.Drawing.Color.FromArgb(244, 243, 243);
            this.gtGeneral.ForeColor = System.Drawing.Color.FromArgb(88, 88, 88);
            this.gtGeneral.Name = "gtGeneral";
            this.gtGeneral.Style = GroupTitle.TitleStyle.Office2007Title;
            // 
            // CaptureSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.formatGroupBox);
            this.Controls.Add(this.chkFFmpegUse);
            this.Controls.Add(this.chkRecordingTimer);
            this.Controls.Add(this.chkDVCapture);
            this.Controls.Add(this.plNoAudioDevice);
            this.Controls.Add(this.plNoVideoDevice);
            this.Controls.Add(this.gtOutput);
            this.Controls.Add(this.gtDevices);
            this.Controls.Add(this.gtGeneral);
            this.Controls.Add(this.cbAudioFormat);
            this.Controls.Add(this.cbQuality);
            this.Controls.Add(this.cbVideoFormat);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbAudioDevice);
            this.Controls.Add(this.cbVideoDevice);
            this.Controls.Add(this.btnConfigure);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.MinimumSize = new System.Drawing.Size(500, 356);
            this.Name = "CaptureSettingsControl";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CaptureSettingsControl_Paint);
            this.plNoVideoDevice.ResumeLayout(false);
            this.plNoVideoDevice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.plNoAudioDevice.ResumeLayout(false);
            this.plNoAudioDevice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.formatGroupBox.ResumeLayout(false);
            this.formatGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Container that owns captureSizeImageList and toolTip, so both are released through it in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Control to configure the selected video and audio device.
        /// </summary>
        private System.Windows.Forms.Button btnConfigure;
        /// <summary>
        /// Control to test the selected video and audio device.
        /// </summary>
        private System.Windows.Forms.Button btnTest;

        /// <summary>
        /// Label for the audio device selected.
        /// </summary>
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Label for the video device selected.
        /// </summary>
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Combo box to select the video device for capturing.
        /// </summary>
        private System.Windows.Forms.ComboBox cbVideoDevice;
        /// <summary>
        /// Combo box to select the audio device for capturing.
        /// </summary>
        private System.Windows.Forms.ComboBox cbAudioDevice;
        /// <summary>
        /// Label of the audio format.
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Label of the video format.
        /// </summary>
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Combo box to select the video format of the recording.
        /// </summary>
        private System.Windows.Forms.ComboBox cbVideoFormat;
        /// <summary>
        /// Combo box to select the recording quality.
        /// </summary>
        private System.Windows.Forms.ComboBox cbQuality;
        /// <summary>
        /// Combo box to select the audio format of the recording.
        /// </summary>
        private System.Windows.Forms.ComboBox cbAudioFormat;
        /// <summary>
        /// The group header of the recording settings.
        /// </summary>
        private Core.View.GroupTitle gtGeneral;
        /// <summary>
        /// The group header of the device settings.
        /// </summary>
        private Core.View.GroupTitle gtDevices;
        /// <summary>
        /// The group header of the recording output settings.
        /// </summary>
        private Core.View.GroupTitle gtOutput;
        /// <summary>
        /// The image for the recording quality setting.
        /// </summary>
        private System.Windows.Forms.ImageList captureSizeImageList;
        /// <summary>
        /// The panel which indicates the user of no video device detected.
        /// </summary>
        private System.Windows.Forms.Panel plNoVideoDevice;
        /// <summary>
        /// Child of plNoVideoDevice, shown together with it when no video device is found.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Child of plNoVideoDevice, shown together with it when no video device is found.
        /// </summary>
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// The panel which indicates the user of no audio device detected.
        /// </summary>
        private System.Windows.Forms.Panel plNoAudioDevice;
        /// <summary>
        /// Child of plNoAudioDevice, shown together with it when no audio device is found.
        /// </summary>
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Child of plNoAudioDevice, shown together with it when no audio device is found.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox2;
        /// <summary>
        /// Holds the tooltips for btnConfigure and btnTest.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Enabled in DirectShow mode only for DV-capable devices. Its state is copied to CaptureDV
        /// on Save and passed to the test and configure dialogs.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDVCapture;
        /// <summary>
        /// Its state is copied to DisplayRecordingTimer on Save.
        /// </summary>
        private System.Windows.Forms.CheckBox chkRecordingTimer;
        #endregion

        /// <summary>
        /// Checked by default in InitializeComponent, then set by the constructor from the stored
        /// useFFmpeg flag. Each change rewrites the flag and rebuilds the lists.
        /// </summary>
        private System.Windows.Forms.CheckBox chkFFmpegUse;
        /// <summary>
        /// Holds the two format radios and is enabled only in FFmpeg mode.
        /// </summary>
        private System.Windows.Forms.GroupBox formatGroupBox;
        /// <summary>
        /// When checked, Save stores MP4 video with MP3 audio.
        /// </summary>
        private System.Windows.Forms.RadioButton rbFormatmp4;
        /// <summary>
        /// When checked, Save stores WMV video with WMA audio. The constructor checks it before
        /// deciding on MP4.
        /// </summary>
        private System.Windows.Forms.RadioButton rbFormatwmv;
    }
}
