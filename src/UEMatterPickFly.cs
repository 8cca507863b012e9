using System;
using BelraVex;
using UnityEngine;

/// <summary>
/// A picked matter flying to its picker: the fly effect, then the hit effect where it lands.
/// </summary>
public class UEMatterPickFly
{
    private long mPickerId;
    private UEEffect mFlyEffect;
    private string mHitEffectPath;

    public UEMatterPickFly(long pickerId, UEEffect flyEffect, string hitEffectPath)
    {
        mPickerId = pickerId;
        mFlyEffect = flyEffect;
        mHitEffectPath = hitEffectPath;
    }

    // money picked, shown when it lands
    public int MoneyAmount { get; set; }

    /// <summary>
    /// True when the flight ended.
    /// </summary>
    public bool Tick(uint deltime)
    {
        UEObject picker = UEGlobal.GetObject(mPickerId);
        if (mFlyEffect == null || picker == null)
            return true;

        // the effect flies at its speed toward the picker's chest
        Vector3 target = picker.GetPos() + Vector3.up * kChestHeight;
        Vector3 d = target - mFlyEffect.Position;
        float step = kFlySpeed * deltime * 0.001f;
        if (d.magnitude > step)
        {
            mFlyEffect.Position = mFlyEffect.Position + d.normalized * step;
            return false;
        }

        // it landed: the hit effect plays there
        mFlyEffect.Position = target;
        if (!string.IsNullOrEmpty(mHitEffectPath))
        {
            BelraVex.EffectParam param = new BelraVex.EffectParam();
            param.Name = mHitEffectPath;
            param.Position = target;
            UEGlobal.AddSceneEffect(param);
        }
        return true;
    }

    /// <summary>
    /// The fly effect is gone.
    /// </summary>
    public void Release()
    {
        if (mFlyEffect != null)
        {
            mFlyEffect.Destroy();
            mFlyEffect = null;
        }
    }

    // metres a second the effect flies, and the height it flies to above the picker's feet
    private const float kFlySpeed = 12f;
    private const float kChestHeight = 1f;
}
