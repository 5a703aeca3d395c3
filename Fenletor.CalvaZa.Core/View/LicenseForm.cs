/*
 * Shows the software license in a read-only rich text box, with the window icon and title chosen
 * from the configured product. The constructor sets the branding, the Load handler loads the
 * license, and OK closes the form.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Fenletor.CalvaZa.Core.Enum;
using System.Threading;
using Fenletor.CalvaZa.Resources.Properties;

namespace Fenletor.CalvaZa.Core.View
{
    public partial class LicenseForm : Form
    {

        public LicenseForm()
        {

            InitializeComponent();
            // Any other product value keeps the designer's icon and title.
            if (Configurer.currentProduct == Enums.AddonProductName.AlvoLixMaker)
            {
                this.Icon = Fenletor.CalvaZa.Resources.Properties.Resources.icon_alvolixmaker;
                this.Text = Core.Properties.Messages.AssemblyProductMyCorpTVMaker;
            }
            else if (Configurer.currentProduct == Enums.AddonProductName.FenletorMaker)
            {
                this.Icon = Fenletor.CalvaZa.Resources.Properties.Resources.icon_fenletor_maker;
                this.Text = Core.Properties.Messages.AssemblyProductFenletorMaker;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LicenseForm_Load(object sender, EventArgs e)
        {
            /* Load license text */
            String license = "";
            // Only the exact culture name fr-FR selects French; fr-CA, fr and every other culture
            // get English.
            if ("fr-FR".Equals(Thread.CurrentThread.CurrentCulture.Name))
            {
                license = Fenletor.CalvaZa.Resources.Properties.Resources.Software_License_Agreement_FR;
            }
            else
            {
                license = Fenletor.CalvaZa.Resources.Properties.Resources.Software_License_Agreement_EN;
            }

            // The resource must be RTF text. ASCII encoding turns each character above 127 into
            // '?', so accented letters must be stored as RTF escapes.
            byte[] byte0 = System.Text.Encoding.ASCII.GetBytes(license);
            MemoryStream stream = new MemoryStream(byte0);

            this.richTextBox.LoadFile(stream, RichTextBoxStreamType.RichText);
        }
    }
}
