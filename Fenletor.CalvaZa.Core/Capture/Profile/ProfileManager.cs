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

            // Profiles are read from the all-users application data folder, then from the per-user
            // one where Save writes. A missing folder holds no profile.
            DirectoryInfo appFolder = GetProfilesFolder(Environment.SpecialFolder.CommonApplicationData);
            DirectoryInfo userFolder = GetProfilesFolder(Environment.SpecialFolder.ApplicationData);
            List<FileInfo> files = new List<FileInfo>();
            if (appFolder.Exists)
            {
                files.AddRange(appFolder.GetFiles("*.xml"));
            }
            if (userFolder.Exists)
            {
                files.AddRange(userFolder.GetFiles("*.xml"));
            }

            // Files that fail to deserialize are skipped without notice.
            foreach (FileInfo file in files)
            {
                try
                {
                    XmlSerializer s = new XmlSerializer(typeof(EncodingProfile));
                    EncodingProfile profile;
                    // The file is closed once read, so that Delete can remove it.
                    using (StreamReader reader = new StreamReader(file.FullName))
                    {
                        profile = s.Deserialize(reader) as EncodingProfile;
                    }
                    // The all-users profiles are marked not editable, so Save and Delete ignore
                    // them; the user's own stay editable.
                    profile.isEditable = file.DirectoryName == userFolder.FullName;
                    profiles.Add(profile);
                }
                catch (Exception) { }
            }

            return profiles;
        }

        /// <summary>
        /// Does nothing for a profile that is not editable. Writes to the per-user application data
        /// folder, created when missing.
        /// </summary>
        public void Save(EncodingProfile profile)
        {
            if (!profile.isEditable)
            {
                return;
            }

            DirectoryInfo userFolder = GetProfilesFolder(Environment.SpecialFolder.ApplicationData);
            userFolder.Create();
            FileInfo file = new FileInfo((Path.Combine(userFolder.FullName, profile.name)) + ".xml");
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
            DirectoryInfo userFolder = GetProfilesFolder(Environment.SpecialFolder.ApplicationData);
            FileInfo file = new FileInfo((Path.Combine(userFolder.FullName, profile.name)) + ".xml");
            if (file.Exists)
            {
                file.Delete();
            }
        }

        /// <summary>
        /// The profiles folder under the given application data folder: the all-users one or the
        /// per-user one.
        /// </summary>
        private static DirectoryInfo GetProfilesFolder(Environment.SpecialFolder applicationData)
        {
            return new DirectoryInfo(Path.Combine
                                        (Path.Combine(Environment.GetFolderPath(applicationData)
                                         , "Fenletor CalvaZa")
                                         , "profiles"));
        }
    }
}
