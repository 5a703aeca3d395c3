// Stand-in for PowerPoint itself (POWERPNT.EXE): opens the .pptx named on the command line, loads
// the add-in the way Office does and shows one window with the add-in's ribbon tab and the slides.
//   POWERPNT.exe [/addin <add-in .dll>] [<deck.pptx>] [arguments of the add-in, e.g. /rcc_export <target>]
// Without /addin, Fenletor.CalvaZa.Office2007.dll beside the program is loaded. The process ends
// with Environment.ExitCode, or with the code the add-in gives to Environment.Exit.
using System;
using System.IO;
using System.Windows.Forms;

namespace PowerPoint
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string addIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fenletor.CalvaZa.Office2007.dll");
            string deck = null;
            for (int i = 0; i < args.Length; i++)
            {
                string extension = Path.GetExtension(args[i]).ToLowerInvariant();
                if (args[i].ToLowerInvariant() == "/addin" && i + 1 < args.Length)
                    addIn = args[++i];
                else if (deck == null && (extension == ".pptx" || extension == ".pptm"))
                    deck = args[i];
            }

            // As in Office, an error in an add-in's handler does not end PowerPoint.
            Application.ThreadException += (sender, e) => Console.Error.WriteLine("POWERPNT: " + e.Exception);
            Application.EnableVisualStyles();
            Application.Run(new MainForm(deck, addIn));
            return Environment.ExitCode;
        }
    }
}
