using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skins page: a skin is chosen; an unlocked one can be worn, a locked one unlocked when the
/// host has what its config asks (the items, or the equipment worn). The server's answers
/// (UEGSCmdHost, UEGSCmdIvtr) refresh the page.
/// </summary>
public class DlgSkin : DlgPanel
{
    public DlgButton _wearBtn;
    public DlgButton _unlockBtn;

    // the skin chosen, 0 for none
    private uint mSkinId;

    public override void OnInit()
    {
        base.OnInit();
        if (_wearBtn != null)
        {
            _wearBtn.SetOnClickCallback(OnWearClick);
        }
        if (_unlockBtn != null)
        {
            _unlockBtn.SetOnClickCallback(OnUnlockClick);
        }
    }

    public uint SelectedSkin
    {
        get { return mSkinId; }
    }

    /// <summary>
    /// The host's equipment changed (skins unlocked by equipment may follow).
    /// </summary>
    public void Refresh()
    {
        UpdateView();
    }

    public void SelectSkin(uint skinID)
    {
        mSkinId = skinID;
        UpdateView();
    }

    /// <summary>
    /// Wear for an unlocked skin the host does not wear; unlock for a locked one.
    /// </summary>
    public void UpdateView()
    {
        UEHostUserSkin man = UEGlobal.GetUserSkin();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        bool unlocked = man != null && mSkinId != 0 && man.IsSkinUnlock(mSkinId);
        if (_wearBtn != null)
        {
            _wearBtn.Show(unlocked && (host == null || host.SkinID != mSkinId));
        }
        if (_unlockBtn != null)
        {
            _unlockBtn.Show(mSkinId != 0 && !unlocked);
        }
    }

    private void OnWearClick()
    {
        UEHostUserSkin man = UEGlobal.GetUserSkin();
        if (man == null || !man.IsSkinUnlock(mSkinId))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SKIN_NOT_UNLOCK"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.SwitchSkin(mSkinId);
    }

    private void OnUnlockClick()
    {
        UEHostUserSkin man = UEGlobal.GetUserSkin();
        if (man == null || man.GetConfig(mSkinId) == null || man.IsSkinUnlock(mSkinId))
        {
            return;
        }
        if (!man.DoHaveAllItems(mSkinId))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SKIN_UNLOCK_LACK"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.UnlockSkin(mSkinId);
    }
}
