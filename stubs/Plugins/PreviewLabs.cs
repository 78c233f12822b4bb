// Stand-in for the PreviewLabs PlayerPrefs extension plug-in (PlayerPrefsX): the save repair that
// copies a save file kept in an external folder over the live PlayerPrefs file. The external folder
// is named by the environment variable GAME_EXTERNAL_DIR; without it there is no external record.
using System;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefsX
    {
        const string FileName = "PlayerPrefs.txt";

        static string ExternalPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_EXTERNAL_DIR");
                return string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, FileName);
            }
        }

        /// <summary>Whether a save file exists in the external folder.</summary>
        public static bool hasExternalRecord()
        {
            return ExternalPath != null && File.Exists(ExternalPath);
        }

        /// <summary>Copies the external save over the PlayerPrefs file; false when there is none.</summary>
        public static bool copyExternalFile()
        {
            if (!hasExternalRecord())
                return false;
            Directory.CreateDirectory(PlayerPrefs.Folder);
            File.Copy(ExternalPath, Path.Combine(PlayerPrefs.Folder, FileName), true);
            return true;
        }
    }
}
