/*
 * Fades the target by animating the _alpha value on its existing materials instead of building new
 * ones. SetMaterial records each active renderer's sharedMaterials in mOldMatDic, Begin and Play
 * set the start value through InitFade, and Update writes progress from 0 to 1 or from 1 to 0.
 * RecoverMaterial snaps _alpha to the end value before clearing the record. FadeParam supplies the
 * direction; its Full value is not read, so the range is always 0 to 1.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BelraVex
{
/// <summary>
/// 不使用材质的淡入淡出，用于循环播放的粒子换到新粒子系统的效果中，替换原来的UEMaterialFade
/// </summary>
public class UENoMaterialFade : UEMaterial
{
    protected bool mIsFadeIn;
    protected bool Hide = false;
    protected float mPercent = 1f;
    protected bool mInfluenceChild = true;

    /// <summary>
    /// Every read and write of the fade checks that the material has this property first.
    /// </summary>
    private const string FADE_PARAM_NAME = "_alpha";

    public UENoMaterialFade()
    {
        mMaterialType = UEMaterialType.NoMaterialFade;
    }

    public override bool Begin(MaterialParam param)
    {
        // Base setup must succeed first, and its failure is passed straight through.
        if (!base.Begin(param))
        {
            return false;
        }

        FadeParam param1 = param as FadeParam;
        if (param1 != null)
        {
            Hide = param1.Hide;
            mIsFadeIn = param1.IsFadeIn;
            mInfluenceChild = param1.InfluenceChild;

            // Example: a TotalTime of 2 gives 0.5 per second, so a full fade takes two seconds.
            mPercent = 1f / param.TotalTime;

            if (param1.Entity != null && mIsFadeIn)
            {
                param1.Entity.Visible = true;
            }
            InitFade();
        }
        else
        {
            // A parameter of another type disables the effect, yet Begin still returns true.
            Enable = false;
        }

        return true;
    }

    public override void Play()
    {
        base.Play();

        InitFade();
    }

    protected override void SetMaterial(string shaderName)
    {
        // Existing replacement materials or a missing target object disable the effect instead of
        // recording renderers.
        if (mNewMatDic.Count > 0 || null == mParam.MatObj)
        {
            mEnable = false;
            return;
        }

        System.Collections.Generic.List<Renderer> ls = GetActiveRender();
        if (ls == null)
        {
            mEnable = false;
            return;
        }
        for (int i = 0; i < ls.Count; ++i)
        {
            Renderer render = ls[i];
            Material[] mats = null;
            // Each renderer is recorded once. Its shared materials are the ones the fade writes
            // to, so other renderers using the same materials fade too.
            if (!mOldMatDic.TryGetValue(render, out mats))
            {
                mOldMatDic.Add(render, render.sharedMaterials);
            }
        }
        // Sets the flag RecoverMaterial needs; without it the end value is never written.
        mMatSeted = true;
    }

    protected override void RecoverMaterial()
    {
        if (!mMatSeted)
        {
            return;
        }
        mMatSeted = false;

        if (mOldMatDic == null)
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
                if (mats[i].HasProperty(FADE_PARAM_NAME))
                {
                    // Stopping early still leaves the final state: 1 after a fade-in, 0 after a
                    // fade-out.
                    float endValue = mIsFadeIn ? 1f : 0f;
                    mats[i].SetFloat(FADE_PARAM_NAME, endValue);
                }
            }
        }
        // Clearing the record allows a fresh SetMaterial on the next run.
        mOldMatDic.Clear();
        OnSetMaterialRecoverFinished();
    }

    /// <summary>
    /// 每帧更新淡入淡出的进度
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (Enable && CanPlay)
        {
            // Example: TotalTime 2 and mTime 0.5 give 0.25 for a fade-in, or 0.75 for a fade-out.
            float percent = mTime * mPercent;
            if (!mIsFadeIn)
            {
                percent = 1f - percent;
            }

            SetMaterialPower(percent);
        }
    }

    protected void SetMaterialPower(float power)
    {
        // Empty until SetMaterial has recorded renderers, so earlier calls do nothing.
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
                if (mats[i].HasProperty(FADE_PARAM_NAME))
                {
                    mats[i].SetFloat(FADE_PARAM_NAME, power);
                }
            }
        }
    }

    protected void InitFade()
    {
        // Skipped while CanPlay is false; Play calls it again.
        if (!CanPlay)
        {
            return;
        }

        if (mIsFadeIn)
        {
            SetMaterialPower(0f);
        }
        else
        {
            SetMaterialPower(1f);
        }
    }
}
}
