/*
 * Holds the state for downloading one asset item: the URL built from a base path plus the item's
 * AssetPath, the destination path, the loading state, the loaded size and a completion callback.
 */
using System;

namespace Update
{
    public class UEUpdateParam
    {
        public string DownLoadFullPath { get; set; }
        public string DownLoadUrl { get; set; }
        public UPDATE_LOADING_STATE LoadingState { get; set; }
        public int LoadedSize { get; set; }

        //  要下载的标识
        public AssetItem DownLoadItem { get; set; }

        // 是否可以下载到本地
        public bool CanDownLoad { get; set; }

        /// 是否下载完成回调
        public Action<bool> DownLoadCallBack { get; set; }

        public UEUpdateParam()
        {

        }

        /// <summary>
        /// Returns false when no item is set; the path is concatenated with no separator added, so
        /// "base/" plus "a/b" gives "base/a/b".
        /// </summary>
        public bool SetDownLoadUrl(string path)
        {
            if (DownLoadItem == null)
            {
                return false;
            }
            DownLoadUrl = path + DownLoadItem.AssetPath;
            return true;
        }

        /// <summary>
        /// CanDownLoad and DownLoadCallBack are not cleared here.
        /// </summary>
        public void Reset()
        {
            DownLoadItem = null;
            DownLoadFullPath = String.Empty;
            DownLoadUrl = String.Empty;
            LoadingState = UPDATE_LOADING_STATE.NONE;
            LoadedSize = 0;
        }
    }
}
