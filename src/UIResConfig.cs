/*
 * Binds fonts and atlases from BelraVexRoot.ResMgr to UI widgets when asked. Load on the component
 * calls Load on each UIResRef. That call rewrites stored paths, fetches the resources
 * synchronously and assigns them to whichever of label, sprite, popList and richLabel are set.
 * OnDestroy releases each reference's assets through ReleaseAsset and then empties the list. Atlas
 * paths always go through GetAtlasPathByLanguage, which prefers a localized variant when one
 * exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public class UIResConfig : MonoBehaviour
{
    [Serializable]
    public class UIResRef
    {
        public UIResConfig.RefType refType;
        public UILabel label;
        public UISprite sprite;
        public UITexture texture;
		public UIPopupList popList;
        public DlgRichLabel richLabel;

        public String fontPath;
        public String altlasPath;

        public void Load()
        {
            // A path containing "Assets&Resources&" is converted to a Resources load path, then
            // put back into the '&'-separated form. The field is overwritten, so later loads and
            // releases use the converted path.
            if (!string.IsNullOrEmpty(fontPath) && fontPath.Contains("Assets&Resources&"))
            {
                fontPath = BelraVexFileUtil.GetResourcesLoadPathByName(fontPath);
                fontPath = fontPath.Replace("/", "&");
            }

            if (!string.IsNullOrEmpty(altlasPath) && altlasPath.Contains("Assets&Resources&"))
            {
                // The conversion runs on the language-resolved atlas path, not on altlasPath
                // directly.
                altlasPath = BelraVexFileUtil.GetResourcesLoadPathByName(GetAtlasPathByLanguage());
                altlasPath = altlasPath.Replace("/", "&");
            }

            if (null != label)
            {
                UnityEngine.Object fontRes = BelraVexRoot.ResMgr.GetAsset(fontPath) as UnityEngine.Object;
                if (null == fontRes)
                {
                    UELogMan.LogError("load font error : fontpath: " + fontPath + " gameobj:" + label.name, LoggerFile.LF_DEFAULT);
                }
                else
                {
                    // For DynamicFontLabel the loaded object is assigned as-is. For any other
                    // refType it is taken as a prefab, and its UIFont component becomes the bitmap
                    // font.
                    if (refType == RefType.DynamicFontLabel)
                    {
                        label.ambigiousFont = fontRes;
                    }
                    else
                    {
                        GameObject go = fontRes as GameObject;
                        if (null != go)
                        {
                            label.bitmapFont = go.GetComponent<UIFont>();
                        }
                    }
                }
            }

            if (null != sprite)
            {
                // 读取prefab
                GameObject go = BelraVexRoot.ResMgr.GetAsset(GetAtlasPathByLanguage()) as GameObject;
                if (go == null)
                {
                    UELogMan.LogError("load sprite error : spritepath: " + GetAtlasPathByLanguage() + " gameobj:" + sprite.name, LoggerFile.LF_DEFAULT);
                }
                else
                {
                    sprite.atlas = go.GetComponent<UIAtlas>();
                }
            }

			if (null != popList)
			{
				UnityEngine.Object fontRes = BelraVexRoot.ResMgr.GetAsset(fontPath) as UnityEngine.Object;
				if (null == fontRes)
				{
					UELogMan.LogError("load poplist error : fontpath: " + fontPath + " gameobj:" + popList.name, LoggerFile.LF_DEFAULT);
				}
				else
				{
					if (refType == RefType.DynamicFontLabel)
					{
						popList.ambigiousFont = fontRes;
					}
					else
					{
						GameObject go = fontRes as GameObject;
						if (null != go)
						{
							popList.bitmapFont = go.GetComponent<UIFont>();
						}
					}
				}
                // A popup list takes both a font and an atlas, so ReleaseAsset releases both paths
                // for it.
                GameObject go2 = BelraVexRoot.ResMgr.GetAsset(GetAtlasPathByLanguage()) as GameObject;
                if (go2 == null)
                {
                    UELogMan.LogError("load font error : fontpath: " + GetAtlasPathByLanguage() + " gameobj:" + popList.name, LoggerFile.LF_DEFAULT);
                }
                else
                {
                    popList.atlas = go2.GetComponent<UIAtlas>();
                }
			}

            if (null != richLabel)
            {
                GameObject go = BelraVexRoot.ResMgr.GetAsset(GetAtlasPathByLanguage()) as GameObject;
                if (go == null)
                {
                    UELogMan.LogError("load richLabel error : fontpath: " + GetAtlasPathByLanguage() + " gameobj:" + richLabel.name, LoggerFile.LF_DEFAULT);
                }
                else
                {
                    richLabel.atlas = go.GetComponent<UIAtlas>();
                }
            }
        }

        /// <summary>
        /// Each branch undoes the matching branch of Load. The release call is made whenever the
        /// widget field is set, even if the load had failed.
        /// </summary>
        public void ReleaseAsset()
        {
            if (null != label)
            {
                BelraVexRoot.ResMgr.ReleaseAsset(fontPath, false);
                if (refType == RefType.DynamicFontLabel)
                {
                    label.ambigiousFont = null;
                }
                else
                {
                    label.bitmapFont = null;
                }
            }

            if (null != sprite)
            {
                // The atlas path is resolved again here, so the path released is whichever one the
                // current language and asset availability select.
                BelraVexRoot.ResMgr.ReleaseAsset(GetAtlasPathByLanguage(), false);
                sprite.atlas = null;
            }

            if (null != popList)
            {
                BelraVexRoot.ResMgr.ReleaseAsset(fontPath, false);
                BelraVexRoot.ResMgr.ReleaseAsset(GetAtlasPathByLanguage(), false);
                if (refType == RefType.DynamicFontLabel)
                {
                    popList.ambigiousFont = null;
                }
                else
                {
                    popList.bitmapFont = null;
                }
                popList.atlas = null;
            }

            if (null != richLabel)
            {
                BelraVexRoot.ResMgr.ReleaseAsset(GetAtlasPathByLanguage(), false);
                richLabel.atlas = null;
            }
        }

        /// <summary>
        /// 获取根据语言生成的图集名字
        /// </summary>
        /// <returns></returns>
        public string GetAtlasPathByLanguage()
        {
            // In a single-language setup altlasPath is returned unchanged. Otherwise UELanguage
            // maps it to a localized path, which is used only if ResMgr reports that asset exists.
            if (!UEDistrictConf.IsMultiLanguage())
            {
                return altlasPath;
            }

            string localizeFilePath = UELanguage.Get().GetLocalizeFilePath(altlasPath);
            if (BelraVexRoot.ResMgr.HasAsset(localizeFilePath))
            {
                return localizeFilePath;
            }
            else
            {
                return altlasPath;
            }
        }
    }

    public enum RefType
    {
        DynamicFontLabel = 0,
        BMFontLabel = 1,
        Sprite = 2,
        Texture = 3,
        PopupList = 4,
        RichLabel = 5,
    }

    [SerializeField]
    public List<UIResRef> RefArray;

    /// <summary>
    /// A new component starts with an empty, non-null list; serialized data can replace it.
    /// </summary>
    public UIResConfig()
    {
        RefArray = new List<UIResRef>();
    }

    public void Load()
    {
        if (null == RefArray || 0 == RefArray.Count)
            return;

        for (int i = 0; i < RefArray.Count; ++i)
        {
            RefArray[i].Load();
        }
    }

    void OnDestroy()
    {
        if (null == RefArray || 0 == RefArray.Count)
            return;

        // If ResMgr is already gone, nothing is released, but the list is still cleared.
        if (null != BelraVexRoot.ResMgr)
        {
            for (int i = 0; i < RefArray.Count; ++i)
            {
                RefArray[i].ReleaseAsset();
            }
        }

        RefArray.Clear();
    }
}
