/*
 * Hides a renderer until the textures listed in TextureArray are loaded through
 * BelraVexRoot.ResMgr and set on its materials. Start and StartLoad find the renderer, disable it,
 * clear each entry's Loaded flag and request every path, with OnLoadTexture as the callback. Each
 * callback sets the texture on every shared material that matches an entry and marks that entry.
 * Once all entries are marked, it re-enables the renderer and invokes IsLoaded. OnDestroy sets
 * mDestroy so that later callbacks are ignored, then releases each path's pending callback or the
 * asset itself.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using BelraVex;
using System.Reflection;

[ObfuscationAttribute(Exclude = true)]
public class UETextureConfig : MonoBehaviour
{
    [SerializeField]
    public List<MaterialTextureArray> TextureArray;
    /// <summary>
    /// mPs holds the first renderer that SetRenderInfo finds.
    /// </summary>
    private Renderer mPs;
    private bool mDestroy = false;

    public Action IsLoaded = null;
    public void Start()
    {
        if (null == TextureArray || 0 == TextureArray.Count)
            return;

        SetRenderInfo();

        // The renderer stays hidden until IsAllLoaded passes inside OnLoadTexture.
        SetRenderEnable(false);

        for (int i = 0; i < TextureArray.Count; ++i)
        {
            // All flags are reset before any request, so IsAllLoaded only counts this round of
            // loads.
            TextureArray[i].Loaded = false;
        }

        for (int i = 0; i < TextureArray.Count; ++i)
        {
            // OnLoadTexture compares its name argument against TexturePathName to find which
            // entries this texture belongs to.
            BelraVexRoot.ResMgr.GetAsset(TextureArray[i].TexturePathName, OnLoadTexture, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
        }
    }

    // 支持在运行时加载
    public void StartLoad(LOAD_ASYNC async)
    {
        if (null == TextureArray || 0 == TextureArray.Count)
            return;

        SetRenderInfo();

        SetRenderEnable(false);

        for (int i = 0; i < TextureArray.Count; ++i)
        {
            TextureArray[i].Loaded = false;
        }

        for (int i = 0; i < TextureArray.Count; ++i)
        {
            // The caller picks the load mode here; Start always uses ASYNC.
            BelraVexRoot.ResMgr.GetAsset(TextureArray[i].TexturePathName, OnLoadTexture, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, async);
        }
    }

    public void Clone(UETextureConfig conf)
    {
        if (null == conf) return;
        // Only the list is new; its MaterialTextureArray entries are the same objects conf holds,
        // so Loaded flags set through one component show up in the other.
        TextureArray = new List<MaterialTextureArray>(conf.TextureArray);
    }
    protected void SetRenderInfo()
    {
        // Checks a particle system, a mesh, a trail and a skinned mesh renderer, in that order,
        // and the first one found wins. If none is found, mPs keeps its previous value, and
        // SetRenderEnable logs an error when that value is null.
        ParticleSystem ps = gameObject.GetComponent<ParticleSystem>();
        if (null != ps)
        {
            mPs = ps.GetComponent<Renderer>();
            return;
        }

        MeshRenderer meshRender = gameObject.GetComponent<MeshRenderer>();
        if (null != meshRender)
        {
            mPs = meshRender;
            return;
        }

        TrailRenderer trailRender = gameObject.GetComponent<TrailRenderer>();
        if (null != trailRender)
        {
            mPs = trailRender;
            return;
        }

        SkinnedMeshRenderer skinRender = gameObject.GetComponent<SkinnedMeshRenderer>();
        if (null != skinRender)
        {
            mPs = skinRender;
            return;
        }

    }

    public void SetRenderEnable(bool enable)
    {
        if (null != mPs)
        {
            mPs.enabled = enable;
        }
        else
        {
            UELogMan.LogError("set render enable error :" + gameObject.name, LoggerFile.LF_DEFAULT);
        }
    }
    public void OnDestroy()
    {
        mDestroy = true;

        if (null == TextureArray || 0 == TextureArray.Count)
            return;

        if (null != BelraVexRoot.ResMgr)
        {
            for (int i = 0; i < TextureArray.Count; ++i)
            {
                // When ReleaseAssetCallback returns false, the asset itself is released instead.
                if (false == BelraVexRoot.ResMgr.ReleaseAssetCallback(TextureArray[i].TexturePathName, OnLoadTexture))
                {
                    BelraVexRoot.ResMgr.ReleaseAsset(TextureArray[i].TexturePathName, false);
                }
            }
        }

        TextureArray.Clear();
        TextureArray = null;

        IsLoaded = null;
    }

    private void OnLoadTexture(string name, object obj)
    {
        Texture2D tex = obj as Texture2D;
        // Results that arrive after OnDestroy are dropped; mDestroy is set there before the lists
        // are cleared.
        if (null == obj || mDestroy || null == gameObject)
        {
            return;
        }

        if (null != mPs && null != mPs.sharedMaterials)
        {
            for (int i = 0; i < mPs.sharedMaterials.Length; ++i)
            {
                Material mat = mPs.sharedMaterials[i];
                if (null == mat)
                {
                    continue;
                }
                // Material names are matched by substring, so a name such as "Foo (Instance)"
                // still matches an entry whose MaterialName is "Foo".
                MaterialTextureArray materialTexture = GetMaterialTextureArray(mat.name, name);
                if (null == materialTexture)
                {
                    UELogMan.LogError("get mat error by mat name: " + mat.name + " texname: " + name, LoggerFile.LF_DEFAULT);
                    continue;
                }

                if (!mat.HasProperty(materialTexture.TextureName))
                {
                    UELogMan.LogError("mat not has property by mat name: " + mat.name + " texname: " + name, LoggerFile.LF_DEFAULT);
                    continue;
                }

                mat.SetTexture(materialTexture.TextureName, tex);
                // An entry is marked only after a successful assignment. An entry whose material
                // is missing or lacks the property is never marked, so the renderer stays hidden.
                materialTexture.Loaded = true;
            }
        }

        if (IsAllLoaded())
        {
            SetRenderEnable(true);

            if (null != IsLoaded) IsLoaded();
        }
    }

    /// <summary>
    /// An empty list counts as all loaded.
    /// </summary>
    public bool IsAllLoaded()
    {
        for (int i = 0; i < TextureArray.Count; ++i)
        {
            if (false == TextureArray[i].Loaded)
            {
                return false;
            }
        }
        return true;
    }

    private MaterialTextureArray GetMaterialTextureArray(string matname, string texturepathname)
    {
        for (int i = 0; i < TextureArray.Count; ++i)
        {
            if (matname.Contains(TextureArray[i].MaterialName) && TextureArray[i].TexturePathName.Equals(texturepathname))
            {
                return TextureArray[i];
            }
        }
        return null;
    }

    private string GetTextureName(string texturepathname)
    {
        if (null == TextureArray)
        {
            return null;
        }
        for (int i = 0; i < TextureArray.Count; ++i)
        {
            if (TextureArray[i].TexturePathName.Equals(texturepathname))
            {
                return TextureArray[i].TextureName;
            }
        }
        return null;
    }
}
