/*
 * Fades a target through the _Factor shader value over the effect's total time. FadeParam carries
 * the direction, the peak value Full, and whether the target is hidden at the end. Begin and Play
 * both call InitFade to set the starting value. Update then writes time × rate, or Full minus that
 * for a fade-out, into every replacement material. FadeParam also stores IsFadeIn and Hide in the
 * binary stream and decides whether and how the entity is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BelraVex
{
public class FadeParam : MaterialParam
{
    public bool IsFadeIn = true;
    public bool Hide = false;
    public float Full = 1f;
    public bool InfluenceChild = true;

	public FadeParam(UEEntity entity) : base(entity)
	{
	}

    public override bool Load(UEBinaryFile fs, uint version)
    {
        if (!base.Load(fs, version))
        {
            return false;
        }

        // These fields follow the base fields in the same order Save writes them. Full and
        // InfluenceChild are not stored, so they keep their defaults after Load.
        IsFadeIn = fs.Reader.ReadBoolean();
        Hide = fs.Reader.ReadBoolean();

        return true;
    }

    public override bool Save(UEBinaryFile fs)
    {
        if (!base.Save(fs))
        {
            return false;
        }

        fs.Writer.Write(IsFadeIn);
        fs.Writer.Write(Hide);

        return true;
    }

    public override bool CanHideEntity()
    {
        // Hide forces true; otherwise the base rule decides.
        if (Hide)
        {
            return true;
        }
        return base.CanHideEntity();
    }

    public override void HideEntity()
    {
        if(!Hide)
        {
            return;
        }

        // The entity's visibility flag is preferred, and the raw object is deactivated only when
        // there is no entity.
        if (Entity != null)
        {
            Entity.Visible = false;
        }
        else if (null != MatObj)
        {
            MatObj.SetActive(false);
        }
    }
}

public class UEMaterialFade : UEMaterial
{
    protected bool mIsFadeIn;
    protected bool Hide = false;
    protected float mPercent = 1f;
    protected bool mInfluenceChild = true;
    protected float mFull = 1f;

    public UEMaterialFade()
	{
		mShaderName = "shader&UEShader&Transparent&Skin_rgb_fade";
		mMaterialType = UEMaterialType.Fade;
	}

    public override bool Begin(MaterialParam param)
    {
        // Base setup must succeed before the fade values are read.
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
            mFull = param1.Full;
            // A fade-in makes the entity visible up front, since its factor starts at 0.
            if (param1.Entity != null && mIsFadeIn)
            {
                param1.Entity.Visible = true;
            }

			// Example: Full 1 over a TotalTime of 2 gives a rate of 0.5 per second.
			mPercent = mFull / param.TotalTime;

            InitFade();
        }
        else
        {
            // A parameter of another type disables the effect, but Begin still reports success.
            Enable = false;
        }

        return true;
    }

    public override void Play()
    {
        base.Play();

        // Re-applies the starting value, so a replay begins from 0 or Full instead of the last
        // written factor.
        InitFade();
    }

    public override void Update()
    {
        base.Update();

        if (Enable && null != mMaterial && CanPlay)
        {
			// Example: Full 1, rate 0.5 and mTime 0.5 give 0.25 for a fade-in, or 0.75 for a fade-out.
			float percent = mTime * mPercent;
            if (!mIsFadeIn)
            {
				percent = mFull - percent;
            }
            SetMaterialPower(percent);
        }
    }
		
    protected void SetMaterialPower(float power)
	{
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
				if (mats[i] == null)
				{
					continue;
				}
				// Unlike the dissolve power, _Factor is written without a HasProperty check.
				mats[i].SetFloat("_Factor", power);
			}
		}
	}

    protected void InitFade()
    {
        // Does nothing while CanPlay is false; Play calls it again later.
        if (!CanPlay)
        {
            return;
        }
        if (mIsFadeIn)
        {
            SetMaterialPower(0);
        }
        else
        {
            SetMaterialPower(mFull);
        }
    }
}
}
