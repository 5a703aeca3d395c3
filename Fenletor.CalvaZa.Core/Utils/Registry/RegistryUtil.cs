using System;
using Microsoft.Win32;
using System.IO;
using Fenletor.CalvaZa.Core.Enum;
using System.Diagnostics;

namespace Fenletor.CalvaZa.Core.Utils.Registry
{

    /// <summary>
    /// Finds helper programs by full file name; the folder used depends on the build mode in
    /// Configurer.
    /// </summary>
    public class RegistryUtil
    {
        /// <summary>
        /// Search an application and set the path where the application has been found.
        /// </summary>
        /// <param name="applicationName">the name of the application</param>
        /// <param name="localPath">the path of the application, set when found</param>
        /// <returns>true if the application has been found, false if registry entry or program not found</returns>
        public static bool SearchApplication(string applicationName, ref string localPath)
        {
            // Production builds resolve the folder from the installation's registry entry, Debug
            // builds from the program folder.
            if (Configurer.currentBuild == Enums.AddonBuildMode.Production){
                return SearchApplicationFromRegistry(applicationName, ref localPath);
            } else if (Configurer.currentBuild == Enums.AddonBuildMode.Debug) {
                return SearchApplicationFromLocalPath(applicationName, ref localPath);
            }
            // Any other build mode finds nothing and leaves localPath unchanged.
            return false;
        }

        private static bool SearchApplicationFromRegistry(string applicationName, ref string localPath)
        {
            Trace.WriteLine("Searching for " + applicationName + "...", "INFO");
            //try with 32bit first then with 64bit
            const string knownRegistryPath32 = "SOFTWARE\\Fenletor\\Fenletor CalvaZa";
            // The Wow6432Node key is where a 32-bit installer's entries appear on 64-bit Windows,
            // so it is the fallback when the plain key is absent.
            const string knownRegistryPath64 = "SOFTWARE\\Wow6432Node\\Fenletor\\Fenletor CalvaZa";

            string path32 = knownRegistryPath32;
            string path64 = knownRegistryPath64;
            
            // Each add-on product is installed under its own key; any other product keeps the
            // default keys.
            if (Configurer.currentProduct == Enums.AddonProductName.AlvoLixMaker)
            {
                path32 = "SOFTWARE\\Fenletor\\AlvoLix Maker Add-on";
                path64 = "SOFTWARE\\Wow6432Node\\Fenletor\\AlvoLix Maker Add-on";
            }else if (Configurer.currentProduct == Enums.AddonProductName.FenletorMaker){
                path32 = "SOFTWARE\\Fenletor\\Fenletor Maker Add-on";
                path64 = "SOFTWARE\\Wow6432Node\\Fenletor\\Fenletor Maker Add-on";                
            }

            RegistryKey rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path32);
            if (rkey == null)
            rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path64);
            using (rkey)
            {
                if (rkey != null && rkey.GetValue("DirPath")!=null)
                {
                    // Plain concatenation, so DirPath must already end with a separator for the file
                    // to be found.
                    string pluginsPath = rkey.GetValue("DirPath").ToString() + applicationName;
                    FileInfo file = new FileInfo(pluginsPath);
                    // A key with DirPath but no such file counts as not found, and localPath stays
                    // unchanged.
                    if (file.Exists)
                    {
                        localPath = pluginsPath;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Get the application path which is in the BaseDirectory defined by Configurer.exeFolderPath.
        /// </summary>
        /// <param name="applicationName">the name of the application</param>
        /// <param name="localPath">the local path of the parameter to set</param>
        /// <returns>true if the file exists</returns>
        private static bool SearchApplicationFromLocalPath(string applicationName, ref string localPath)
        {
            // BaseDirectory normally ends with a separator, but exeFolderPath must end with one
            // too, or the result runs into applicationName.
            string pluginsPath = AppDomain.CurrentDomain.BaseDirectory + Configurer.exeFolderPath + applicationName;
            FileInfo file = new FileInfo(pluginsPath);
            if (file.Exists)
            {
                localPath = file.FullName;
                return true;
            }
            return false;
        }
    }
}
