/*
 * Flashes the target's existing materials instead of replacing them. SetMaterial records each
 * active renderer's sharedMaterials in mOldMatDic, Update drives their _flash value from 1 toward
 * 0 over TotalTime, and RecoverMaterial sets _flash back to 0 and clears the record. Because
 * sharedMaterials are the shared assets, every renderer using the same material shows the same
 * flash.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BelraVex
{
public class UEMaterialHighLight : UEMaterial
{
	public Vector4 FlashColor = new Vector4(0.5f, 0.5f, 0.5f, 1.0f);

	protected float mPercent = 1f;

	public UEMaterialHighLight()
	{
		mMaterialType = UEMaterialType.HighLight;
	}

	public override bool Begin(MaterialParam param)
	{
		if (param == null)
        {
            return false;
        }

        // Rate per second of effect time. For example, a TotalTime of 0.5 gives 2, so _flash
        // reaches 0 after half a second.
        mPercent = 1f / param.TotalTime;

        return base.Begin(param);
	}

	protected override void SetMaterial(string shaderName)
	{
        // Having replacement materials already, or having no target object, disables the effect.
        if (mNewMatDic.Count > 0 || null == mParam.MatObj)
        {
            mEnable = false;
            return;
        }

        List<Renderer> ls = GetActiveRender();
        if (ls == null)
        {
            mEnable = false;
            return;
        }
        for (int i = 0; i < ls.Count; ++i)
        {
            Renderer render = ls[i];
            Material[] mats = null;
            // A renderer that is already recorded keeps its first entry, so repeated calls add no
            // duplicates.
            if (!mOldMatDic.TryGetValue(render, out mats))
            {
                mOldMatDic.Add(render, render.sharedMaterials);
            }
        }
        // Sets the flag that lets RecoverMaterial run its reset.
        mMatSeted = true;
	}

    /// <summary>
    /// 将材质属性"_flash"从1变到0
    /// </summary>
	public override void Update()
	{
		base.Update();

        if (Enable && CanPlay)
        {
            // Example: a rate of 2 and mTime 0.25 give 0.5, and 1 − 0.5 = 0.5 is written.
            float percent = mTime * mPercent;
            SetProperty(1f - percent);
        }
    }

	protected override void RecoverMaterial()
	{
        // Runs once for each SetMaterial. The flag is cleared before any work, so a second call
        // returns at once.
        if (!mMatSeted)
        {
            return;
        }
        mMatSeted = false;

        if(mOldMatDic == null)
        {
            return;
        }
        Dictionary<Renderer, Material[]>.Enumerator it = mOldMatDic.GetEnumerator();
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
                if (mats[i].HasProperty("_flash"))
                {
                    mats[i].SetFloat("_flash", 0f);
                }
            }
        }
        // Clearing the record lets the next SetMaterial record the renderers again.
        mOldMatDic.Clear();
        OnSetMaterialRecoverFinished();
	}

    protected void SetProperty(float power)
    {
        if (mOldMatDic.Count <= 0)
        {
            return;
        }

        Dictionary<Renderer, Material[]>.Enumerator it = mOldMatDic.GetEnumerator();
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
                if (mats[i].HasProperty("_flash"))
                {
                    mats[i].SetFloat("_flash", power);
                }
            }
        }
    }
}
}
