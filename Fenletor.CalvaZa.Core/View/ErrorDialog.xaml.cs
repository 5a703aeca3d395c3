/*
 * Window that shows a message next to the system error icon, titled with the product name chosen
 * from Configurer.currentProduct. OK closes it. Report hides it, shows a ReportDialog owned by the
 * Office window, and closes it once that dialog returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Fenletor.CalvaZa.Core.Model;
using Fenletor.CalvaZa.Core.Properties;
using System.Drawing;
using Fenletor.CalvaZa.Core.Enum;

namespace Fenletor.CalvaZa.Core.View
{
	/// <summary>
	/// Interaction logic for ErrorDialog.xaml
	/// </summary>
	public partial class ErrorDialog : Window
	{
		public ErrorDialog(MessageBoxImage image, String message)
		{
			InitializeComponent();
			// If currentProduct matches none of the three products, the title stays as
			// InitializeComponent set it.
			if (Configurer.currentProduct == Enums.AddonProductName.CalvaZa)
			{
				this.Title = Messages.AssemblyProductCalvaZa;
			}
			else if (Configurer.currentProduct == Enums.AddonProductName.AlvoLixMaker)
			{
				this.Title = Messages.AssemblyProductMyCorpTVMaker;
			}
			else if (Configurer.currentProduct == Enums.AddonProductName.FenletorMaker)
			{
				this.Title = Messages.AssemblyProductFenletorMaker;
			}
			// The icon comes from SystemIcons.Error, converted from its HICON handle into a WPF
			// BitmapSource.
			imgType.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Error.Handle,
										System.Windows.Int32Rect.Empty,
										System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
			tbMsg.Text = message;
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void btnReport_Click(object sender, RoutedEventArgs e)
		{
			// Hidden rather than closed, so this window stays alive until the modal report dialog
			// returns; Close then ends it.
			this.Visibility = Visibility.Hidden;
			ReportDialog rd = new ReportDialog();
			IntPtr powerpointHandle = TimecoderAddIn.GetInstance().GetOfficeWindow().Handle;
			WindowInteropHelper wih = new WindowInteropHelper(rd);
			wih.Owner = powerpointHandle;
			rd.ShowDialog();
			Close();
		}
	}
}
