using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skins page: the host's skins of the tab chosen, costumes (unlocked by the equipment worn)
/// or fashions (unlocked by items), locked ones grey; a skin is chosen from the list; an unlocked
/// one can be worn, a locked one unlocked when the host has what its config asks. The server's
/// answers (UEGSCmdHost, UEGSCmdIvtr) refresh the page.
/// </summary>
public class DlgSkin : DlgPanel
{
    public DlgTabView _typeTab;
    public DlgScrollView _skinView;
    public UILabel _nameLabel;
    public DlgButton _wearBtn;
    public DlgButton _unlockBtn;

    // the skin chosen, 0 for none
    private uint mSkinId;
    private UEHostUserSkin.SKINTYPE mType = UEHostUserSkin.SKINTYPE.SKIN;
    private List<UIDataSkin> mSkins = new List<UIDataSkin>();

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
        if (_typeTab != null)
        {
            string[] tabs = new string[(int)UEHostUserSkin.SKINTYPE.ALL];
            for (int i = 0; i < tabs.Length; ++i)
            {
                tabs[i] = UEGlobal.GetString("SKIN_TYPE_TAB" + (i + 1));
            }
            _typeTab.Init(tabs, OnSelectType);
            _typeTab.UpdateView(0);
        }
    }

    /// <summary>
    /// The host's equipment changed (skins unlocked by equipment may follow).
    /// </summary>
    public void Refresh()
    {
        UpdateView();
    }

    /// <summary>
    /// Chooses the skin, on the tab of its kind.
    /// </summary>
    public void SelectSkin(uint skinID)
    {
        mSkinId = skinID;
        UEHostUserSkin.SKINTYPE type = GetSkinType(skinID);
        if (type != mType && _typeTab != null)
        {
            mType = type;
            _typeTab.SelectCell((int)type, false);
        }
        RefreshList(true);
    }

    // costumes are unlocked by equipment, fashions by items
    private UEHostUserSkin.SKINTYPE GetSkinType(uint skinID)
    {
        UEHostUserSkin man = UEGlobal.GetUserSkin();
        SKIN_CONFIG config = man != null ? man.GetConfig(skinID) : null;
        if (config != null && config.unlock_type != (int)UEHostUserSkin.UNLOCK_TYPE.EQUIP_UNLOCK)
        {
            return UEHostUserSkin.SKINTYPE.FASHION;
        }
        return UEHostUserSkin.SKINTYPE.SKIN;
    }

    private void OnSelectType(DlgGridCell cell, int index)
    {
        mType = (UEHostUserSkin.SKINTYPE)index;
        RefreshList(false);
    }

    // the host's skins of the tab; the chosen one stays chosen when it is there (or when kept),
    // else the first
    private void RefreshList(bool keepChosen)
    {
        UEHostUserSkin man = UEGlobal.GetUserSkin();
        List<UIDataSkin> skins = man != null ? man.GetHostSkins() : null;
        mSkins = new List<UIDataSkin>();
        int selected = -1;
        for (int i = 0; skins != null && i < skins.Count; i++)
        {
            if (GetSkinType(skins[i].tid) == mType)
            {
                if (skins[i].tid == mSkinId)
                {
                    selected = mSkins.Count;
                }
                mSkins.Add(skins[i]);
            }
        }
        if (selected < 0 && !keepChosen)
        {
            mSkinId = mSkins.Count > 0 ? mSkins[0].tid : 0;
            selected = mSkins.Count > 0 ? 0 : -1;
        }
        if (_skinView != null)
        {
            _skinView.Init(mSkins.Count, OnCreateSkinCell, OnSelectSkinCell);
            _skinView.UpdateView(selected);
        }
        UpdateView();
    }

    private void OnCreateSkinCell(DlgGridCell cell, int index)
    {
        UEHostUserSkin man = UEGlobal.GetUserSkin();
        cell.SetGray(man == null || !man.IsSkinUnlock(mSkins[index].tid));
    }

    private void OnSelectSkinCell(DlgGridCell cell, int index)
    {
        mSkinId = mSkins[index].tid;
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
        if (_nameLabel != null)
        {
            UIDataSkin data = man != null && mSkinId != 0 ? man.GetSkinData(mSkinId) : null;
            _nameLabel.text = data != null ? data.name : string.Empty;
        }
        for (int i = 0; _skinView != null && i < mSkins.Count; i++)
        {
            DlgGridCell cell = _skinView.GetCell(i);
            if (cell != null)
            {
                OnCreateSkinCell(cell, i);
            }
        }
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
