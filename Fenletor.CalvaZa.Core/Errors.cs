/*
 * Shows warnings and errors to the user in modal boxes owned by the Office window that
 * TimecoderAddIn returns, after writing each message to the trace log under a WARNING or ERROR
 * category. ShowAlertMessage and ShowError use a WinForms message box with the product name as
 * caption and an exclamation or hand icon. The ShowErrorMessage overloads use the WPF ErrorDialog
 * instead.
 */
using System;
using Fenletor.CalvaZa.Core.Utils.File;
using Fenletor.CalvaZa.Core.Utils;
using System.Windows.Interop;
using System.Windows;
using Fenletor.CalvaZa.Core.View;
using System.Diagnostics;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Core.Properties;

namespace Fenletor.CalvaZa.Core
{
	public class Errors
	{
        public static void ShowAlertMessage(string warning)
        {
            Trace.WriteLine("Show warning message : " + warning, "WARNING");
            System.Windows.Forms.MessageBox.Show(TimecoderAddIn.GetInstance().GetOfficeWindow(), warning, TimecoderAddIn.GetProductName(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

		public static void ShowError(string error)
		{
			Trace.WriteLine("Show error message : " + error, "ERROR");
			System.Windows.Forms.MessageBox.Show(TimecoderAddIn.GetInstance().GetOfficeWindow(), error, TimecoderAddIn.GetProductName(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
		}

		public static void ShowErrorMessage(string error)
		{
			Trace.WriteLine("Show error message : " + error, "ERROR");
			ErrorDialog errorDialog = new ErrorDialog(MessageBoxImage.Error, error);
			IntPtr powerpointHandle = TimecoderAddIn.GetInstance().GetOfficeWindow().Handle;
			// A WPF window cannot take a Win32 window as its Owner directly, so the Office handle
			// is set through WindowInteropHelper before ShowDialog.
			WindowInteropHelper wih = new WindowInteropHelper(errorDialog);
			wih.Owner = powerpointHandle;
			errorDialog.ShowDialog();
		}

		public static void ShowErrorMessage(string error, Exception ex)
		{
			// The exception text goes only to the trace log; the dialog shows the error string
			// alone.
			Trace.WriteLine("Show error message : " + error + "\n" + ex, "ERROR");
			ErrorDialog errorDialog = new ErrorDialog(MessageBoxImage.Error, error);
			IntPtr powerpointHandle = TimecoderAddIn.GetInstance().GetOfficeWindow().Handle;
			WindowInteropHelper wih = new WindowInteropHelper(errorDialog);
			wih.Owner = powerpointHandle;
			errorDialog.ShowDialog();
		}
	}
}
