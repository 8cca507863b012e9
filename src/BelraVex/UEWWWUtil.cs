using UnityEngine;
using System.IO;

namespace BelraVex
{
    public class UEWWWUtil
    {

        public UEWWWUtil()
        {
        }

        /// <summary>
        /// 返回运行时原始资源文件夹的地址
        /// 供LoadFromFile接口所使用
        /// </summary>
        /// <returns></returns>
        public static string GetStreamAssetsPathForLoadFromFile()
        {
            string strpath = string.Empty;
            // On Android the root is the data path with !assets appended. Every other platform
            // uses Unity's streaming assets path.
            if (Application.platform == RuntimePlatform.Android)
            {
                // 替换资源源地址
                strpath = Application.dataPath + "!assets";
            }
            else
            {
                // Mac、Windows
                strpath = Application.streamingAssetsPath;
            }
            return  strpath;
        }

        /// <summary>
        /// 返回运行时原始资源文件夹的地址
        /// 供WWW接口所使用
        /// </summary>
        /// <returns></returns>
        public static string GetStreamAssetsPathForWWWLoad()
        {
            string strpath = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                strpath = "jar:file://" + Application.dataPath + "!/assets";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // IOS Only?
                strpath = "file://" + Application.dataPath + "/Raw";
            }
            else
            {
                // Mac or Windows?
                strpath = "file:///" + Application.dataPath + "/StreamingAssets";
            }
            return strpath;
        }


        #region BUNDLE

        /// <summary>
        /// WWW.LoadFromCacheOrDownload接口中加载bundle资源部分
        /// 这里是最后应用加载指定AB文件时候，作为参数传入该接口使用
        /// </summary>
        /// <param name="name">e.g:EngineRes-LuaSrc.assetbundle</param>
        /// <param name="instream">
        /// DownloadAssetBundleRealTime预加载下来的，且是放到沙盒目录下的，则该值为false
        /// DownloadAssetBundleRealTime预加载下来的，且是放到assets下的，则该值为true!-注意-
        /// </param>
        /// <returns></returns>
        public static string GetBundleFilePathForLoadFromFile(string name, bool instream = false)
        {
            string strpath = string.Empty;
            // Unless the caller already says the bundle is in streaming assets, the copy in the
            // bundle directory is checked first, and a missing file switches to streaming assets.
            if (!instream)
            {
                strpath = BelraVexFileUtil.BUNDLE_DIRECTORY + name;
                strpath = System.IO.Path.GetFullPath(strpath);
                FileInfo file = new FileInfo(strpath);
                if (!file.Exists)
                {
                    instream = true;
                }
            }
            if (instream)
            {
                strpath = GetStreamAssetsPathForLoadFromFile() + "/" + name;
            }
            else
            {
                // The returned path is the bundle directory plus the name as given, not the full
                // path built for the existence check.
                strpath = BelraVexFileUtil.BUNDLE_DIRECTORY + name;
            }
            return  strpath;
        }

        /// <summary>
        /// WWW的LoadFromCacheOrDownload接口中加载bundle资源部分
        /// 这里是最后应用加载指定AB文件时候，作为参数传入该接口使用
        /// </summary>
        /// <param name="name">e.g:EngineRes-LuaSrc.assetbundle</param>
        /// <param name="instream">DownloadAssetBundleRealTime预加载下来的，且是放到沙盒目录下的，则该值为false,否则该值为true-注意-</param>
        /// <returns></returns>
        public static string GetBundleFilePathForWWWLoad(string name, bool instream = false)
        {
            string strpath = string.Empty;

            // With instream set, no file check is made and the streaming URL is returned straight
            // away.
            if (instream)
            {
                strpath = GetStreamAssetsPathForWWWLoad() + "/" + name;
            }
            else
            {
                strpath = BelraVexFileUtil.BUNDLE_DIRECTORY + name;
                strpath = System.IO.Path.GetFullPath(strpath);
                FileInfo file = new FileInfo(strpath);

                if (!file.Exists)
                {
                    instream = true;
                }
                if (instream)
                {
                    strpath = GetStreamAssetsPathForWWWLoad() + "/" + name;
                }
                else
                {
                    strpath = "file:///" + BelraVexFileUtil.BUNDLE_DIRECTORY + name;
                }
            }
            return strpath;
        }

        /// <summary>
        /// 创建一个WWW实例
        /// </summary>
        /// <param name="name">e.g:EngineRes-LuaSrc.assetbundle</param>
        /// <param name="instream">
        /// DownloadAssetBundleRealTime预加载下来的，且是放到沙盒目录下的，则该值为false
        /// DownloadAssetBundleRealTime预加载下来的，且是放到assets下的，则该值为true!-注意-
        /// </param>
        /// <returns></returns>
        public static WWW CreateWWW(string name, bool instream = false)
        {
            // Unity's WWW begins its request when it is constructed, so the caller receives a
            // request that is already in flight.
            return new WWW(GetBundleFilePathForWWWLoad(name, instream));
        }

        #endregion

    }
}
