/*
 * Shows a live camera preview and a microphone level meter, all through one CaptureFormHelper that
 * holds the devices, volume and DV flag. The constructor builds the helper and subscribes to its
 * events before the form appears, and the preview starts only from the Shown handler, into
 * plPreview. The started, error and volume events then update the message label and the meter. The
 * ICaptureForm properties all read back from the helper.
 */
using System;
using System.Windows.Forms;
using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Core.Properties;

namespace Fenletor.CalvaZa.Core.View.Capture
{
	/// <summary>
	/// A quick look at the chosen devices: the camera's preview and the microphone's level. Unlike
	/// DevicesSettingsDialog it changes nothing; on OK the caller takes back the devices the
	/// preview kept, without one that failed.
	/// </summary>
	public class TestDialog : Form, ICaptureForm
	{
		private CaptureFormHelper captureHelper;
		private Panel plPreview;
		private Label lblMessage;
		private Fenletor.Controls.AudioMeter audioMeter;
		private Button btnOk;
		private Button btnCancel;

		public TestDialog(IVideoDevice videoDevice, IAudioDevice audioDevice, int volume, bool isDV)
		{
			InitializeComponent();
			this.Text = TimecoderAddIn.GetProductName();

			captureHelper = new CaptureFormHelper(this, videoDevice, audioDevice, volume, isDV);
			captureHelper.PreviewStarted += new EventHandler<CaptureFormHelper.CaptureStartedArgs>(captureHelper_PreviewStarted);
			captureHelper.PreviewError += new EventHandler<CaptureFormHelper.MessageArgs>(captureHelper_PreviewError);
			captureHelper.VolumeChanged += new EventHandler<CaptureFormHelper.VolumeArgs>(captureHelper_VolumeChanged);

			// With neither device, the Shown handler never starts a preview, so this message stays
			// for as long as the dialog is open.
			lblMessage.Text = (videoDevice == null && audioDevice == null) ?
				Messages.CapturePreviewNoDevice : Messages.CapturePreviewStarting;
		}

		/// <summary>
		/// The preview starts once the window is there to show it.
		/// </summary>
		private void TestDialog_Shown(object sender, EventArgs e)
		{
			if (captureHelper.VideoDevice != null || captureHelper.AudioDevice != null)
			{
				captureHelper.StartPreview(plPreview);
			}
		}

		private void captureHelper_PreviewStarted(object sender, CaptureFormHelper.CaptureStartedArgs e)
		{
			// The message stays over the black panel when there is no picture.
			lblMessage.Visible = !e.PreviewVideo;
			// This replaces the starting message. It is seen only when the line above made the
			// label visible, which happens when no video previews.
			lblMessage.Text = Messages.NoVideoCaptureDevice;
			audioMeter.Enabled = e.PreviewAudio;
		}

		private void captureHelper_PreviewError(object sender, CaptureFormHelper.MessageArgs arg)
		{
			Errors.ShowErrorMessage(arg.Message);
			// The meter is disabled on any preview error, whichever device failed.
			audioMeter.Enabled = false;
		}

		private void captureHelper_VolumeChanged(object sender, CaptureFormHelper.VolumeArgs e)
		{
			audioMeter.PeakVolume = e.Peak;
			audioMeter.Volume = e.Volume;
		}

		#region interface implementation

		/// <summary>
		/// These read the helper on each call, so after the dialog closes they give whatever the
		/// helper then holds.
		/// </summary>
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

		#region Windows Form Designer generated code

		/// <summary>
		/// The designer layout puts a 320 by 240 black panel with the label filling it, the meter
		/// at the panel's height to its right, and OK and Cancel below. The Shown event that starts
		/// the preview is wired here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestDialog));
			this.plPreview = new System.Windows.Forms.Panel();
			this.lblMessage = new System.Windows.Forms.Label();
			this.audioMeter = new Fenletor.Controls.AudioMeter();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.plPreview.SuspendLayout();
			this.SuspendLayout();
			// 
			// plPreview
			// 
			this.plPreview.BackColor = System.Drawing.Color.Black;
			this.plPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.plPreview.Controls.Add(this.lblMessage);
			this.plPreview.Location = new System.Drawing.Point(12, 12);
			this.plPreview.Name = "plPreview";
			this.plPreview.Size = new System.Drawing.Size(320, 240);
			// 
			// lblMessage
			// 
			this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblMessage.ForeColor = System.Drawing.Color.White;
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// audioMeter
			// 
			this.audioMeter.Location = new System.Drawing.Point(342, 12);
			this.audioMeter.Name = "audioMeter";
			this.audioMeter.Size = new System.Drawing.Size(17, 240);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(203, 264);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			resources.ApplyResources(this.btnOk, "btnOk");
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(284, 264);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			// 
			// TestDialog
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(371, 299);
			this.Controls.Add(this.plPreview);
			this.Controls.Add(this.audioMeter);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TestDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Shown += new System.EventHandler(this.TestDialog_Shown);
			this.plPreview.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
