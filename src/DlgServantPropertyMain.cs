/*
 * Hosts a four-tab servant window in which each tab opens its own dialog. OnPostInit builds the
 * tab bar from localized names. It then selects the collection tab when a servant can be activated
 * or upgraded, and the main tab otherwise. OnSelectTab closes the other tabs' dialogs, opens the
 * chosen one and records it in mChildDlgs. Close shuts every recorded child plus the info and exp
 * stone dialogs, and OperateCall lets a numeric string pick a tab.
 */
using UnityEngine;

public class DlgServantPropertyMain : DlgPanel
{
    /// <summary>
    /// These values are the tab indexes used by the tab view and by mChildDlgs. They must stay
    /// within 0..TAB_COUNT-1 and follow the order of the SERVANT_PROPERTY_TAB strings.
    /// </summary>
    public enum ServantTab
    {
        MAIN = 0,
        COLLECT = 1,
        EQUIP = 2,
        SHAPE = 3,
    }

    public void ShowMain()
    {
        _gridViewTab.SelectCell((int)ServantTab.MAIN, true);
    }

    public void ShowEquip()
    {
        _gridViewTab.SelectCell((int)ServantTab.EQUIP, true);
    }

    public void ShowShape()
    {
        _gridViewTab.SelectCell((int)ServantTab.SHAPE, true);
    }

    public void ShowCollect()
    {
        _gridViewTab.SelectCell((int)ServantTab.COLLECT, true);
    }

    public const int TAB_COUNT = 4;

    public DlgTabView _gridViewTab;

    public DlgButton HelpBtn;

    /// <summary>
    /// Holds one slot per tab, storing the dialog last opened for that tab. A null slot means the
    /// tab has not been opened, or the equip tab was refused.
    /// </summary>
    DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();

        if (HelpBtn != null)
        {
            HelpBtn.SetOnClickCallback(HelpBtnOnClick);
        }

        string[] names = new string[TAB_COUNT];
        for (int i = 0; i < names.Length; ++i)
        {
            // The string keys are 1-based: tab 0 reads SERVANT_PROPERTY_TAB1 and tab 3 reads
            // SERVANT_PROPERTY_TAB4.
            names[i] = UEGlobal.GetString("SERVANT_PROPERTY_TAB" + (i + 1));
        }

        // This array must be allocated before the tab view is set up and a tab is selected below,
        // because OnSelectTab writes into it and returns early while it is null.
        mChildDlgs = new DlgPanel[TAB_COUNT];

        _gridViewTab.NotSelectIfIndexSame = true;
        _gridViewTab.Init(names, OnSelectTab);
        _gridViewTab.UpdateView();

        if (UEServantUitl.CheckCanActiveServant() || UEServantUitl.CheckCanUpgradeServant())
        {
            ShowCollect();
        }
        else
        {
            ShowMain();
        }
    }

    void HelpBtnOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgServantHelp>();
    }

    public void OnSelectTab(DlgGridCell item, int index)
    {
        if (mChildDlgs == null)
        {
            return;
        }

        //全部都是切换的形式
        for (int i = 0; i < TAB_COUNT; ++i)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }

        // DlgServantInfo can be opened from the shape detail inside a tab, so it is closed on
        // every tab switch.
        UEGlobal.GetUIMan().CloseDialog<DlgServantInfo>();

        if (index == (int)ServantTab.MAIN)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgServantMain>();
        }
        else if (index == (int)ServantTab.COLLECT)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgServantCollection>();
        }
        else if (index == (int)ServantTab.EQUIP)
        {
            UEHostServant host = UEGlobal.GetHostServant();

            if (host == null)
            {
                return;
            }

            int summonedServantCount = host.GetCurSummonNum();

            // With no summoned servant, the equip tab shows an error notice and opens nothing. By
            // this point the other tabs' dialogs are already closed, and the equip slot keeps its
            // old value.
            if (summonedServantCount <= 0)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("NO_SUMMON_SERVANT"), DlgTipMan.MessageType.ERROR);
                return;
            }

            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgServantEquip>();
        }
        else if (index == (int)ServantTab.SHAPE)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgServantShape>();
        }
    }

    public DlgButton GetCollectTab()
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)ServantTab.COLLECT);
        }

        return null;
    }

    public DlgButton GetShapeTab()
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)ServantTab.SHAPE);
        }

        return null;
    }

    public DlgButton GetEquipTab()
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)ServantTab.EQUIP);
        }

        return null;
    }

    public DlgButton GetFirstTab()
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)ServantTab.MAIN);
        }

        return null;
    }

    public override void Close()
    {
        base.Close();

        for (int i = 0; i < TAB_COUNT; ++i)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }

        UEGlobal.GetUIMan().CloseDialog<DlgServantInfo>();
        UEGlobal.GetUIMan().CloseDialog<DlgServantExpStone>();
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        // int.Parse throws on a non-numeric string. An in-range value such as "2" refreshes the
        // tab view at the EQUIP index, and values outside 0..3 are ignored.
        int index = int.Parse(str);

        if (index < 0 || index >= TAB_COUNT)
        {
            return;
        }

        _gridViewTab.UpdateView(index);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        mChildDlgs = null;
    }
}
