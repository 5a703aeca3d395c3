using System;
using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core.View
{
    public class SettingsForm : Form, ITimecoderSettingsDialog
    {
        public SettingsForm(TimecoderAddIn addIn)
        {
            throw new NotImplementedException();
        }

        public SettingsForm(TimecoderAddIn addIn, int pageIndex)
        {
            throw new NotImplementedException();
        }

        public void Save()
        {
            throw new NotImplementedException();
        }
    }
}
