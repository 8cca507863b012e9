/*
 * Holds the client's global runtime settings as static fields with built-in defaults.
 * LoadDebugInfo can replace them from a UTF-8 "Key: value" text file in the persistent data
 * directory, so only code that reads the fields after that call sees the overrides. The class also
 * estimates a device quality tier of 0, 1 or 2 from system memory, a CPU frequency returned by a
 * static Java call, and the screen's pixel count.
 */
using UnityEngine;
using System.Collections.Generic;
using BelraVex;

namespace UEPlatform
{
    public class Platform
    {
        static Dictionary<string, int> bav;
        /// <summary>
        /// Built once, when the type is initialized, from the persistent data path.
        /// </summary>
        public static string DEBUG_CONFIG_FILE = BelraVexRoot.PersistentDataPath + "/debugconf.txt";

        /// <summary>
        /// Set to true by LoadDebugInfo as soon as the file opens, even if it holds no usable
        /// lines.
        /// </summary>
        public static bool UseDebugSet = false;
        /// <summary>
        /// The defaults below stay in effect unless a matching key in the debug file replaces them
        /// through SetDebugInfo.
        /// </summary>
        public static PLATFORM_TYPE CurPlatform = PLATFORM_TYPE.PLATFORM_ANDROID;
        public static string VersionServerUrl = "versions.example";
        public static string VersionServerPort = "80";
        public static string UpdateServerUrl = "updates.example";
        public static string UpdateServerPort = "80";
        public static string SecondUpdateServerUrl = "updates.example";
        public static string SecondUpdateServerPort = "80";
        public static GAME_ID GameID = GAME_ID.NORTHAMERICA_ANDROID;
        public static string ServerListUrl = "versions.example";
        public static string ServerListPort = "80";
        public static string JYMFFileName = string.Empty;

        public static bool SkipUpdate = false;
        public static bool SkipAccessServerList = false;
        public static bool ForceNoSDK = false;
        public static RES_LOAD_TYPE CurResLoadType = RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE;
        public static bool ShowLoadDebugLog = false;

        public static int MaxBundleLoadCount = 3;
        public static int MaxAssetLoadCount = 3;
        public static float DelayTimeToCreate = 0.0f;

        public static bool EnableVoice = true;
        public static bool EnableUIAdapterOnPC = false;

        public static LOG_TYPE LogType = LOG_TYPE.LOG_NO;
        public static bool LogStackTrace = false;

        public static bool SoundMute = false;

        public static int DefaultLine = 0;

        public static bool IgnoreVersionCheck = false;

        public static bool ForcePhone = false;

        public static bool ForcePad = false;

        public static bool iPhoneXScreenTest = false;

        /// <summary>
        /// Reads the whole file and passes each non-empty line to SetDebugInfo in file order, so
        /// when a key repeats the last line wins. Close is called on every path, including when the
        /// file cannot be opened.
        /// </summary>
        public static void LoadDebugInfo()
        {
            UEEditTextFile edit = new UEEditTextFile(System.Text.Encoding.UTF8);
            if (edit.OpenRead(DEBUG_CONFIG_FILE))
            {
                UseDebugSet = true;
                string str = edit.Reader.ReadToEnd();
                // Splitting on both "\n" and "\r" and dropping empty entries means CRLF files
                // produce no blank lines.
                string[] lines = str.Split(new string[] { "\n", "\r" }, System.StringSplitOptions.RemoveEmptyEntries);
                // Reached when the file is empty or holds only line breaks; UseDebugSet stays
                // true.
                if (lines == null || lines.Length < 1)
                {
                    edit.Close();
                    return;
                }
                for (int ind = 0; ind < lines.Length; ind++)
                {
                    SetDebugInfo(lines[ind]);
                }
                edit.Close();
                return;
            }

            edit.Close();
        }

        /// <summary>
        /// Splits the line at its first colon only, so a value can contain more colons:
        /// "VersionServerPort: 80" gives key "VersionServerPort" and value "80". The key is
        /// compared exactly as written, so a space before the colon stops it matching. Returns
        /// false only when there is no colon; unknown keys are ignored but still return true.
        /// </summary>
        static bool SetDebugInfo(string line)
        {

            int index = line.IndexOf(":");
            if (index == -1)
            {
                return false;
            }
            string[] tkns = new string[2];
            tkns[0] = line.Substring(0, index);
            // All spaces are removed from the value, including any inside it, so "a b" becomes
            // "ab".
            tkns[1] = line.Substring(index + 1).Replace(" ", string.Empty);



            if (tkns == null || tkns.Length <= 1)
            {
                return false;
            }
            switch (tkns[0])
            {
                case "Platform":
                    // Enum settings are written as integers and cast, so the file holds the
                    // numeric value, and C# accepts any int here, even one with no named member.
                    CurPlatform = (UEPlatform.PLATFORM_TYPE)UEEditTextFile.ParseValueByStr<int>(tkns[1]);
                    break;
                case "VersionServerUrl":
                    // Double quotes are stripped for the URL keys and for ServerListPort, but not
                    // for the other port keys, so a quoted VersionServerPort keeps its quotes.
                    VersionServerUrl = tkns[1].Replace("\"", string.Empty);
                    break;
                case "VersionServerPort":
                    VersionServerPort = tkns[1];
                    break;
                case "UpdateServerUrl":
                    UpdateServerUrl = tkns[1].Replace("\"", string.Empty);
                    break;
                case "UpdateServerPort":
                    UpdateServerPort = tkns[1];
                    break;
                case "SecondUpdateServerUrl":
                    SecondUpdateServerUrl = tkns[1].Replace("\"", string.Empty);
                    break;
                case "SecondUpdateServerPort":
                    SecondUpdateServerPort = tkns[1];
                    break;
                case "ServerListUrl":
                    ServerListUrl = tkns[1].Replace("\"", string.Empty);
                    break;
                case "ServerListPort":
                    ServerListPort = tkns[1].Replace("\"", string.Empty);
                    break;
                case "SkipUpdate":
                    SkipUpdate = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "CurResLoadType":
                    CurResLoadType = (BelraVex.RES_LOAD_TYPE)UEEditTextFile.ParseValueByStr<int>(tkns[1]);
                    break;
                case "ShowLoadDebugLog":
                    ShowLoadDebugLog = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "LogType":
                    LogType = (LOG_TYPE)UEEditTextFile.ParseValueByStr<int>(tkns[1]);
                    break;
                case "LogStackTrace":
                    LogStackTrace = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "SoundMute":
                    SoundMute = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "DefaultLine":
                    DefaultLine = UEEditTextFile.ParseValueByStr<int>(tkns[1]);
                    break;
                case "IgnoreVersionCheck":
                    IgnoreVersionCheck = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "GameID":
                    GameID = (GAME_ID)UEEditTextFile.ParseValueByStr<int>(tkns[1]);
                    break;
                case "MaxBundleLoadCount":
                    MaxBundleLoadCount = UEEditTextFile.ParseValueByStr<int>(tkns[1]);
                    break;
                case "MaxAssetLoadCount":
                    MaxAssetLoadCount = UEEditTextFile.ParseValueByStr<int>(tkns[1]);
                    break;
                case "DelayTimeToCreate":
                    DelayTimeToCreate = UEEditTextFile.ParseValueByStr<float>(tkns[1]);
                    break;
                case "EnableVoice":
                    EnableVoice = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "EnableUIAdapterOnPC":
                    EnableUIAdapterOnPC = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "JYMFFileName":
                    // Taken as is after space removal, with any quotes kept.
                    JYMFFileName = tkns[1];
                    break;
                case "SkipAccessServerList":
                    SkipAccessServerList = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "ForceNoSDK":
                    ForceNoSDK = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "iPhoneXScreenTest":
                    iPhoneXScreenTest = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "ForcePhone":
                    ForcePhone = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                case "ForcePad":
                    ForcePad = UEEditTextFile.ParseValueByStr<bool>(tkns[1]);
                    break;
                // Unrecognized keys leave every setting unchanged.
                default: break;
            }




            return true;
        }

        /// <summary>
        /// Uses the Android tier calculation whatever CurPlatform holds.
        /// </summary>
        public static int CalcGeneralSettingLevel()
        {
            int level = 0;
            level = CalcAndroidLevel();
            return level;
        }

        /// <summary>
        /// Decision order: LOW memory gives 0 at once; otherwise a HIGH CPU gives 2 without looking
        /// at the screen; a MIDDLE CPU gives 1 unless the pixel level is LOW; everything else gives
        /// 0. For example, 3000 MB of memory, a MIDDLE CPU and a 1920x1080 screen give 1.
        /// </summary>
        public static int CalcAndroidLevel()
        {
            SETTING_LEVEL mem = CalcMemoryLv();
            if (mem == SETTING_LEVEL.LEVEL_LOW)
            {
                UELogMan.LogMsg("CalcAndroidLevel: 0", LoggerFile.LF_DEFAULT);
                return 0;
            }
            SETTING_LEVEL clk = CalcCpuLv();
            if (clk == SETTING_LEVEL.LEVEL_HIGH)
            {
                UELogMan.LogMsg("CalcAndroidLevel: 2", LoggerFile.LF_DEFAULT);
                return 2;
            }
            else if (clk == SETTING_LEVEL.LEVEL_MIDDLE)
            {
                // The pixel level is checked only in the MIDDLE CPU branch.
                SETTING_LEVEL ppi = GetPPILv();
                if (ppi != SETTING_LEVEL.LEVEL_LOW)
                {
                    UELogMan.LogMsg("CalcAndroidLevel: 1", LoggerFile.LF_DEFAULT);
                    return 1;
                }
            }

            // Reached for a LOW CPU, or for a MIDDLE CPU on a screen above 1920x1080 pixels.
            UELogMan.LogMsg("CalcAndroidLevel: 0", LoggerFile.LF_DEFAULT);
            return 0;
        }

        /// <summary>
        /// Unity reports systemMemorySize in megabytes: below 1000 is LOW, 1000 to 1999 is MIDDLE,
        /// and 2000 or more is HIGH, so 1500 gives MIDDLE.
        /// </summary>
        public static SETTING_LEVEL CalcMemoryLv()
        {
            SETTING_LEVEL level = SETTING_LEVEL.LEVEL_LOW;
            if (SystemInfo.systemMemorySize < 1000)
            {
                level = SETTING_LEVEL.LEVEL_LOW;
            }
            else if (SystemInfo.systemMemorySize < 2000)
            {
                level = SETTING_LEVEL.LEVEL_MIDDLE;
            }
            else
            {
                level = SETTING_LEVEL.LEVEL_HIGH;
            }
            UELogMan.LogMsg("CalcMemory : " + SystemInfo.systemMemorySize, LoggerFile.LF_DEFAULT);
            return level;
        }

        public static SETTING_LEVEL CalcCpuLv()
        {
            int frq = 1200000;
            // The starting value is replaced by the result of the static Java method.
            frq = SDKMan.GetInstance().GetJavaObject().CallStatic<int>("GetMaxCpuFreq");
            // The Java value is divided by 1000, then above 2000 counts as HIGH and 1200 to 2000
            // as MIDDLE. For example, 2,400,000 becomes 2400 (HIGH), and 1,200,000 becomes 1200
            // (MIDDLE).
            float ghz = frq / 1000f;
            if (ghz > 2000)
            {
                return SETTING_LEVEL.LEVEL_HIGH;
            }
            else if (ghz >= 1200)
            {
                return SETTING_LEVEL.LEVEL_MIDDLE;
            }
            return SETTING_LEVEL.LEVEL_LOW;
        }

        /// <summary>
        /// Reads the number after the '@' in SystemInfo.processorType, with "GHz" and the CharTrim
        /// characters removed. The 1.4 default is returned only when there is no '@' or it is the
        /// last character. If the remaining text will not parse, TryParse sets clk to 0 and 0 is
        /// returned.
        /// </summary>
        public static float GetClockSpeed()
        {
            float clk = 1.4f;
            string stype = SystemInfo.processorType;
            int inx = stype.IndexOf("@");
            if (inx == -1 || inx + 1 >= stype.Length)
            {
                UELogMan.LogMsg("ClockSpeed calc error: " + SystemInfo.processorType + " size: " + clk, LoggerFile.LF_DEFAULT);
                return clk;
            }

            stype = stype.Substring(inx + 1).Replace("GHz", string.Empty);
            stype = stype.Trim(BelraVexFileUtil.CharTrim);
            float.TryParse(stype, out clk);
            UELogMan.LogMsg("ClockSpeed: " + SystemInfo.processorType + " size: " + clk, LoggerFile.LF_DEFAULT);
            return clk;
        }

        /// <summary>
        /// The scale is inverted: more pixels give a lower level, so 2560x1440 is LOW, exactly
        /// 1920x1080 is MIDDLE, and 1280x720 or less is HIGH.
        /// </summary>
        public static SETTING_LEVEL GetPPILv()
        {
            int res = Screen.currentResolution.height * Screen.currentResolution.width;
            // H is 2,073,600 pixels and R is 921,600; both comparisons are strict, so a count
            // equal to H still counts as MIDDLE.
            int H = 1920 * 1080;

            int R = 1280 * 720;
            if (res > H)
            {
                return SETTING_LEVEL.LEVEL_LOW;
            }
            else if (res > R)
            {
                return SETTING_LEVEL.LEVEL_MIDDLE;
            }
            return SETTING_LEVEL.LEVEL_HIGH;
        }
    }
}
