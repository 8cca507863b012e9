/*
 * Reads and writes a small version file of "Key:Value" lines, and orders two versions by package
 * version first and resource version second. Each load calls Clear before parsing, so a missing
 * file reads as 0.0 and not mandatory. A load that stops on a bad value still keeps what the
 * earlier lines set. SaveVersion writes the three keys in the form the loader reads back.
 */
using System;
using System.IO;
using System.Text;

namespace Update
{
    /// <summary>
    /// A version file: the package version (SepVersion: a new one needs a new package), the
    /// resource version within it, and whether updating is mandatory. Text, one "Key:Value" a line:
    /// SepVersion, Version, MandatoryUpdate.
    /// </summary>
    public class AssetVersion
    {
        public int SepVersion { get; private set; }
        public int Version { get; private set; }
        public bool MandatoryUpdate { get; private set; }

        public AssetVersion()
        {
            Clear();
        }

        public void Clear()
        {
            SepVersion = 0;
            Version = 0;
            MandatoryUpdate = false;
        }

        /// <summary>
        /// True when a is older than b.
        /// </summary>
        public static bool IsLess(AssetVersion a, AssetVersion b)
        {
            // A differing package version decides alone: 2.9 is less than 3.0. Only when the
            // package versions match is the resource version compared: 3.1 is less than 3.5.
            // Neither argument may be null.
            if (a.SepVersion != b.SepVersion)
                return a.SepVersion < b.SepVersion;
            return a.Version < b.Version;
        }

        public bool LoadVersion(string path)
        {
            Clear();
            if (!File.Exists(path))
                return false;
            return LoadVersionFromBytes(File.ReadAllBytes(path));
        }

        /// <summary>
        /// Like LoadVersion; a missing file leaves the version at 0.0.
        /// </summary>
        public void LoadVersionForCheck(string path)
        {
            LoadVersion(path);
        }

        /// <summary>
        /// False when the text names no Version.
        /// </summary>
        public bool LoadVersionFromBytes(byte[] bytes)
        {
            Clear();
            if (bytes == null)
                return false;

            bool hasVersion = false;
            string text = Encoding.UTF8.GetString(bytes);
            // Splitting on both "\n" and "\r" and dropping empty pieces reads LF and CRLF files
            // alike.
            string[] lines = text.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                // Lines without a colon are skipped. Only the first colon splits, so a value may
                // hold colons. Unknown keys fall through the switch.
                int index = lines[i].IndexOf(':');
                if (index < 0)
                    continue;

                string key = lines[i].Substring(0, index).Trim();
                string value = lines[i].Substring(index + 1).Trim();
                int num;
                switch (key)
                {
                    case "SepVersion":
                        // One malformed number ends the whole load with false.
                        if (!int.TryParse(value, out num))
                            return false;
                        SepVersion = num;
                        break;
                    case "Version":
                        if (!int.TryParse(value, out num))
                            return false;
                        Version = num;
                        // Only Version marks the load as good; SepVersion and MandatoryUpdate may
                        // be absent and stay 0 and false.
                        hasVersion = true;
                        break;
                    case "MandatoryUpdate":
                        bool mandatory;
                        if (!bool.TryParse(value, out mandatory))
                            return false;
                        MandatoryUpdate = mandatory;
                        break;
                }
            }
            return hasVersion;
        }

        public void SaveVersion(string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SepVersion:").Append(SepVersion).Append('\n');
            sb.Append("Version:").Append(Version).Append('\n');
            sb.Append("MandatoryUpdate:").Append(MandatoryUpdate ? "true" : "false").Append('\n');
            // UTF8Encoding(false) writes the text without a byte order mark.
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }
    }
}
