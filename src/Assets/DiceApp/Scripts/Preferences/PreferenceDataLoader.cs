/*
 * Reads and writes the preferences object as XML at a fixed file in Unity's persistent data
 * folder, using a serializer supplied from outside that must handle PreferenceData.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Preferences
{
    public class PreferenceDataLoader
    {
        public static readonly string FilePath = Application.persistentDataPath + "/Preferences.xml";

        private readonly XmlSerializer serializer;

        public PreferenceDataLoader(XmlSerializer serializer)
        {
            this.serializer = serializer;
        }

        public bool Exists()
        {
            var file = new FileInfo(FilePath);
            return file.Exists;
        }

        /// <summary>
        /// Returns null instead of throwing when the content cannot be deserialized, and logs a
        /// warning; the caller treats null as a reason to rebuild defaults.
        /// </summary>
        public PreferenceData Load()
        {
            PreferenceData preferenceData = null;
            using (var reader = new StreamReader(FilePath))
            {
                try
                {
                    preferenceData = (PreferenceData) serializer.Deserialize(reader);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Failed to deserialize preferences.\n" + e.Message + "\n" + e.InnerException);
                }
            }

            return preferenceData;
        }

        public void Save(PreferenceData preferenceData)
        {
            // StreamWriter overwrites any existing file, so each save replaces the whole document.
            using (var writer = new StreamWriter(FilePath))
            {
                serializer.Serialize(writer, preferenceData);
            }
        }
    }
}
