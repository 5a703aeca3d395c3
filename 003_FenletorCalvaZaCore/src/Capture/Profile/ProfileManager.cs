using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Fenletor.CalvaZa.Resources;

namespace Fenletor.CalvaZa.Core.Capture.Profile
{
    /// <summary>
    /// Encoding profiles are stored as XML files, one per profile, each named after its profile.
    /// </summary>
    public class ProfileManager
    {
        /// <summary>
        /// Loads all the profiles that can be used for encoding.
        /// </summary>
        /// <returns>The collection of encoding profiles.</returns>
        public List<EncodingProfile> LoadAll() 
        {
            List<EncodingProfile> profiles = new List<EncodingProfile>();

            // Profiles are read from the all-users application data folder. GetFiles throws
            // DirectoryNotFoundException when that folder is missing.
            DirectoryInfo appFolder
                = new DirectoryInfo(Path.Combine
                                        (Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                                         , "Fenletor CalvaZa")
                                         , "profiles"));

            // Files that fail to deserialize are skipped without notice.
            foreach (FileInfo file in appFolder.GetFiles("*.xml"))
            {
                try
                {
                    XmlSerializer s = new XmlSerializer(typeof(EncodingProfile));
                    EncodingProfile profile = s.Deserialize(new StreamReader(file.FullName)) as EncodingProfile;
                    // Loaded profiles are marked not editable, so Save and Delete ignore them.
                    profile.isEditable = false;
                    profiles.Add(profile);
                }
                catch (Exception) { }
            }

            return profiles;
        }

        /// <summary>
        /// Does nothing for a profile that is not editable. Writes to the per-user application data
        /// folder, which must already exist.
        /// </summary>
        public void Save(EncodingProfile profile)
        {
            if (!profile.isEditable)
            {
                return;
            }

            List<EncodingProfile> profiles = new List<EncodingProfile>();

            DirectoryInfo appFolder
                = new DirectoryInfo(Path.Combine
                                        (Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                         , "Fenletor CalvaZa")
                                         , "profiles"));
            FileInfo file = new FileInfo((Path.Combine(appFolder.FullName, profile.name)) + ".xml");
            // An existing file is never overwritten; a duplicate name throws
            // ProfileManagerException.
            if (file.Exists)
            {
                throw new ProfileManagerException("A profile with the same name already exists.");
            }

            XmlSerializer s = new XmlSerializer(typeof(EncodingProfile));
            using (StreamWriter writer = new StreamWriter(file.FullName))
            {
                s.Serialize(writer, profile);
            }
        }

        /// <summary>
        /// Does nothing for a profile that is not editable or when the file is missing.
        /// </summary>
        public void Delete(EncodingProfile profile)
        {
            if (!profile.isEditable)
            {
                return;
            }
            DirectoryInfo appFolder
                        = new DirectoryInfo(Path.Combine
                                                (Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                 , "Fenletor CalvaZa")
                                                 , "profiles"));
            FileInfo file = new FileInfo((Path.Combine(appFolder.FullName, profile.name)) + ".xml");
            if (file.Exists)
            {
                file.Delete();
            }
        }
    }
}
