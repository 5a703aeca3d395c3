/*
 * Runs a dialog for choosing the capture devices, with a live preview and a short audio test. A
 * CaptureFormHelper owns the device choices, volume, DV flag and preview graph, and the dialog's
 * controls write into it. The helper reports back through events that switch the audio controls on
 * or off and drive the level meter. The device combos are filled in the constructor, but preview
 * only starts in Shown, because the selection handlers do nothing while the form is hidden. A
 * record/play button captures about ten seconds of audio to a temporary file and plays it back
 * through Player.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fenletor.CalvaZa.Capture;

using Fenletor.CalvaZa.DirectShow;
using Fenletor.CalvaZa.Capture.DirectShow;
using Fenletor.CalvaZa.Core.Utils;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Resources.Properties;
using Fenletor.CalvaZa.Core.Properties;


namespace Fenletor.CalvaZa.Core.View.Capture
{
	public partial class DevicesSettingsDialog : Form, ICaptureForm
	{
		/// <summary>
		/// Window message that Player's graph events arrive as; WndProc forwards it to the player.
		/// </summary>
		private const int WM_GRAPHNOTIFY = 0x8001;

		/// <summary>
		/// Holds every setting the interface properties report, so callers read them from here
		/// after the dialog closes.
		/// </summary>
		private CaptureFormHelper captureHelper;
		private Player player;
		/// <summary>
		/// Seconds left in the test recording, counted down by recordTimer_Tick.
		/// </summary>
		private int counter = 0;
		/// <summary>
		/// Temp file written by a test recording and deleted after playback.
		/// </summary>
		private string temporaryAudioFile;

		public DevicesSettingsDialog(IVideoDevice defaultVideoDevice, IAudioDevice defaultAudioDevice, int defaultVolume, bool isDV)
		{
			InitializeComponent();

			if (Configurer.currentProduct == Enums.AddonProductName.AlvoLixMaker)
			{
				this.Icon = System.Drawing.Icon.FromHandle(Resources.Properties.Resources.ico_alvolixmaker.GetHicon()); 
			}
			else if (Configurer.currentProduct == Enums.AddonProductName.FenletorMaker)
			{
				this.Icon = System.Drawing.Icon.FromHandle(Resources.Properties.Resources.ico_fenletor_maker.GetHicon()); 
  			}

			
			captureHelper = new CaptureFormHelper(this, defaultVideoDevice, defaultAudioDevice, defaultVolume, isDV);
			captureHelper.PreviewStarted += new EventHandler<CaptureFormHelper.CaptureStartedArgs>(captureHelper_PreviewStarted);
			captureHelper.PreviewError += new EventHandler<CaptureFormHelper.MessageArgs>(captureHelper_PreviewError);
			captureHelper.VolumeChanged += new EventHandler<CaptureFormHelper.VolumeArgs>(captureHelper_VolumeChanged);

			IDevicesProvider deviceProvider = new DirectShowDevicesProvider();

			cbVideoDevices.Items.Clear();
			// With no video devices, the settings panel is swapped for the empty-state panel.
			if (deviceProvider.GetVideoDevices().Count > 0)
			{
				cbVideoDevices.Items.AddRange(deviceProvider.GetVideoDevices().ToArray());
				plVideoSettings.Visible = true;
				plNoVideoDevice.Visible = false;
			}
			else
			{
				plVideoSettings.Visible = false;
				plNoVideoDevice.Visible = true;
				this.tabAudioDevice.Select();
			}

			cbAudioDevices.Items.Clear();
			if (deviceProvider.GetAudioDevices().Count > 0)
			{
				cbAudioDevices.Items.AddRange(deviceProvider.GetAudioDevices().ToArray());
				plAudioSettings.Visible = true;
				plNoAudioDevice.Visible = false;
			}
			else
			{
				plAudioSettings.Visible = false;
				plNoAudioDevice.Visible = true;
				this.tabVideoDevice.Select();
			}

			// The form is not visible yet, so these selections don't start a preview through the
			// change handlers.
			cbVideoDevices.SelectedItem = defaultVideoDevice;
			cbAudioDevices.SelectedItem = defaultAudioDevice;
			tbVolume.Value = defaultVolume;

			vpbVolume.Minimum = 0;
			// The level meter runs from 0 to 32767, so VolumeArgs.Volume is shown on that scale.
			vpbVolume.Maximum = short.MaxValue;

			// Enabled is set first: setting Checked raises CheckedChanged, which sets the helper's
			// DV flag from both. The preview restart in it returns early while hidden.
            chkDVCapture.Enabled = defaultVideoDevice != null && defaultVideoDevice.IsOutputDeviceDV();
			chkDVCapture.Checked = isDV;

			lblMessage.Text = Messages.CapturePreviewStarting;
		}

		private void captureHelper_VolumeChanged(object sender, CaptureFormHelper.VolumeArgs e)
		{
			vpbVolume.Value = e.Volume;
		}

		public void captureHelper_PreviewError(object sender, CaptureFormHelper.MessageArgs arg)
		{
			Errors.ShowErrorMessage(arg.Message);

			vpbVolume.Enabled = false;
			tbVolume.Enabled = false;
			btnRecord.Enabled = false;
		}

		public void captureHelper_PreviewStarted(object sender, CaptureFormHelper.CaptureStartedArgs e)
		{
			// Audio controls are usable only when the started preview includes audio.
			vpbVolume.Enabled = e.PreviewAudio;
			tbVolume.Enabled = e.PreviewAudio;
			btnRecord.Enabled = e.PreviewAudio;
			lblMessage.Visible = false;
		}

		private void cbAudioDevices_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skipping while hidden stops the constructor's initial selection from building a
			// graph before Shown.
			if (cbAudioDevices.SelectedItem == null || !this.Visible)
				return;

            btnAudioDeviceProperties.Enabled = (cbAudioDevices.SelectedItem as IAudioDevice).HasPropertiesDialog();

			// The preview is stopped before the device is swapped, then rebuilt on the preview
			// panel.
			captureHelper.StopPreview();
			captureHelper.AudioDevice = cbAudioDevices.SelectedItem as IAudioDevice;
			captureHelper.StartPreview(plPreview);
		}

		private void cbVideoDevices_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbVideoDevices.SelectedItem == null || !this.Visible)
				return;

            btnVideoDeviceProperties.Enabled = (cbVideoDevices.SelectedItem as IVideoDevice).HasPropertiesDialog();

			captureHelper.StopPreview();
			captureHelper.VideoDevice = cbVideoDevices.SelectedItem as IVideoDevice;
			captureHelper.StartPreview(plPreview);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Both OK and Cancel end up here; the designer sets their DialogResult, which is how the
		/// caller tells them apart.
		/// </summary>
		private void DevicesSettingsDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			//Stop rec
			if (this.recordTimer.Enabled) this.recordTimer.Stop();

			//Stop play
			if (this.player != null)
			{
				this.player.Stop();
				this.player.Dispose();
                this.player = null;
			}

			this.Cursor = Cursors.Default;
		}

        private void btnVideoDeviceProperties_Click(object sender, EventArgs e)
        {
            (cbVideoDevices.SelectedItem as IVideoDevice).ShowPropertiesDialog(this.Handle);
        }

		/// <summary>
		/// First preview start, after the constructor's selections, which the hidden-form check had
		/// ignored.
		/// </summary>
		private void DevicesSettingsDialog_Shown(object sender, EventArgs e)
		{
			captureHelper.StartPreview(plPreview);
		}

		private void tbVolume_ValueChanged(object sender, EventArgs e)
		{
			TrackBar tb = sender as TrackBar;
			captureHelper.Volume = tb.Value;
		}

		private void btnRecord_Click(object sender, EventArgs e)
		{
			// ImageIndex 1 means record and 0 means play, and the button toggles between the two.
			if (btnRecord.ImageIndex == 1)
			{
				//record
				this.temporaryAudioFile = System.IO.Path.GetTempFileName();
				btnRecord.Enabled = false;

				// The first label reads "10 sec..." and counter becomes 9; with a 1000 ms timer,
				// ticks show 9 down to 1, and the tenth tick ends the recording.
				counter = 10;
				btnRecord.Text = String.Format("{0} sec...", counter--);
				this.recordTimer.Start();

				// Stop any previews
				this.captureHelper.Capture.Stop();

				this.captureHelper.Capture.CaptureAudio = true;
				this.captureHelper.Capture.CaptureVideo = false;
				this.captureHelper.Capture.PreviewAudio = false;

				this.captureHelper.Capture.SetOutputFilename(this.temporaryAudioFile, true);

				this.captureHelper.Capture.Start();
				this.captureHelper.UpdateCapture();
			}
			else if (btnRecord.ImageIndex == 0)
			{
				//play
				btnRecord.Enabled = false;
				// The player gets this form's handle so its graph events come back through
				// WndProc.
				player = new Player(this.Handle);
				player.Completed += new Player.PlayCompleted(player_Completed);
				player.Play(this.temporaryAudioFile);
			}
		}

		private void player_Completed()
		{
			btnRecord.Text = Properties.Dialogs.RecordText;
			btnRecord.ImageIndex = 1; //record
			btnRecord.Enabled = true;

			// Unhooked and disposed, so a later recording builds a fresh player and temp file.
			player.Completed -= new Player.PlayCompleted(player_Completed);
			player.Dispose();
			player = null;

			//delete temporary file
			try
			{
				// A failed delete is ignored, so playback still ends normally.
				System.IO.File.Delete(this.temporaryAudioFile);
			}
			catch (Exception)
			{
				//do Nothing
			}
		}

		private void recordTimer_Tick(object sender, EventArgs e)
		{
			// At zero the helper's preview is rebuilt, replacing the audio-only capture, and the
			// button switches to play.
			if (counter == 0)
			{
				captureHelper.StopPreview();
				captureHelper.StartPreview(plPreview);

				this.recordTimer.Stop();
				btnRecord.Enabled = true;
				btnRecord.Text = Properties.Dialogs.PlayText;
				btnRecord.ImageIndex = 0; //play
			}
			else
			{
				btnRecord.Text = String.Format("{0} sec...", counter--);
			}
		}

		#region interface implementation

		public IVideoDevice VideoDevice
		{
			get { return captureHelper.VideoDevice; }
		}

		public IAudioDevice AudioDevice
		{
			get { return captureHelper.AudioDevice; }
		}

		public int Volume
		{
			get { return captureHelper.Volume; }
		}

		public bool IsDVCapture
		{
			get { return captureHelper.IsDVCapture; }
		}
		#endregion

		//Handle end of play
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Graph messages are passed on only while a player exists; base handling still runs
			// for every message.
			if (m.Msg == WM_GRAPHNOTIFY && player != null)
			{
				player.HandleGraphEvent();
			}
			base.WndProc(ref m);
		}

		private void btnAudioDeviceProperties_Click(object sender, EventArgs e)
		{
			(cbAudioDevices.SelectedItem as IAudioDevice).ShowPropertiesDialog(this.Handle);
		}

		private void chkDVCapture_CheckedChanged(object sender, EventArgs e)
		{
			// DV capture takes its audio from the video device, so the audio picker is locked only
			// when DV is both available and checked.
			cbAudioDevices.Enabled = !chkDVCapture.Enabled || !chkDVCapture.Checked;
			// Rebuilds the preview for the new mode; it does nothing while the form is hidden.
			cbAudioDevices_SelectedIndexChanged(sender, e);

			// This overrides the HasPropertiesDialog value the handler above just set.
			btnAudioDeviceProperties.Enabled = cbAudioDevices.Enabled;
			tbVolume.Enabled = cbAudioDevices.Enabled;
			btnRecord.Enabled = cbAudioDevices.Enabled;

			captureHelper.IsDVCapture = chkDVCapture.Enabled && chkDVCapture.Checked;
		}
	}
}
