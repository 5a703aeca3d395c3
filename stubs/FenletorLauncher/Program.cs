// Stand-in for FenletorLauncher.exe, which starts the maker's programs (FenletorSoftware) on a
// file, called as: FenletorLauncher.exe <FenletorSoftware> "<file>". The programs are not on this
// machine, so it records what it was asked to open, one line of its arguments per call, in
// FenletorLauncher.log beside it.
using System;
using System.IO;

namespace FenletorLauncher
{
    static class Program
    {
        static int Main(string[] args)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FenletorLauncher.log"),
                string.Join(" ", args) + Environment.NewLine);
            return 0;
        }
    }
}
