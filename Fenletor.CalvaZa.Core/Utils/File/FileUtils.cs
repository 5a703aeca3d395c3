/*
 * Static file helpers for exporting. They derive the output name, extension and directory either
 * from a product-specific command-line export switch (auto export) or from the active presentation
 * and record settings. They also pick unused names by appending " - n", prune old temp files, copy
 * project files and test whether a file is locked. GetBaseFileName, GetFileExtension and
 * GetOutputDirectory all call GetOutputFileName when AutoExport is true, so they read the same
 * argument.
 */
using System;
using System.IO;

namespace Fenletor.CalvaZa.Core.Utils.File
{
    public class FileUtils
    {
        /// <summary>
        /// Any exception while opening counts as locked, including a denied access. A missing file
        /// returns false.
        /// </summary>
        public static bool IsFileLocked(string path)
        {
            try
            {
                if (System.IO.File.Exists(path))
                {
                    using (System.IO.FileStream fileStream = new FileStream(path, FileMode.Open))
                    {
                    }
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        public static string GetOutputFileName()
        {
            string[] args = Environment.GetCommandLineArgs();
            // With no matching product, the switch stays empty and is compared as such.
            string exportSwitch = "";

            if (Configurer.currentProduct == Enum.Enums.AddonProductName.CalvaZa)
            {
                exportSwitch = "/rcc_export";
            }
            else if (Configurer.currentProduct == Enum.Enums.AddonProductName.AlvoLixMaker)
            {
                exportSwitch = "/mkc_export";
            }
            else if (Configurer.currentProduct == Enum.Enums.AddonProductName.FenletorMaker)
            {
                exportSwitch = "/mmc_export";
            }

            if (args != null)
            {
                Int32 exportParameterPos = -1;

                for (int i = 0; i < args.Length; i++)
                    if (args[i].ToLowerInvariant() == exportSwitch)
                    {
                        exportParameterPos = i;
                        break;
                    }
                // Position 0 is skipped because it holds the program path, and a value must follow
                // the switch. For example, the args "app.exe", "/rcc_export",
                // "#C:\Out?Dir\talk.mtc" give "C:\Out Dir\talk.mtc": Substring(1) drops the first
                // character and each "?" becomes a space. An empty value makes Substring(1) throw.
                if (exportParameterPos > 0 && exportParameterPos < args.Length - 1)
                {
                    return args[exportParameterPos + 1].Substring(1).Replace("?", " ");
                }
            }

            // Returned when the switch is absent, is the first argument, or is the last argument.
            return string.Empty;
        }


        /// <summary>
        /// Get the base filename eg. "My Presentation".
        /// </summary>
        /// <param name="AutoExport">the export option.</param>
        /// <returns>the filename.</returns>
        public static string GetBaseFileName(bool AutoExport)
        {
            if (AutoExport)
            {
                // Uses the file name from the export argument, without its extension.
                return Path.GetFileNameWithoutExtension(FileUtils.GetOutputFileName());
            }

            // Uses the active presentation's name without its extension, passed through
            // StringUtils.RemoveDiacritics.
            return Fenletor.CalvaZa.Core.Utils.String.StringUtils.RemoveDiacritics(
                        Path.GetFileNameWithoutExtension(
                            TimecoderAddIn.GetInstance().currentPowerpointApplication.ActivePresentation.Name));
        }

        /// <summary>
        /// Get the extension of filename eg. ".mtc"
        /// </summary>
        /// <param name="AutoExport">the export option.</param>
        /// <returns>the file extension.</returns>
        public static string GetFileExtension(bool AutoExport)
        {
            if (AutoExport)
            {
                return Path.GetExtension(FileUtils.GetOutputFileName());
            }

            // Both Maker products use ".mk". CalvaZa and any other product fall through to ".mtc".
            if (Configurer.currentProduct == Enum.Enums.AddonProductName.AlvoLixMaker
                || Configurer.currentProduct == Enum.Enums.AddonProductName.FenletorMaker)
            {
                return ".mk";
            }

            return ".mtc";
        }

        /// <summary>
        /// Get the output directory of all files.
        /// </summary>
        /// <param name="baseFilename">the base filename.</param>
        /// <param name="AutoExport">the export option.</param>
        /// <returns>the output directory.</returns>
        public static string GetOutputDirectory(string baseFilename, bool AutoExport)
        {
            Fenletor.CalvaZa.Core.SettingsAddon.Setting settings = TimecoderAddIn.GetInstance().settings;

            if (AutoExport)
            {
                return Path.GetDirectoryName(FileUtils.GetOutputFileName());
            }

            string directory = string.Empty;

            // InPresentationFolder and the default case both use the presentation's path. Only
            // OtherFolder reads the configured folder.
            switch (settings.recordSettings.RecordFolderOption)
            {
                case (int)Enum.Enums.RecordFolderOptions.InPresentationFolder:
                    {
                        directory = TimecoderAddIn.GetInstance().currentPowerpointApplication.ActivePresentation.Path;
                        break;
                    }
                case (int)Enum.Enums.RecordFolderOptions.OtherFolder:
                    {
                        directory = settings.recordSettings.RecordFolderPath;
                        break;
                    }
                default:
                    {
                        directory = TimecoderAddIn.GetInstance().currentPowerpointApplication.ActivePresentation.Path;
                        break;
                    }
            }

            // The chosen folder is passed through getValidActivePresentationPath before the base
            // name is appended.
            directory = TimecoderAddIn.GetInstance().getValidActivePresentationPath(directory);

            // The result is a folder name not yet taken. For example, if "D:\Talks\Intro" exists,
            // this returns "D:\Talks\Intro - 2".
            return GetValidFolderName(Path.Combine(directory, baseFilename));
        }

        /// <summary>
        /// Get a valid foldername based on the baseDirname foldername.
        /// </summary>
        /// <param name="baseDirName">the base foldername</param>
        /// <returns>the valid foldername</returns>
        public static string GetValidFolderName(string baseDirName)
        {
            string validDirName = baseDirName;
            // The pre-increment makes the first suffix 2. Existing files block a name as well as
            // folders, so if "X" and "X - 2" exist, the result is "X - 3".
            int i = 1;

            while (Directory.Exists(validDirName) || System.IO.File.Exists(validDirName))
                validDirName = baseDirName + " - " + ++i;

            return validDirName;
        }

        /// <summary>
        /// Empty Temp folder.
        /// </summary>
        public static void EmptyTempFolder()
        {
            // With no matching product, this stays empty and the ApplicationData root itself is
            // listed.
            string productFolder = "";

            if (Configurer.currentProduct == Enum.Enums.AddonProductName.CalvaZa)
            {
                productFolder = Path.DirectorySeparatorChar + "Fenletor CalvaZa";
            }
            else if (Configurer.currentProduct == Enum.Enums.AddonProductName.AlvoLixMaker)
            {
                productFolder = Path.DirectorySeparatorChar + "AlvoLix Maker Addon";
            }
            else if (Configurer.currentProduct == Enum.Enums.AddonProductName.FenletorMaker)
            {
                productFolder = Path.DirectorySeparatorChar + "Fenletor Maker Addon";
            }


            // Both listings are taken before anything is deleted. The product folder must exist,
            // or these calls throw.
            string[] files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + productFolder);
            string[] folders = Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + productFolder);

            // delete all files 1 week old except logs.
            foreach (string file in files)
            {
                // The ".log" comparison is case-sensitive.
                if (Path.GetExtension(file) == ".log")
                    continue;

                // A file is kept if it was written less than seven days ago. For example, a file
                // aged 6 days 23 hours stays.
                if ((DateTime.Now - System.IO.File.GetLastWriteTime(file)) < new TimeSpan(7, 0, 0, 0))
                    continue;

                // A failed file delete is not caught here, so it ends the method before any
                // folders are handled.
                System.IO.File.Delete(file);
            }

            // delete folders all folder 1 week old.
            foreach (string folder in folders)
            {
                if ((DateTime.Now - System.IO.File.GetLastWriteTime(folder)) < new TimeSpan(7, 0, 0, 0))
                    continue;

                // Each folder's failure is logged and the loop moves on to the next folder.
                try
                {
                    Directory.Delete(folder, true);
                }
                catch (PathTooLongException ex)
                {
                    System.Diagnostics.Trace.WriteLine("Unable to empty the temporary folder. Path is too long.\n" + ex, "ERROR");
                }
                catch (UnauthorizedAccessException ex)
                {
                    System.Diagnostics.Trace.WriteLine("Unable to empty the temporary folder. Unauthorized Access.\n" + ex, "ERROR");
                }
                catch (DirectoryNotFoundException ex)
                {
                    System.Diagnostics.Trace.WriteLine("Unable to empty the temporary folder. Directory not found.\n" + ex, "ERROR");
                }
                catch (IOException ex)
                {
                    System.Diagnostics.Trace.WriteLine("Unable to empty the temporary folder\n" + ex, "ERROR");
                }
            }
        }

        /// <summary>
        /// Copy output project files to a destination ex: SCF_Pub_Ed.
        /// </summary>
        /// <param name="source">the source directory.</param>
        /// <param name="destination">the destination directory.</param>
        public static void CopyProjectFiles(string source, string destination)
        {
            // "images" is handled as a folder and the other names as files. Items missing from the
            // source are skipped.
            string[] filesToCopy = { "images", "medias.xml", "metadata.xml", "slides.xml", "timecodes.xml", "version.xml" };

            // Creating a destination folder that already exists changes nothing.
            Directory.CreateDirectory(destination);

            foreach (string item in filesToCopy)
            {
                // Only the top-level files of images are copied, and its subfolders are not.
                if (item == "images" && Directory.Exists(source + "\\" + item))
                {
                    Directory.CreateDirectory(destination + "\\images");

                    string[] files = Directory.GetFiles(source + "\\" + item);

                    foreach (string file in files)
                    {
                        System.IO.File.Copy(file, destination + "\\" + item + "\\" + Path.GetFileName(file));
                    }
                }
                else if (System.IO.File.Exists(source + "\\" + item))
                {
                    // File.Copy without overwrite throws if the destination file already exists.
                    System.IO.File.Copy(source + "\\" + item, destination + "\\" + item);
                }
            }
        }
        /// <summary>
        /// Returns a valid output filename.
        /// </summary>
        /// <returns>the valid output filename.</returns>
        public static string GetValidFilename(string baseFile)
        {
            // Works like GetValidFolderName, but appends ".mtc", checks the path relative to
            // baseFile and returns only the file name. For example, "C:\Out\talk" with talk.mtc
            // present gives "talk - 2.mtc".
            int i = 1;
            string validFilename = baseFile + ".mtc";

            while (System.IO.File.Exists(validFilename) == true)
                validFilename = baseFile + " - " + ++i + ".mtc";

            validFilename = new System.IO.FileInfo(validFilename).Name;

            return validFilename;
        }
    }
}
