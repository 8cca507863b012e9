using System;
using BelraVex;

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
        throw new NotImplementedException();
    }

    public void Release()
    {
        throw new NotImplementedException();
    }
}
