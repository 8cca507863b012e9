/*
 * Loads assets from Unity Resources, caching both the resolved load path and the loaded object
 * under the caller's name so that repeat requests are served from memory. In multi-language mode,
 * dialog prefabs under "Interface/Dialog" are not cached as they are loaded. Instead a clone is
 * made, its atlas references are moved into a UIResConfig component, and the clone is parked
 * inactive under the EditLoadMan root that the constructor creates. Release destroys that root,
 * together with any clones under it, and empties both caches.
 */
using System;
using System.Collections.Generic;
using Update;
using UnityEngine;

namespace BelraVex
{
	/// <summary>
	/// 仅用于编辑器使用，加载Resources下的资源
	/// 会自动创建EditLoadMan父物体
	/// 还提供GetScene用于加载Scene
	/// </summary>
	public class UEEditLoadMan
	{
		const string ResourcePath = "";
		const string UI_ATLAS_PATH = "Assets/Resources/Interface/Atlas";
		public const string ALTAS_NAME_PATH = "Interface&Atlas&{0}&{0}";

		Dictionary<string, string> mDicFilePath = new Dictionary<string, string>();
		Dictionary<string, object> mDicFileObject = new Dictionary<string, object>();
		GameObject mEditLoadMan;

		public UEEditLoadMan()
		{
			mEditLoadMan = SyraTixObjectUtil.NewGameObject("EditLoadMan");
			// DontDestroyOnLoad is applied only in play mode, so that the root survives scene
			// loads there.
			if (Application.isPlaying)
			{
				UnityEngine.Object.DontDestroyOnLoad(mEditLoadMan);
			}
		}
		#region interface function

		public bool InitEditLoad()
		{
			return true;
		}

		public bool GetAsset(string name, Action<string, object> func)
		{
			// The callback runs once on every path: with null for an empty name, with the cached
			// object on a hit, or with whatever the load returned, which may be null.
			if (string.IsNullOrEmpty(name))
			{
				if (func != null)
				{
					func(name, null);
				}
				return false;
			}
			object file = null;
			if ( mDicFileObject.TryGetValue(name, out file) )
			{
				if ( func != null )
				{
					func(name, file);
				}
				return true;
			}
			
				string fullName;
				// Resolved paths are cached even when null or empty, so a name that cannot be
				// resolved is not resolved again; it falls through to the error log each time.
				if ( !mDicFilePath.TryGetValue(name, out fullName) )
				{
					fullName = BelraVexFileUtil.GetResourcesLoadPathByName(name);
					mDicFilePath.Add(name, fullName);
				}

				if (fullName != null && fullName != string.Empty)
				{
					file = LoadAndRegisterAssetByFullName(fullName, name);
				}
			

			if (file == null)
			{
				UELogMan.LogError("cant find asset of name: " + name + " in Resources for editor!", LoggerFile.LF_DEFAULT);
			}
			if ( func != null )
			{
				func(name, file);
			}

			return file != null;
		}

		public object GetObjectInResources(string name)
		{
			// Resolves the path again instead of using the path cache, and always loads, though
			// the result is still registered.
			return LoadAndRegisterAssetByFullName(BelraVexFileUtil.GetResourcesLoadPathByName(name), name);
		}

		protected object LoadAndRegisterAssetByFullName(string fullName, string name)
		{
			UnityEngine.Object retobj = UnityEngine.Resources.Load(fullName, typeof(UnityEngine.Object));
			// All four must hold: a loaded object, its name equal to the file name part of name,
			// multi-language mode, and a path starting with "Interface/Dialog". The clone then
			// replaces the prefab as the object returned and cached.
			if ( retobj != null && BelraVexFileUtil.GetFileNameByPathName(name).Equals(retobj.name)
			    && UEDistrictConf.IsMultiLanguage() && fullName.StartsWith("Interface/Dialog"))
			{
				//localization
				//使用Instantiate复制Prefab
				GameObject tmpObj = SyraTixObjectUtil.Instantiate(retobj) as GameObject;
				if (null != tmpObj)
				{
					//删除UI图集
					RemoveUIPrefabAtlasAndFont(tmpObj);

					//设置父节点
					tmpObj.transform.parent = mEditLoadMan.transform;
					
					tmpObj.SetActive(false);
				}
				// If the clone is not a GameObject, retobj becomes null and nothing is cached.
				retobj = tmpObj;
			}

			// The first object registered under a name stays; later loads are returned but not
			// cached.
			if (retobj != null && !mDicFileObject.ContainsKey(name))
			{
				mDicFileObject.Add(name, retobj);
			}
			return retobj;
		}

		public bool GetScene(string name, Action callback)
		{
			if (string.IsNullOrEmpty(name))
			{
				return false;
			}

			// The callback runs before the level load starts, not when it completes.
			if (callback != null)
			{
				callback();
			}
            Application.LoadLevelAsync(name);
			return true;
		}

        public void RemoveUIPrefabAtlasAndFont(GameObject ui)
        {
			if (null == ui)
			{
				Debug.Log("RemoveUIPrefabAtlasAndFont load obj error: ");
				return;
			}
			UIResConfig uiConfig = ui.GetComponent<UIResConfig>();
			if (null == uiConfig)
			{
				uiConfig = ui.AddComponent<UIResConfig>();
			}
            else
            {
                // Earlier entries are dropped so a second pass over the same object does not add
                // them twice.
                uiConfig.RefArray.Clear();
            }
			UISprite[] sprites = UEMonoTools.GetComponentsInChildren<UISprite>(ui, true, true);
			if (sprites != null)
			{
				for (int i = 0; i < sprites.Length; ++i)
				{
					UISprite sprite = sprites[i];
					if (null == sprite)
						continue;

					UIAtlas atlas = sprite.atlas;
					if (null == atlas)
					{
						UELogMan.LogMsg("atlas is null in sprite: " + UEUITools.GetHierarchy(sprite.gameObject) + " prefab: " + ui.name, LoggerFile.LF_DEFAULT);
						continue;
					}
                    string atlasPath = GetAtlasPath(atlas.name);

					UIResConfig.UIResRef uiRes = new UIResConfig.UIResRef();
					uiRes.altlasPath = atlasPath;
					uiRes.sprite = sprite;

					uiConfig.RefArray.Add(uiRes);

					// The atlas is cleared only after its path is recorded, so the UIResConfig
					// entry is the only link left to it.
					sprite.atlas = null;
				}

			}
            UIPopupList[] popLists = UEMonoTools.GetComponentsInChildren<UIPopupList>(ui, true, true);
			if (popLists != null)
			{
				for (int i = 0; i < popLists.Length; ++i)
				{
                    UIPopupList popList = popLists[i];
                    if (null == popList)
                        continue;

                    UIAtlas atlas = popList.atlas;
                    if (null == atlas)
                    {
                        // Popup lists without an atlas are skipped without a log, unlike sprites
                        // and rich labels.
                        continue;
                    }

                    string atlasPath = GetAtlasPath(atlas.name);

                    UIResConfig.UIResRef uiRes = new UIResConfig.UIResRef();
                    uiRes.altlasPath = atlasPath;
                    uiRes.popList = popList;
                    popList.atlas = null;
                    uiConfig.RefArray.Add(uiRes);
				}
			}

            DlgRichLabel[] richLabels = UEMonoTools.GetComponentsInChildren<DlgRichLabel>(ui, true, true);
			if (richLabels != null)
			{
				for (int i = 0; i < richLabels.Length; ++i)
				{
                    DlgRichLabel richLabel = richLabels[i];
                    if (null == richLabel)
                        continue;

                    UIAtlas atlas = richLabel.atlas;
                    if (null == atlas)
                    {
                        UELogMan.LogMsg("atlas is null in richLabel: " + UEUITools.GetHierarchy(richLabel.gameObject) + " prefab: " + ui.name, LoggerFile.LF_DEFAULT);
                        continue;
                    }

                    string atlasPath = GetAtlasPath(atlas.name);

                    UIResConfig.UIResRef uiRes = new UIResConfig.UIResRef();
                    uiRes.altlasPath = atlasPath;
                    uiRes.richLabel = richLabel;
                    richLabel.atlas = null;
                    // Only rich label entries set refType; sprite and popup entries keep the
                    // default.
                    uiRes.refType = UIResConfig.RefType.RichLabel;
                    uiConfig.RefArray.Add(uiRes);
				}
			}
		}

		private string GetAtlasPath(string atlasname)
		{
			// The atlas name fills both slots, e.g. "Common" becomes
			// "Interface&Atlas&Common&Common".
			string altlasPath = string.Format(ALTAS_NAME_PATH, atlasname);
			return altlasPath;
		}
		#endregion


		internal bool HasAsset(string assetname)
		{
			string fullName = BelraVexFileUtil.GetResourcesLoadPathByName(assetname);
			// Loads without adding anything to either cache.
			UnityEngine.Object retobj = UnityEngine.Resources.Load(fullName, typeof(UnityEngine.Object));
			return retobj != null;

		}

		internal void Release()
		{
			if (null != mEditLoadMan)
			{
				SyraTixObjectUtil.Destroy(mEditLoadMan, false);
			}
			mDicFileObject.Clear();
			mDicFilePath.Clear();
		}
	}

}
