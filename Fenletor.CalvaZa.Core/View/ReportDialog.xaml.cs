/*
 * Shows a problem-report form filled from the add-in's saved contact settings and sends it to the
 * error service from a worker thread. On Send, the fields are saved and the buttons locked. A
 * thread then gets a token, encrypts it, gathers the form values, optionally zips the logs, calls
 * ServiceError.CreateError, deletes the temporary files and closes the window. The worker cannot
 * touch WPF controls, so every text-box read and message box goes through Dispatcher.Invoke. While
 * IsSendButtonLocked is set, the window refuses to close and text edits leave Send alone.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.Utils.Cryptography;
using Fenletor.CalvaZa.Core.Service;
using Fenletor.CalvaZa.Core.Service.Token;
using Fenletor.CalvaZa.Core.Service.Error;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.IO;
using Fenletor.CalvaZa.Core.Utils.File;
using Fenletor.CalvaZa.Core.Properties;
using Fenletor.CalvaZa.Core.Log;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Logique d'interaction pour ReportDialog.xaml
    /// </summary>
    public partial class ReportDialog : Window
    {
        /// <summary>
        /// Set on the UI thread before the worker starts and cleared by the worker just before it
        /// asks the window to close.
        /// </summary>
        private bool IsSendButtonLocked;
        /// <summary>
        /// Stays empty when logs are not sent. ClearTemporaryFiles catches the ArgumentException
        /// that deleting an empty path raises.
        /// </summary>
        private string archiveFilePath = "";
        private string archiveFolderPath = "";
        private string logFolder = "";
        /// <summary>
        /// Copied from the checkbox at click time, because the worker thread cannot read the
        /// control.
        /// </summary>
        private bool sendLogs = true;

        public ReportDialog()
        {
            // The controls exist only after InitializeComponent, so the text, settings and folder
            // steps must follow it.
            this.InitializeComponent();
            SetCultureTexts();
            LoadSettings();
            GetLogFolder();
        }

        private void SetCultureTexts()
        {
            this.Title = Messages.ReportDialogTitle;
            tbForm.Text = Messages.ReportDialogDescription;
            lblFirstName.Content = Messages.ReportDialogFirstname;
            lblLastName.Content = Messages.ReportDialogLastName;
            lblCompanyName.Content = Messages.ReportDialogCompany;
            lblEmail.Content = Messages.ReportDialogEmail;
            lblPhone.Content = Messages.ReportDialogPhone;
            tbkSend.Text = Messages.ReportDialogSendLog;
            tbkInformation.Text = Messages.ReportDialogInformation;
            btnCancel.Content = Messages.ReportDialogCancel;
            btnSend.Content = Messages.ReportDialogSend;
        }

        private void LoadSettings()
        {
            // The settings object belongs to the add-in singleton, so SaveSettings writes back
            // into the same instance this reads.
            Setting settings = TimecoderAddIn.GetInstance().settings;
            tbxFirstName.Text = settings.reportProblemSettings.ReportFirstname;
            tbxLastName.Text = settings.reportProblemSettings.ReportLastname;
            tbxCompanyName.Text = settings.reportProblemSettings.ReportCompany;
            tbxEmail.Text = settings.reportProblemSettings.ReportEmail;
            tbxPhone.Text = settings.reportProblemSettings.ReportPhone;
        }

        private void SaveSettings()
        {
            Setting settings = TimecoderAddIn.GetInstance().settings;
            settings.reportProblemSettings.ReportFirstname = this.tbxFirstName.Text;
            settings.reportProblemSettings.ReportLastname = this.tbxLastName.Text;
            settings.reportProblemSettings.ReportCompany = this.tbxCompanyName.Text;
            settings.reportProblemSettings.ReportEmail = this.tbxEmail.Text;
            settings.reportProblemSettings.ReportPhone = this.tbxPhone.Text;
            // Runs on the UI thread before the worker starts, so the contact details are kept even
            // if the send fails.
            settings.write();
        }

        /// <summary>
        /// Runs on the worker thread. Every return path leads back to btnSend_Click's thread, which
        /// then clears temporary files and closes the window.
        /// </summary>
        private void SendReport()
        {
            Trace.WriteLine("Trying to send the report...", "INFO");
            string fullToken = "";
            try
            {
                // A WebException shows an error box and returns. Cleanup and closing still follow
                // in the caller.
                fullToken = ServiceToken.GetToken();
            } 
            catch (System.Net.WebException e)
            {
                Trace.WriteLine(e, "ERROR");
                Dispatcher.Invoke(new MethodInvoker(() =>
                {
                    System.Windows.Forms.MessageBox.Show(TimecoderAddIn.GetInstance().GetOfficeWindow(), "Invalid token", TimecoderAddIn.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
                return;
            }

            // An empty token skips the send without any message.
            if (fullToken != "")
            {
                string encryptedToken = AesUtil.Encrypt(fullToken, Messages.CryptographyKey, Messages.CryptographyIV);
                Trace.WriteLine("Encoding the token...", "INFO");
                string stringToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(encryptedToken));
                NameValueCollection nvc = GetFormInformations(encryptedToken);

                try
                {
                    // With sendLogs false, archiveFilePath stays empty and is passed to
                    // CreateError along with false.
                    if (sendLogs)
                    {
                        archiveFilePath = GenerateLogArchive();
                        // An error while copying or zipping the logs is shown below; a zip file
                        // still missing without one stops the send silently.
                        if (!File.Exists(archiveFilePath))
                        {
                            return;
                        }
                    }
               
                    var responseError = ServiceError.CreateError(archiveFilePath, sendLogs, nvc);
                    
                    // A result of -1 gets no message box. Any other value is shown to the user as
                    // the report ID.
                    if (responseError != -1)
                    {
                        Dispatcher.Invoke(new MethodInvoker(() =>
                        {
                            System.Windows.Forms.MessageBox.Show(TimecoderAddIn.GetInstance().GetOfficeWindow(), Messages.ReportDialogSuccess + "\nID : " + responseError, TimecoderAddIn.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }));
                    }
                }
                catch (Exception e) when (e is System.Net.WebException || e is IOException)
                {
                    // Only WebException and IOException are handled here, including IO errors from
                    // GenerateLogArchive. Other exceptions leave SendReport.
                    Trace.WriteLine("Failed to send the report\n "+e, "ERROR");
                    Dispatcher.Invoke(new MethodInvoker(() =>
                    {
                        Errors.ShowError(e.Message);
                    }));
                    return;
                }
                // Also reached when CreateError returned -1, because only an exception skips this
                // line.
                Trace.WriteLine("Report sent", "INFO");
            }
        }

        /// <summary>
        /// Called from the worker. Dispatcher.Invoke blocks until the delegate has run on the UI
        /// thread, so nvc is filled before it is returned.
        /// </summary>
        private NameValueCollection GetFormInformations(string encryptedToken)
        {
            string softName = "";
            string softVersion = "";

            // These names use "Add-on", while the folder names elsewhere use "Addon". softName
            // stays empty if no product matches.
            if (Configurer.currentProduct == Core.Enum.Enums.AddonProductName.CalvaZa)
            {
                softName = "Fenletor CalvaZa";
            }
            else if (Configurer.currentProduct == Core.Enum.Enums.AddonProductName.AlvoLixMaker)
            {
                softName = "AlvoLix Maker Add-on";
            }
            else if (Configurer.currentProduct == Core.Enum.Enums.AddonProductName.FenletorMaker)
            {
                softName = "Fenletor Maker Add-on";
            }
            // The version read is that of the assembly containing this dialog.
            softVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            NameValueCollection nvc = new NameValueCollection();
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                nvc.Add("type", "FENLETOR_CALVAZA");
                nvc.Add("encryptedToken", encryptedToken);
                nvc.Add("description", this.tbxMessage.Text);
                nvc.Add("companyName", this.tbxCompanyName.Text);
                nvc.Add("firstname", this.tbxFirstName.Text);
                nvc.Add("lastname", this.tbxLastName.Text);
                nvc.Add("email", this.tbxEmail.Text);
                nvc.Add("phone", this.tbxPhone.Text);
                nvc.Add("softName", softName);
                nvc.Add("softVersion", softVersion);

            }));
            return nvc;
        }

        /// <summary>
        /// Copies every *.log file from logFolder into a Report folder and zips that folder to
        /// logFile.zip in the user data path. Copies overwrite existing files, so repeated sends
        /// reuse the same folder and zip. An IO error, as a compression failure, is logged and
        /// thrown on to SendReport, which shows it.
        /// </summary>
        private string GenerateLogArchive()
        {
            Trace.WriteLine("Creating the report archive...", "INFO");
            string userDataPath = DirectoryTools.GetUserDataPath();
            // Stored in a field so that ClearTemporaryFiles can delete the folder after the send.
            archiveFolderPath = userDataPath +"\\Report";
            // Throws if logFolder is still empty, because GetLogFolder did not match the product;
            // that exception is not caught by SendReport. A folder that does not exist gives a
            // DirectoryNotFoundException, an IOException that SendReport shows.
            string[] logFiles = Directory.GetFiles(logFolder, "*.log");
            
            // If the folder already exists, CreateDirectory leaves it as it is.
            Directory.CreateDirectory(archiveFolderPath);
            foreach (string logFile in logFiles) {
                File.Copy(logFile, archiveFolderPath + "\\" + Path.GetFileName(logFile), true);
            }
            // SendReport stores this path in archiveFilePath, which ClearTemporaryFiles deletes
            // afterwards.
            string zipPath = Path.Combine(userDataPath, "logFile.zip");

            try
            {
                Tools.CompressDirectory(new DirectoryInfo(archiveFolderPath), zipPath);
            }
            catch (IOException e)
            {
                Trace.WriteLine(e, "ERROR");
                throw;
            }
            return zipPath;
        }

        /// <summary>
        /// Uses the same folder names as DirectoryTools.GetUserDataPath, so Report and logFile.zip
        /// sit inside the log folder. GetFiles searches only the top level, so the copies in Report
        /// are not collected again.
        /// </summary>
        private void GetLogFolder()
        {
            if (Configurer.currentProduct == Core.Enum.Enums.AddonProductName.CalvaZa)
            {
                logFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Fenletor CalvaZa";
            }
            else if (Configurer.currentProduct == Core.Enum.Enums.AddonProductName.AlvoLixMaker)
            {
                logFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\AlvoLix Maker Addon";
            }
            else if (Configurer.currentProduct == Core.Enum.Enums.AddonProductName.FenletorMaker)
            {
                logFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Fenletor Maker Addon";
            }
        }

        /// <summary>
        /// Runs after every SendReport outcome. If the zip deletion throws, the folder deletion is
        /// skipped and only the message is logged.
        /// </summary>
        private void ClearTemporaryFiles()
        {
            try
            {
                File.Delete(archiveFilePath);
                Directory.Delete(archiveFolderPath, true);
            } 
            catch (IOException exc)
            {
                Trace.WriteLine(exc.Message, "ERROR");
            }
            catch (UnauthorizedAccessException exc)
            {
                Trace.WriteLine(exc.Message, "ERROR");
            }
            catch (ArgumentException exc)
            {
                Trace.WriteLine(exc.Message, "ERROR");
            }
            catch (NotSupportedException exc)
            {
                Trace.WriteLine(exc.Message, "ERROR");
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel is disabled during a send, so this runs only before sending starts.
            this.Close();
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            SaveSettings();
            // The buttons and lock are set before the thread starts, so the window cannot be
            // closed or resubmitted in between.
            btnSend.IsEnabled = false;
            btnCancel.IsEnabled = false;
            btnSend.Content = Messages.ReportDialogSending;
            sendLogs = cbSend.IsChecked.Value;
            IsSendButtonLocked = true;
            // A Thread created this way is a foreground thread, so it keeps running even if the
            // add-in's UI is busy.
            Thread SendReportThreaded = new Thread(() =>
            {
                SendReport();
                ClearTemporaryFiles();
                // Cleared before Close is invoked; otherwise Window_Closing would cancel the close
                // the worker requests.
                IsSendButtonLocked = false;
                Dispatcher.Invoke(new MethodInvoker(() => {
                    this.Close();
                }));             
            });
            SendReportThreaded.Start();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Open the report dialog.", "INFO");
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Blocks closing, including the title-bar button, while the worker is still sending.
            if (IsSendButtonLocked)
            {
                e.Cancel = true;
                return;
            }
            Trace.WriteLine("Close the report dialog.", "INFO");
        }

        /// <summary>
        /// Shared by the text boxes. Send is enabled only when all six fields are non-empty, and
        /// whitespace counts as filled. For example, a blank phone field keeps Send disabled.
        /// </summary>
        private void tbx_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsSendButtonLocked)
            {
                return;
            }
            if (this.tbxMessage.Text != "" &&
                this.tbxFirstName.Text != "" &&
                this.tbxLastName.Text != "" &&
                this.tbxCompanyName.Text != "" &&
                this.tbxEmail.Text != "" &&
                this.tbxPhone.Text != "")
            {
                this.btnSend.IsEnabled = true;
            }
            else
            {
                this.btnSend.IsEnabled = false;
            }
        }
    }
}
