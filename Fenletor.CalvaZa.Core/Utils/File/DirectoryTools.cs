/*
 * Finds, and creates if needed, a per-product folder under the roaming application data folder. It
 * then builds a timestamped working directory with an images subdirectory inside that folder.
 * CreateTemporaryDirectory gets its base path from GetUserDataPath and passes the new directory to
 * syncPointLogger only after both directories exist.
 */
using System;
using Fenletor.CalvaZa.Core.Properties;
using System.IO;
using System.Security.AccessControl;
using Fenletor.CalvaZa.Core.Log;

namespace Fenletor.CalvaZa.Core.Utils.File
{
    class DirectoryTools
    {
        public static string GetUserDataPath()
        {
            // If Configurer.currentProduct matches none of the three products, productName stays
            // empty and Path.Combine returns the application data folder itself.
            string productName = "";
            if (Configurer.currentProduct == Core.Enum.Enums.AddonProductName.CalvaZa)
            {
                productName = "Fenletor CalvaZa";
            }
            else if (Configurer.currentProduct == Core.Enum.Enums.AddonProductName.AlvoLixMaker)
            {
                productName = "AlvoLix Maker Addon";
            }
            else if (Configurer.currentProduct == Core.Enum.Enums.AddonProductName.FenletorMaker)
            {
                productName = "Fenletor Maker Addon";
            }
            string dataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            dataPath = Path.Combine(dataPath, productName);
            // CreateDirectory also builds any missing parents, so callers always get back a folder
            // that exists.
            if (!Directory.Exists(dataPath))
            {
                Directory.CreateDirectory(dataPath);
            }
            return dataPath;
        }

        /// <summary>
        /// Create the temporary directory in the user data folder
        /// and inside a sub-directory for images
        /// Sub-directory shoudn't exist
        /// </summary>
        public static void CreateTemporaryDirectory(out DirectoryInfo temporaryDirectory, out DirectoryInfo imagesTemporaryDir)
        {
            try
            {
                // The name has one-second resolution. Two calls within the same second map to the
                // same folder, and the later call deletes the earlier one's contents below.
                string dateTime = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
                temporaryDirectory = new DirectoryInfo(System.IO.Path.Combine(GetUserDataPath(), dateTime));
                if (temporaryDirectory.Exists)
                {
                    // remove if already exists
                    temporaryDirectory.Delete(true);
                }
                // imagesTemporaryDir should not exist
                imagesTemporaryDir = temporaryDirectory.CreateSubdirectory("images");

                syncPointLogger.setSyncPointLogFile(temporaryDirectory.FullName);
            }
            catch (DirectoryNotFoundException exc)
            {
                // Each of the four caught exception types is rethrown as a plain Exception whose
                // message is the resource text followed by the original message. When this
                // happens, the caller gets no out values.
                throw new Exception(Messages.UnauthorizedAccessToTemporaryDirectory + exc.Message);
            }
            catch (UnauthorizedAccessException exc)
            {
                throw new Exception(Messages.UnauthorizedAccessToTemporaryDirectory + exc.Message);
            }
            catch (IOException exc)
            {
                throw new Exception(Messages.UnauthorizedAccessToTemporaryDirectory + exc.Message);
            }
            catch (System.Security.SecurityException exc)
            {
                throw new Exception(Messages.UnauthorizedAccessToTemporaryDirectory + exc.Message);
            }
        }
    }
}
