/*
 * Applies a gold or silver monster skin. Begin reads IsSilver, and Play, OnEnabled and
 * ResetMaterial each request the matching matcap texture asynchronously with OnMatCapLoaded as the
 * callback. That callback writes the texture into _MatCap on every replacement material. OnDestroy
 * unregisters the callback and releases the same texture path, chosen again from mIsSilver.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BelraVex
{
public class UEMaterialRank : UEMaterial
{
    private const string silverTexPath = "Texture&TexForShader&monster_silver";
    private const string goldTexPath = "Texture&TexForShader&monster_gold";
    protected bool mIsSilver = false;

    public UEMaterialRank()
    {
        mShaderName = "shader&UEShader&Skin_Monster_GoldOrSilver";
        mMaterialType = UEMaterialType.GoldSilverRank;
    }

    public override void Play()
    {
        base.Play();

        string texName = string.Empty;
        if (mIsSilver)
        {
            texName = silverTexPath;
        }
        else
        {
            texName = goldTexPath;
        }
        BelraVexRoot.ResMgr.GetAsset(texName, OnMatCapLoaded, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
    }

    public override bool Begin(MaterialParam param)
    {
        // Read before base.Begin, so the flag is in place before any texture request picks its
        // path.
        mIsSilver = param.IsSilver;
        return base.Begin(param);
    }

    protected override void OnEnabled()
    {
        // Without a target object the effect is switched off. With one, materials are built only
        // when CanPlay holds.
        if (mParam.MatObj != null)
        {
            if (CanPlay)
            {
                // SetMaterial runs first, so mNewMatDic holds the new materials by the time the
                // texture is requested.
                SetMaterial(mShaderName);
                string texName = string.Empty;
                if (mIsSilver)
                {
                    texName = silverTexPath;
                }
                else
                {
                    texName = goldTexPath;
                }
                BelraVexRoot.ResMgr.GetAsset(texName, OnMatCapLoaded, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
            }
        }
        else
        {
            mEnable = false;
        }

    }

    public override bool ResetMaterial()
    {
        // A failed base reset skips the texture request and returns false.
        if (!base.ResetMaterial())
        {
            return false;
        }

        string texName = string.Empty;
        if (mIsSilver)
        {
            texName = silverTexPath;
        }
        else
        {
            texName = goldTexPath;
        }
        BelraVexRoot.ResMgr.GetAsset(texName, OnMatCapLoaded, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);

        return true;
    }

    private void OnMatCapLoaded(string resPath, object res)
    {
        // A null or non-Texture result is ignored silently, and the effect stays enabled.
        if(res == null)
        {
            return;
        }

        Texture texture = res as Texture;
        if(texture == null)
        {
            return;
        }

        Dictionary<Renderer, Material[]>.Enumerator it = mNewMatDic.GetEnumerator();
        while (it.MoveNext())
        {
            Material[] mats = it.Current.Value;
            if (mats == null)
            {
                continue;
            }
            for (int i = 0; i < mats.Length; ++i)
            {
                Material mat = mats[i];
                if (null == mat)
                {
                    continue;
                }
                // Only materials whose shader exposes _MatCap receive the texture.
                if (mat.HasProperty("_MatCap"))
                {
                    mat.SetTexture("_MatCap", texture);
                }
            }
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        string texName = string.Empty;
        if (mIsSilver)
        {
            texName = silverTexPath;
        }
        else
        {
            texName = goldTexPath;
        }
        // The callback is dropped and the asset released using the same path that mIsSilver picked
        // for every request; within this class, mIsSilver is set only in Begin.
        BelraVexRoot.ResMgr.ReleaseAssetCallback(texName, OnMatCapLoaded);
        BelraVexRoot.ResMgrImp.ReleaseAsset(texName, false);
    }
}
}
