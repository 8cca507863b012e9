/*
 * Drives a dissolve effect. Begin copies the DissolveParam settings and starts an asynchronous
 * load of the dissolve pattern texture. The base class then builds the dissolve material, and each
 * frame Update writes a 0-to-1 progress into _DissolvePower on every replacement material. The
 * pattern can arrive before or after the materials exist, so CreateMaterial applies whatever is
 * already loaded, and OnLoadTexture later pushes the texture onto mMaterial and every entry of
 * mDissolve's mNewMatDic. Disabling switches the target object off when Hide is set, and OnDestroy
 * releases the texture it requested.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BelraVex
{
public class UEMaterialDissolve : UEMaterial
{
    /// <summary>
    /// Asset path used both by the load in SetShaderNameByType and by the release in OnDestroy, so
    /// both act on the same resource entry.
    /// </summary>
    private const string DISSOLVE_TEX_PATH = "Texture&Dissolve&dissolvePatternUniform";

    protected Texture2D mDissolveTexture;
    public DissolveType DissolveType;
    public string DissolveTexture;
    public bool Hide = false;
    public bool AntiSolvent = false;
    protected float mTotalTime = 0f;
    /// <summary>
    /// Progress gained per second of effect time, the reciprocal of mTotalTime set in Begin.
    /// </summary>
    protected float mPercent = 1f;
    public Color DissolveColor = Color.red;

    public UEMaterialDissolve()
    {
        mShaderName = "shader&Geometry&MobileDissolveUnlit";
        mMaterialType = UEMaterialType.Dissolve;
    }

    public override bool Begin(MaterialParam param)
    {
        // Any other parameter type makes Begin fail before any field is changed or any texture is
        // requested.
        DissolveParam param1 = param as DissolveParam;
        if (param1 == null)
        {
            return false;
        }

        // The building variant replaces the shader name before base.Begin runs, so the base setup
        // sees the chosen shader.
        if (param1.isBuilding)
        {
            mShaderName = "shader&Geometry&MobileDissolveUnlitBuilding";
        }

        DissolveColor = param1.DissolveColor;
        this.DissolveType = param1.DissolveType;
        DissolveTexture = param1.DissolveTexture;
        Hide = param1.Hide;
        AntiSolvent = param1.AntiSolvent;
        mTotalTime = param1.TotalTime;
        // Example: TotalTime 2 gives a rate of 0.5 per second, so a full run covers power values
        // from 1 to 0.
        mPercent = 1f / mTotalTime;

        // Only starts the asynchronous pattern texture load; the callback may fire after
        // base.Begin has already created materials.
        SetShaderNameByType();

        return base.Begin(param);
    }

    /// <summary>
    /// Uses whatever mDissolveTexture holds at this moment. The texture may arrive later through
    /// OnLoadTexture, and that callback then applies it to the materials.
    /// </summary>
    protected override bool CreateMaterial(string shaderName)
    {
        base.CreateMaterial(shaderName);

        if (null != mMaterial)
        {
            // Each property is checked first, so shaders without it are left untouched.
            if (mMaterial.HasProperty("_DissolveEmissionColor"))
            {
                mMaterial.SetColor("_DissolveEmissionColor", DissolveColor);
            }
            if (mMaterial.HasProperty("_DissolveTex"))
            {
                mMaterial.SetTexture("_DissolveTex", mDissolveTexture);
            }
        }

        return true;
    }

    protected override void OnDisabled()
    {
        // With Hide set, the target object is deactivated before the base class handles disabling.
        if (mParam.MatObj != null && Hide)
        {
            mParam.MatObj.SetActive(false);
        }

        base.OnDisabled();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Releases the pattern asset requested in SetShaderNameByType and drops the local
        // reference.
        BelraVexRoot.ResMgrImp.ReleaseAsset(DISSOLVE_TEX_PATH, false);
        mDissolveTexture = null;
    }

    public override void Update()
    {
        base.Update();

        if (Enable && null != mMaterial && CanPlay)
        {
            float time = mTime;
            // By default the power runs down from 1 to 0 as mTime grows, and AntiSolvent runs it
            // up instead. Example: TotalTime 2 and mTime 0.5 give (2 − 0.5) × 0.5 = 0.75, or 0.5 ×
            // 0.5 = 0.25 with AntiSolvent.
            if (!AntiSolvent)
            {
                time = mTotalTime - time;
            }
            SetMaterialPower(time * mPercent);
        }
    }

    protected void SetMaterialPower(float power)
    {
        // Nothing is written until replacement materials have been recorded in mNewMatDic.
        if (mNewMatDic.Count <= 0)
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
                if (null == mats[i])
                {
                    continue;
                }
                if (mats[i].HasProperty("_DissolvePower"))
                {
                    mats[i].SetFloat("_DissolvePower", power);
                }
            }
        }
    }

    protected void SetShaderNameByType()
    {
        string texName = DISSOLVE_TEX_PATH;
        BelraVexRoot.ResMgr.GetAsset(texName, OnLoadTexture, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
    }

    protected void OnLoadTexture(string name, object obj)
    {
        mDissolveTexture = obj as Texture2D;
        // A missing or non-Texture2D result disables the effect rather than letting it dissolve
        // without a pattern.
        if (null == mDissolveTexture)
        {
            UELogMan.LogError("Load Dissolve Texture error!", LoggerFile.LF_DEFAULT);
            Enable = false;
            return;
        }

        if (null != mMaterial && mMaterial.HasProperty("_DissolveTex"))
        {
            mMaterial.SetTexture("_DissolveTex", mDissolveTexture);
        }
        if (mNewMatDic == null)
        {
            return;
        }
        // Materials created before the load finished are patched here, so every replacement
        // material ends up with the pattern.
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
                if (null != mats[i] && mats[i].HasProperty("_DissolveTex"))
                {
                    mats[i].SetTexture("_DissolveTex", mDissolveTexture);
                }
            }
        }
    }
}
}
