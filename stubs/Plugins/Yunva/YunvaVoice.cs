// Stands in for the Yunva voice SDK (recording, the voice service's upload and download, playing):
// no microphone or service here. A recording is a short silent AMR file; an upload keeps the file
// in a local folder that stands for the service and gives its path as the url; a download copies
// that file back; playing reads the file.
using System;
using System.IO;
using UnityEngine;

namespace YunvaVoice
{
    public static class YunvaVoiceService
    {
        // the AMR file header, then one silent 20 ms frame (the no-data frame)
        static readonly byte[] AmrHeader = System.Text.Encoding.ASCII.GetBytes("#!AMR\n");
        const byte SilentFrame = 0x7C;

        static string sRecordPath;
        static float sRecordStart;

        public static string UserId { get; private set; }

        // The service's folder (under the persistent data folder).
        public static string ServiceFolder
        {
            get { return Path.Combine(Application.persistentDataPath, "yunva_service"); }
        }

        public static void Login(string userId)
        {
            UserId = userId;
        }

        public static bool StartRecord(string filePath)
        {
            if (sRecordPath != null || string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            sRecordPath = filePath;
            sRecordStart = Time.realtimeSinceStartup;
            return true;
        }

        // Ends the recording: the silent file of its length (at least one second) is written.
        public static bool StopRecord(out string filePath, out uint seconds)
        {
            filePath = sRecordPath;
            seconds = 0;
            if (sRecordPath == null)
            {
                return false;
            }
            sRecordPath = null;
            seconds = (uint)Math.Max(1, Mathf.RoundToInt(Time.realtimeSinceStartup - sRecordStart));
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            using (FileStream fs = File.Create(filePath))
            {
                fs.Write(AmrHeader, 0, AmrHeader.Length);
                for (int i = 0; i < seconds * 50; i++)
                {
                    fs.WriteByte(SilentFrame);
                }
            }
            return true;
        }

        // The file kept by the service; its path is the url. Null when there is no such file.
        public static string Upload(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            Directory.CreateDirectory(ServiceFolder);
            string url = Path.Combine(ServiceFolder, Guid.NewGuid().ToString("N") + Path.GetExtension(filePath));
            File.Copy(filePath, url);
            return url;
        }

        public static bool Download(string url, string filePath)
        {
            if (string.IsNullOrEmpty(url) || !File.Exists(url))
            {
                return false;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.Copy(url, filePath, true);
            return true;
        }

        // Plays the file: its bytes are read; false when it is missing or no AMR file.
        public static bool Play(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return false;
            }
            byte[] data = File.ReadAllBytes(filePath);
            return data.Length >= AmrHeader.Length && data[0] == AmrHeader[0];
        }
    }
}
