using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Office2007;

namespace Fenletor.CalvaZa.Tests
{
    /// <summary>
    /// PowerPoint (the stand-in) open on Data/deck.pptx with the add-in loaded, once for all the
    /// tests of the "PowerPoint" collection: the add-in is one instance per process.
    /// </summary>
    public class PowerPointFixture : IDisposable
    {
        internal PowerPoint.MainForm Window { get; private set; }

        public string Deck { get; private set; }

        /// <summary>
        /// ffmpeg.exe and FenletorLauncher.exe, the stand-ins, found through the registry as the
        /// installer leaves it.
        /// </summary>
        public static readonly string Tools = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                                                  "..", "..", "..", "..", "..", "stubs", "bin", "tools")) + Path.DirectorySeparatorChar;

        public PowerPointFixture()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Fenletor\Fenletor Maker Add-on", "DirPath", Tools);
            Deck = Path.Combine(Path.GetTempPath(), "deck.pptx");
            File.Copy(Path.Combine(folder, "Data", "deck.pptx"), Deck, true);
            Window = new PowerPoint.MainForm(Deck, Path.Combine(folder, "Fenletor.CalvaZa.Office2007.dll"));
            Window.Show();
            Application.DoEvents();
        }

        public TimecoderAddIn AddIn
        {
            get { return TimecoderAddIn.GetInstance(); }
        }

        public Microsoft.Office.Interop.PowerPoint.Application PowerPoint
        {
            get { return AddIn.currentPowerpointApplication; }
        }

        public Ribbon Ribbon
        {
            get { return (Ribbon)Window.Ribbons[0]; }
        }

        /// <summary>
        /// What a user's click on a ribbon control does.
        /// </summary>
        public void Click(object control)
        {
            ((IRibbonCallback)control).Invoke();
            Application.DoEvents();
        }

        public void Dispose()
        {
            Window.Close();
            Window.Dispose();
        }
    }

    [CollectionDefinition("PowerPoint")]
    public class PowerPointCollection : ICollectionFixture<PowerPointFixture>
    {
    }
}
