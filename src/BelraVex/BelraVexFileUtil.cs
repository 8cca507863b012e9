/*
 * Converts between the project's "&"-joined asset names and real slash-separated paths, and
 * bundles small file-system helpers. Names stored elsewhere use msNameSpliter in place of
 * directory separators. The Get… methods either build such names from disk or editor paths,
 * anchored at the first "Assets" or at "Assets&Resources&", or turn names back into paths by
 * swapping "&" for "/", then trim folders or extensions. The remaining members wrap System.IO to
 * list, delete, size, read and write files, and encode a length-prefixed string or a bool as
 * bytes. Every member is static, so callers use the class without creating an instance.
 */
using BelraVex;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using System.Runtime.InteropServices;

namespace BelraVex
{
    public class BelraVexFileUtil
    {
        /// <summary>
        /// Computed once, when the class is first initialized, so it holds whatever
        /// BelraVexRoot.PersistentDataPath was at that moment; the trailing "/Update/" lets file
        /// names be appended directly.
        /// </summary>
        public static String BUNDLE_DIRECTORY = BelraVexRoot.PersistentDataPath + "/Update/";
        public static String BUNDLE_STREAMING_DIRECTORY = Application.streamingAssetsPath + "/";
        //file path name

        public const string ASSETS_PATH = "Assets";
        /// <summary>
        /// Constants may refer to constants declared further down, so this resolves to
        /// "Assets&amp;Resources&amp;" whatever the declaration order; GetResourcePathNameByPath
        /// searches for exactly this string, trailing separator included.
        /// </summary>
        public const string msResourcesPath = ASSETS_PATH + msNameSpliter + msResourcesName + msNameSpliter;
        public const string msBundleResourcesPath = ASSETS_PATH + msNameSpliter + "BundleResources" + msNameSpliter;//使用AssetBundle的资源可以放于此目下
        public const string msAudioPath = "Audio" + msNameSpliter;
        public const string msDataPath = "Data"             + msNameSpliter;
        public const string msEditorWorkPath = "Assets&Tools&EditorWork&";
        public const string msEffectPath = "Effect" + msNameSpliter;
        public const string msModelPath = "Model"           + msNameSpliter;
        public const string msScenePath = "Scene"           + msNameSpliter;
        public const string msMapResPath = "MapRes" + msNameSpliter;
        public const string msAttResPath = "Effect&AttackAction&";

        public const string DynConvexPath = "Convex&";

        /// <summary>
        /// The dialog roots end with the separator, so a panel name can be appended directly to
        /// "Interface&amp;Dialog&amp;Pad&amp;".
        /// </summary>
        public const string PANEL_PATH_ROOT_PAD = "Interface" + msNameSpliter + "Dialog" + msNameSpliter + "Pad" + msNameSpliter;//Pad，UIPanel_XX路径
        public const string PANEL_PATH_ROOT_PHONE = "Interface" + msNameSpliter + "Dialog" + msNameSpliter + "Phone" + msNameSpliter;//Phone，UIPanel_XX路径

        public const string WIDGET_PATH_ROOT = "Interface" + msNameSpliter + "Dialog" + msNameSpliter + "DynWidget" + msNameSpliter;//动态生成的widget
        public const string DECAL_PATH_ROOT = "Interface" + msNameSpliter + "Dialog" + msNameSpliter + "Decal" + msNameSpliter;//贴花相关prefab
        public const string TEXT3D_PATH_ROOT = "Interface" + msNameSpliter + "Dialog" + msNameSpliter + "3DText" + msNameSpliter;//3D UIicon

        public const string ShaderArmorreflectTexPath = "Texture&TexForShader&armorreflect";
        public const string ShaderQTETexPath = "Texture&TexForShader&qteTexture";
        public const string ShaderBadTexPath = "Texture&TexForShader&badHurt";

        public const string UI_SOUND_PATH_ROOT = "Audio" + msNameSpliter + "UI" + msNameSpliter;//界面特效音效相关
        public const string UI_EFFECT_PATH_ROOT = "Effect" + msNameSpliter + "UI" + msNameSpliter + "Prefabs" + msNameSpliter;//界面特效相关

        /// <summary>
        /// Unlike the other roots, this one has no trailing separator.
        /// </summary>
        public const string SHADER_PATH_ROOT = "Assets" + msNameSpliter + "Resources" + msNameSpliter + "shader";

        public const string WATER_MARK_PATH = "Interface" + msNameSpliter + "Dialog" + msNameSpliter + "WaterMark" + msNameSpliter;//水印
        public const string msTerrain = "Terrain";
        public const string msStaticBuilding = "StaticBuilding";
        public const string msDynamicBuilding = "DynamicBuilding";
        public const string msDynamicConvex = "DynamicConvex";
        public const string msSky = "Sky";
        public const string msCollider = "Collider";
        public const string msGrass = "Grass";
        public const string msTree = "Tree";
        public const string msEffect = "Effect";

        public const string msHeightMap = "heightmap";
        public const string msConvexHullMapDir = "convexdata" + msNameSpliter;
        public const string msConvexHullMap = "convexdata";
        public const string DynConvexName = "dynconvexdata";
        public const string msNavMesh = "navmesh";

        public const string msTerrainData = "data";
        public const string BezierDataName = "bezier";
        public const string RegionDataName = "region";
        public const string DynDataName = "dynobjgen";
        public const string msLogName = "UELog";
        public const string EffectPoolName = "EffectPool";
        public const string NullName = "null";
        public const string StreamingAssets = "StreamingAssets";

        public const string AttackActionName = "AttackAction";

        public const string SceneDataPath = "data" + msNameSpliter;

        public const string TexForReflect = "TexForReflect";

        public const string ANIMATOR_RES = "AnimatorRes";

        public const string AndroidEndName = "_Android";
        public const string SKIN_END = "_MengPi";

        public const string AndroidPreShaderName = "Hidden/";
        
        public const string AlphaTextureName = "_AlphaTex";
        public const string MainTextureName = "_MainTex";

        public const string EFFECT_INFO_FILE = "EffectInfo";

        //bundle file ext name
        public const string NAME_CLONE = "(Clone)";
        public const string WEAPONFILENAME = "Weapon";
        public const string ANIM = "Anim";
        public const string Colon = ":";
        public const string WideColon = " : ";
        /// <summary>
        /// Stands in for directory separators inside stored names; the helpers below swap it with
        /// "/" in both directions.
        /// </summary>
        public const string msNameSpliter = "&";
        public const string m_Dot = ".";
        public const string Comma = ",";
        public const string Semicolon = ";";
        public const string TabStr = "\t";
        public const string WindowsEnter = "\r\n";
        public const string Mask = ".mask";

        public const string CSExt = ".cs";
        public const string ConvExt = ".cov";
        public const string FbxExt = ".fbx";
        public const string MatExt = ".mat";
        public const string MaxExt = ".max";
        public const string PrefabExt = ".prefab";
        public const string AnimExt = ".anim";
        public const string AnimatorControlExt = ".controller";
        public const string AnimSrcFileContain = "@";

        public const string TxtExt = ".txt";
        public const string ModExt = ".mod";

        public const string Md5Ext = ".md5";
        public const string PackExt = ".pack";
        public const string SkinExt = ".skin.bytes";
        public const string PngExt = ".png";
        public const string TgaExt = ".tga";
        public const string AttExt = ".att";
        public const string UnityExt = ".unity";
        public const string Unity3dExt = ".unity3d";
        public const string BundleExt = ".bundle";
        public const string BytesExt = ".bytes";

        public const string DepReportExt = ".report.txt";
        public const string XmlExt = ".xml";
        public const string m_assetExt = ".asset";
        public const string IndexExt = ".txt_idx";
        public const string m_idxExtPost = "_idx";
        public const string UnderLineExt = "_";

        public const string msResourcesName = "Resources";
        public const string msBackSlash = "/";
        public const string msDefaultBind = "default";
        public const string BundleMd5Ext = ".bundlemd5.txt";
        public const string ShaderExt = ".shader";

        public const string ShadowFactor = "_shadowFactor";

        /// <summary>
        /// Index 0 is the backslash and index 1 the forward slash; GetSVNPathByPath relies on that
        /// order, and the name builders split on both.
        /// </summary>
        public static char[] msPathTrim = new char[] { '\\', '/' };

        /// <summary>
        /// Holds NUL plus space, tab, carriage return and line feed.
        /// </summary>
        public static char[] CharTrim = new char[] { '\0', ' ', '\t', '\r', '\n' };


        public static String GetSVNPathByPath(String path)
        {
            // Both null and "" yield String.Empty rather than throwing.
            if (String.IsNullOrEmpty(path))
            {
                return String.Empty;
            }
            // Turns every backslash into a forward slash, e.g. "a\b\c" becomes "a/b/c"; existing
            // forward slashes are left alone.
            return path.Replace(msPathTrim[0], msPathTrim[1]);
        }

        public static String GetPathNameByPath(String path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return String.Empty;
            }

            // Anchors at the first occurrence of "Assets" anywhere in the string, even inside a
            // longer folder name, and drops everything before it.
            int assetsIndex = path.IndexOf(ASSETS_PATH);
            if (assetsIndex == -1)
            {
                UELogMan.LogError("Path is not contains Assets folder! please check: " + path);
                return String.Empty;
            }

            path = path.Substring(assetsIndex);
            // Splitting on both separator kinds handles mixed Windows and Unix paths, e.g.
            // "D:/proj/Assets\Model/hero.prefab" gives "Assets&Model&hero.prefab" with the
            // extension kept; consecutive separators give empty segments, so "a//b" becomes
            // "a&&b".
            String[] names = path.Split(msPathTrim);
            StringBuilder builder = new StringBuilder();
            for(int i=0; i<names.Length; i++)
            {
                if(i!=0)
                {
                    builder.Append(msNameSpliter);
                }
                builder.Append(names[i]);

            }

            return builder.ToString();
        }

        public static String GetResourcePathNameByPath(String path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return String.Empty;
            }

            // Expects a name that is already "&"-joined, not a slash path, because the anchor is
            // "Assets&Resources&".
            int rsIndex = path.IndexOf(msResourcesPath);
            if (rsIndex == -1)
            {
                UELogMan.LogError("Path is not contains Assets&Resources folder! please check: " + path);
                return String.Empty;
            }

            // Moves past the anchor; if nothing follows it, the name is just the Resources folder
            // itself, so an error is logged and no name is returned.
            rsIndex += msResourcesPath.Length;
            if (rsIndex >= path.Length)
            {
                UELogMan.LogError("Path is Assets&Resources! please check: " + path);
                return String.Empty;
            }
            path = path.Substring(rsIndex);
            // Drops everything from the last dot on, e.g. "Assets&Resources&UI&icon.png" becomes
            // "UI&icon"; the remaining "&" separators are kept.
            rsIndex = path.LastIndexOf(m_Dot);
            if (rsIndex != -1)
            {
                path = path.Substring(0, rsIndex);
            }
            return path;
        }

        public static String GetPathNameInAssets(String path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return String.Empty;
            }

            int assetsIndex = path.IndexOf(ASSETS_PATH);
            if (assetsIndex == -1)
            {
                UELogMan.LogError("Path is not contains Assets folder! please check : " + path);
                return String.Empty;
            }

            // Skips "Assets" plus the single separator after it, so the result is relative to the
            // Assets folder; input ending at "Assets" or "Assets/" is rejected.
            assetsIndex += ASSETS_PATH.Length + 1;
            if (assetsIndex >= path.Length)
            {
                UELogMan.LogError("asset is not in Assets folder! please check : " + path);
                return String.Empty;
            }

            path = path.Substring(assetsIndex);
            String[] names = path.Split(msPathTrim);
            String result = String.Empty;
            for (int i = 0; i < names.Length; i++)
            {
                if (i != 0)
                {
                    result += msNameSpliter;
                }
                result += names[i];

            }

            // Since "&" is not a directory separator, GetFileNameWithoutExtension only strips the
            // extension here, e.g. "D:/p/Assets/Model/hero.fbx" becomes "Model&hero".
            return Path.GetFileNameWithoutExtension(result);
        }

        public static String GetResourcesLoadPathByName(String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return String.Empty;
            }
            // Turns the stored name back into a slash path before searching it.
            String path = name.Replace(msNameSpliter, msBackSlash);
            int rsIndex = path.IndexOf(msResourcesName);
            // Names outside any Resources folder come back as slash paths with their extension
            // intact.
            if (rsIndex == -1)
            {
                return path;
            }

            // Skips "Resources" and the separator after it, leaving the path below the first match
            // without extension, e.g. "Assets&Resources&UI&icon.png" gives "UI/icon", the form
            // Resources.Load accepts.
            rsIndex += msResourcesName.Length + 1;
            if (rsIndex >= path.Length)
            {
                UELogMan.LogError("asset is not an Resources path ! please check : " + path);
                return String.Empty;
            }
            path = path.Substring(rsIndex);
            int lastIndex = path.LastIndexOf(m_Dot);
            if (lastIndex == -1)
            {
                return path;
            }
            return path.Remove(lastIndex); 
        }

        public static String GetPathByName(String name, bool isfullpath = false)
        {
            StringBuilder path = new StringBuilder(name);
            // With isfullpath, Path.GetFullPath resolves a relative result against the process's
            // current directory; otherwise "&" is only replaced, so "Model&hero.prefab" gives
            // "Model/hero.prefab".
            if (isfullpath)
            {
                String fullpath = Path.GetFullPath(path.Replace(BelraVexFileUtil.msNameSpliter, BelraVexFileUtil.msBackSlash).ToString());
                return fullpath;
            }
            else
            {
                String fullpath = path.Replace(BelraVexFileUtil.msNameSpliter, BelraVexFileUtil.msBackSlash).ToString();
                return fullpath;
            }
        }

        public static String GetFileDirByPathName(String pathname)
        {
            if (String.IsNullOrEmpty(pathname))
            {
                return String.Empty;
            }
            String clonePath = pathname.Replace(BelraVexFileUtil.msNameSpliter, BelraVexFileUtil.msBackSlash);
            // After the swap the last segment is dropped, e.g. the directory part of
            // "Model&Sub&hero.prefab"; a bare name with no separator gives an empty string.
            return Path.GetDirectoryName(clonePath);
        }

        public static String GetFileNameByPathName(String pathname)
        {
            if (String.IsNullOrEmpty(pathname))
            {
                return String.Empty;
            }
            String clonePath = pathname.Replace(BelraVexFileUtil.msNameSpliter, BelraVexFileUtil.msBackSlash);
            // Returns the last segment with its extension, e.g. "Model&hero.prefab" gives
            // "hero.prefab"; a name without any separator is returned unchanged.
            int lastIndex = clonePath.LastIndexOf(msBackSlash);
            if (lastIndex == -1)
            {
                return clonePath;
            }
            if (lastIndex + 1 > clonePath.Length)
            {
                return clonePath;
            }
            return clonePath.Substring(lastIndex+1);
        }

        public static String GetFileNameWithoutExtentByPathName(String pathname)
        {
            if (String.IsNullOrEmpty(pathname))
            {
                return String.Empty;
            }
            String clonePath = pathname.Replace(BelraVexFileUtil.msNameSpliter, BelraVexFileUtil.msBackSlash);
            // Same split as GetFileNameByPathName, but only a name containing a separator loses
            // its extension: "Model&hero.prefab" gives "hero", while "hero.prefab" comes back as
            // is.
            int lastIndex = clonePath.LastIndexOf(msBackSlash);
            if (lastIndex == -1)
            {
                return clonePath;
            }
            if(lastIndex + 1 > clonePath.Length)
            {
                return clonePath;
            }
            String retVal = clonePath.Substring(lastIndex + 1);
            return Path.GetFileNameWithoutExtension(retVal);
        }

        public static String GetClipNameByCompleteName(String name)
        {
            string clipName = name;
            if (!IsEndWithFbxOrMax(name))
            {
                int nameIdx = name.LastIndexOf(msNameSpliter);
                if (nameIdx != -1)
                {
                    // e.g. "Model&Anim&run.anim" gives "run.anim", extension kept.
                    clipName = name.Substring(nameIdx + 1);
                }
            }
            else
            {
                int startIndex = name.LastIndexOf(AnimSrcFileContain);
                int fbxIdx = name.LastIndexOf(m_Dot);
                if (startIndex != -1 && fbxIdx != -1)
                {
                    clipName = name.Substring(startIndex + 1, fbxIdx - startIndex - 1);
                }
            }

            return clipName;
        }

        public static String GetRelativeNameByPath(String name, String path)
        {
            // Replace removes every occurrence of path, not only a leading one, e.g. "a/b/a/c"
            // minus "a/" gives "b/c"; name must not be null.
            if(name.IndexOf(path) != -1)
            {
                return name.Replace(path, String.Empty);
            }
            return name;
        }

        public static String GetUnityPathFromFullPath(String path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return String.Empty;
            }

            // Normalizes backslashes first so the result is a Unity-style forward-slash path.
            path =  path.Replace("\\", "/");

            int assetsIndex = path.IndexOf(ASSETS_PATH);
            if (assetsIndex == -1)
            {
                return path;
            }

            // e.g. "C:\proj\Assets\Tex\a.png" gives "Assets/Tex/a.png"; without "Assets" the
            // normalized input is returned whole.
            return path.Substring(assetsIndex);
        }

        /// <summary>
        /// 按照文件分解ab:/ab /f/c.p:
        /// </summary>
        /// <param name="pathname"></param>
        public static void SplitPathName(String pathname, ref String folder, ref String file, ref String spliter)
        {
            // All three outputs are reset first, so callers see empty strings when pathname is
            // null or empty.
            folder = String.Empty;
            file = String.Empty;
            spliter = String.Empty;
            if (String.IsNullOrEmpty(pathname))
            {
                return;
            }

            Char[] spliterstr = new char[] { msBackSlash.ToCharArray()[0], msNameSpliter.ToCharArray()[0] };
            // Splits at the later of the last "/" and the last "&" and reports which one it was:
            // "a&b/c.p" gives folder "a&b", file "c.p", spliter "/"; with neither present the
            // whole input becomes the file.
            int splitIdx = pathname.LastIndexOfAny(spliterstr);
            if (splitIdx == -1)
            {
                file = pathname;
                return;
            }
            spliter = pathname.Substring(splitIdx, 1);
            folder = pathname.Substring(0, splitIdx);
            file = pathname.Substring(splitIdx + 1);
        }

        /// <summary>
        /// 将文件名转换为场景名称
        /// </summary>
        /// <param name="pathname"></param>
        /// <returns></returns>
        public static String GetScenePathByPathName(String pathname)
        {
            if (String.Empty == pathname)
            {
                return String.Empty;
            }

            // Converts "&" to "/" and removes ".unity" wherever it appears, e.g.
            // "Scene&Main.unity" gives "Scene/Main".
            String scenePath = pathname.Replace(msNameSpliter, msBackSlash);
            if (scenePath.Contains(UnityExt))
            {
                scenePath = scenePath.Replace(UnityExt, String.Empty);
            }

            return scenePath;
        }

        public static bool IsEndWithFbxOrMax(string str)
        {
            // Compares against the lower-cased string, so ".FBX" and ".Max" also match.
            if (str.ToLower().EndsWith(FbxExt) || str.ToLower().EndsWith(MaxExt))
            {
                return true;
            }
            return false;
        }

        public static byte[] ConvertStringToBytes(string data, Encoding encoding)
        {
            byte[] portion = encoding.GetBytes(data);
            if (portion == null)
            {
                return BitConverter.GetBytes(0);
            }

            // The result is the 4-byte byte count of the encoded text, in BitConverter's machine
            // byte order, followed by the bytes themselves; e.g. "ab" in UTF-8 becomes 6 bytes
            // whose first four hold 2.
            byte[] lenData = BitConverter.GetBytes(portion.Length);

            byte[] dataByte = new byte[lenData.Length + portion.Length];

            Array.Copy(lenData, dataByte, lenData.Length);
            Array.Copy(portion, 0, dataByte, lenData.Length, portion.Length);

            return dataByte;
        }

        public static byte[] ConvertBoolToBytes(bool data)
        {
            // Stores the bool as a full 4-byte int, 1 or 0.
            return BitConverter.GetBytes(data ? 1 : 0);
        }

        public static bool ConvertBytesToBool(byte[] data)
        {
            // Reads only the byte at index 0 and returns true when it is non-zero.
            return BitConverter.ToBoolean(data, 0);
        }

        public static String[] GetFilesFunc(String path, String searchPattern, bool includeSubDir)
        {
            // includeSubDir selects a recursive search; searchPattern takes Directory.GetFiles
            // wildcards such as "*.txt".
            return Directory.GetFiles(path, searchPattern, includeSubDir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }

        //size:byte
        public static long GetFileLength(String path)
        {
            // FileInfo.Length throws FileNotFoundException when the file does not exist.
            FileInfo file = new FileInfo(path);
            return file.Length;
        }

        /// <summary>
        /// 获取路径下所有文件
        /// </summary>
        public static List<String> GetAllFileInPath(String path)
        {
            // Null, rather than an empty list, signals an empty argument or a missing directory.
            if (String.IsNullOrEmpty(path))
                return null;

            String fullpath = Path.GetFullPath(path);

            DirectoryInfo dInfo = new DirectoryInfo(fullpath);
            if (!dInfo.Exists)
                return null;

            List<String> list = new List<String>();

            FileInfo[] files = dInfo.GetFiles();
            if (files != null)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    // Only bare file names are collected, not paths, so files sharing a name in
                    // different folders show up as duplicate entries.
                    list.Add(files[i].Name);
                }
            }

            DirectoryInfo[] dis = dInfo.GetDirectories();
            if (dis == null || dis.Length == 0)
                return list;

            for (int i = 0; i < dis.Length; i++)
            {
                // Recurses depth-first: a folder's own files come before those of its subfolders,
                // which are visited in GetDirectories order.
                List<String> files1 = BelraVexFileUtil.GetAllFileInPath(dis[i].FullName);
                if (files1 == null || files1.Count == 0)
                    continue;

                list.AddRange(files1);
            }

            return list;
        }

        public static bool DelFile(string cfile)
        {
            try
            {
                if (!string.IsNullOrEmpty(cfile))
                {
                    FileInfo fileInfo = new FileInfo(cfile);
                    // The attribute flags are checked through their string form; the read-only
                    // flag is cleared, by resetting all attributes to Normal, because File.Delete
                    // refuses read-only files.
                    if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    {
                        fileInfo.Attributes = FileAttributes.Normal;
                    }

                    File.Delete(cfile);
                    return true;
                }
                // An empty or null name counts as success with nothing deleted.
                return true;
            }
            catch (Exception ex)
            {
                // Any IO or permission error is logged and reported as false instead of being
                // thrown.
                UELogMan.LogException(ex);
                return false;
            }
        }

        public static String ParseSize(long size)
        {
            String str = String.Empty;
            // Only sizes strictly above 1 MiB switch to megabytes, so exactly 1048576 bytes prints
            // "1024k" and 1572864 prints "1.5m"; the float is not rounded, so other sizes can show
            // many decimals.
            if (size > 1048576)
            {
                str = ((float)size / 1024.0f / 1024.0f) + "m";//MB
            }
            else
            {
                str = ((float)size / 1024.0f) + "k";//KB
            }
            return str;
        }

        public static bool StringEqualsIgnoreCase(String left, String right)
        {
            // Uses the current culture's case rules, so results can differ between locales.
            return String.Equals(left, right, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// 保存字符串（文本）到文件中
        /// JSON//用write content 方式保存，读取再用readcontent方式读取
        /// </summary>
        public static void SaveText(String str, String textFilePath )
        { 
            // FileMode.Create truncates an existing file or creates a new one; StreamWriter's
            // default encoding is UTF-8 without a byte order mark.
            FileStream fs = new FileStream(textFilePath, FileMode.Create); 
            StreamWriter  sw = new StreamWriter(fs); 
            sw.Write( str );
            sw.Flush(); 
            sw.Close(); 
            fs.Close();
        }

        /// <summary>
        /// 从文件中读取指定文本信息
        /// </summary>
        public static String ReadText(String textFilePath ) 
        {
            // A missing file gives String.Empty, just as an empty file would.
            if (!File.Exists(textFilePath))
            {
                return String.Empty;
            }
            FileStream fs3 = new FileStream(textFilePath, FileMode.Open);   
            StreamReader sr = new StreamReader(fs3);
            // StreamReader defaults to UTF-8 and honors a byte order mark when one is present.
            String str = sr.ReadToEnd();
            sr.Close();
            fs3.Close();
            return str;
        }

        /// <summary>
        /// 将文件设置为只读
        /// </summary>
        public static void SetFileReadOnly(String FileName, Boolean isReadOnly)
        {
            FileInfo info = new FileInfo(FileName);
            // Toggles only the read-only flag and leaves other attributes in place, unlike
            // DelFile's reset to Normal.
            info.IsReadOnly = isReadOnly;
        }

        public static Boolean IsFileReadOnly(String FileName)
        {
            FileInfo info = new FileInfo(FileName);
            return info.IsReadOnly;
        }
    }


}
