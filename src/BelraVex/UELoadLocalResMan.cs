/*
 * Reads every file under the persistent Resources folder into memory and serves the contents by
 * name. LoadAndRegisterAsset must run first, because GetAsset looks only in the in-memory table
 * and never reads from disk.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Update;
using UnityEngine;

namespace BelraVex
{
	/// <summary>
	/// 用于加载本地缓存路径下Reousrces中的资源，相对于UEEditLoadMan，加载的是文件数据
	/// </summary>
	public class UELoadLocalResMan
	{
		const string META_END = ".meta";

		Dictionary<string, string> mDicFilePath = new Dictionary<string, string>();
		Dictionary<string, object> mDicFileObject = new Dictionary<string, object>();
		public UELoadLocalResMan()
		{

		}
		#region interface function

		public bool GetAsset(string name, Action<string, object> func)
		{
			if (string.IsNullOrEmpty(name))
			{
				if (func != null)
				{
					func(name, null);
				}
				return false;
			}
			object file = null;
			if (mDicFileObject.TryGetValue(name, out file))
			{
				if (func != null)
				{
					func(name, file);
				}
				return true;
			}
			// A name not in the table returns false without calling the callback, unlike the
			// empty-name case.
			return false;
		}

		public void LoadAndRegisterAsset()
		{
			string fullname = BelraVexRoot.PersistentDataPath + "/Resources";
			if (!Directory.Exists(fullname))
			{
				UELogMan.LogError("ueloadlocalresman. LoadAndRegisterAsset error dir is exist! " + fullname, LoggerFile.LF_DEFAULT);
				return;
			}
			List<string> files = BelraVexFileUtil.GetAllFileInPath(fullname);
			if (files == null || files.Count == 0)
			{
				UELogMan.LogError("ueloadlocalresman. LoadAndRegisterAsset error dir is exist! " + fullname, LoggerFile.LF_DEFAULT);
                return;
			}
			for (int i = 0; i < files.Count; i++)
			{
				// Unity .meta sidecar files are skipped.
				if (files[i].EndsWith(META_END))
				{
					continue;
				}
				LoadFile(files[i]);
			}
		}

		/// <summary>
		/// 根据完整路径添加
		/// </summary>
		/// <param name="filepath"></param>
		private bool LoadFile(string filepath)
		{
			string name = BelraVexFileUtil.GetPathNameByPath(filepath);
			// Files ending in .bytes are stored as byte arrays; all others as text strings.
			bool isbytes = filepath.EndsWith(".bytes") ? true : false;
			object data = null;
			if (isbytes)
			{
				data = File.ReadAllBytes(filepath);
			}
			else
			{
				data = File.ReadAllText(filepath);
			}

			// When two files map to the same name, the first one read wins and the later one is
			// dropped.
			if (!mDicFileObject.ContainsKey(name))
			{
				mDicFileObject.Add(name, data);
				return true;
			}
			return false;
		}

		internal bool HasAsset(string assetname)
		{
			// Checks Unity Resources, not the table that LoadAndRegisterAsset fills.
			string fullName = BelraVexFileUtil.GetResourcesLoadPathByName(assetname);
			UnityEngine.Object retobj = UnityEngine.Resources.Load(fullName, typeof(UnityEngine.Object));
			return retobj != null;
		}
		#endregion
		internal void Release()
		{
			mDicFileObject.Clear();
			mDicFilePath.Clear();
		}
	}

}
