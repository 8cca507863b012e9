using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player model wearing one skin (the cultivate page's skin preview): built for the host's
/// profession, in the skin and gender asked for, without weapon.
/// </summary>
public class DlgSkinDemoPlayer : DlgDemoPlayer
{
    private uint mSkinId;
    private int mGender = -1;

    public void SetSkinId(uint skinId, float scale, float yoff)
    {
        SetScale(scale);
        SetOffset(new Vector3(0f, yoff, 0f));
        if (mDemoPlayer != null && skinId == mSkinId)
        {
            return;
        }
        mSkinId = skinId;
        LoadDemoPlayer();
    }

    public void ChangeGender(int gender)
    {
        if (mDemoPlayer != null && gender == mGender)
        {
            return;
        }
        mGender = gender;
        LoadDemoPlayer();
    }

    /// <summary>
    /// A new model for the current skin and gender (the host's gender until one is given), in
    /// place of the shown one; nothing when UI models may not be loaded.
    /// </summary>
    private void LoadDemoPlayer()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || !UEGlobal.CanLoadUIModel(UEConfig.UIModelID.PLAYER_SKIN))
        {
            return;
        }
        if (mDemoPlayer != null)
        {
            if (mEntity != null)
            {
                Release();
                mEntity = null;
            }
            mDemoPlayer.Release();
            mDemoPlayer = null;
        }
        DemoPlayerInfo info = new DemoPlayerInfo();
        info.gender = mGender >= 0 ? mGender : host.Gender;
        info.profession = host.Profession;
        info.skinId = mSkinId;
        mDemoPlayer = new UEDemoPlayer(info);
        if (mDemoPlayer.PlayerEntity != null)
        {
            Init(mDemoPlayer.PlayerEntity, true);
            // shown by DlgDemoObject once loaded
            mDemoPlayer.PlayerEntity.Visible = false;
        }
    }
}
