/*
 * Tab bar that switches between the flash dialog and a common cultivate dialog opened for flash
 * storage. OnPostInit builds one localized title per tab and selects tab 0, which opens the first
 * child. Choosing a tab closes the other tracked children and the servant info dialog, opens the
 * chosen one, and stores it so Close can shut it along with the bar. OperateCall lets outside code
 * pick a tab by index string.
 */
using UnityEngine;

public class DlgFlashSecondTitle : DlgPanel
{
    public DlgTabView GridViewTab;
    public enum FlashTab : int
    {
        FLASH = 0,
        FLASHCOMMONCULTIVATE,
        COUNT,
    }

    private DlgPanel[] mChildDlgs = null;

    public override void OnPostInit()
    {
        base.OnPostInit();

        // Title keys are numbered from 1: with COUNT at 2 they are FLASH_SECOND_TAB1 and
        // FLASH_SECOND_TAB2.
        string[] tabs = new string[(int)FlashTab.COUNT];
        for (int i = 0; i < tabs.Length; ++i)
            tabs[i] = UEGlobal.GetString("FLASH_SECOND_TAB" + (i + 1));

        mChildDlgs = new DlgPanel[(int)FlashTab.COUNT];

        this.GridViewTab.NotSelectIfIndexSame = true;
        this.GridViewTab.Init(tabs, OnSelectTab);
        this.GridViewTab.UpdateView(0);
    }

    public void OnSelectTab(DlgGridCell item, int index)
    {
        // Before OnPostInit runs, the child array does not exist yet, so selection does nothing.
        if (mChildDlgs == null)
            return;

        for (int i = 0; i < (int)FlashTab.COUNT; ++i)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }

        // 更换弹出框时关闭觉醒界面
        UEGlobal.GetUIMan().CloseDialog<DlgServantInfo>();

        // The opened dialog replaces whatever was stored for this tab.
        if (index == (int)FlashTab.FLASH)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgFlash>();
        }
        else if (index == (int)FlashTab.FLASHCOMMONCULTIVATE)
        {
            DlgCommonCultivate dialog = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();
            if (dialog != null)
            {
                dialog.Init(UECommonCultivateDef.CultivateStorageType.FLASH, 0); 
            }
            mChildDlgs[index] = dialog;
        }
    }

    public DlgGridCell GetFlashTab()
    {
        if (this.GridViewTab != null)
            return this.GridViewTab.GetCell((int)FlashTab.FLASH);
        return null;
    }

    public DlgGridCell GetFlashCommonCultivateTab()
    {
        if (this.GridViewTab != null)
            return this.GridViewTab.GetCell((int)FlashTab.FLASHCOMMONCULTIVATE);
        return null;
    }

    public override void Close()
    {
        base.Close();

        for (int i = 0; i < (int)FlashTab.COUNT; i++)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // int.Parse throws on text that is not a number; numbers outside the tab range are
        // ignored.
        int index = int.Parse(str);
        if (index >= (int)FlashTab.FLASH && index < (int)FlashTab.COUNT)
        {
            this.GridViewTab.UpdateView(index);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        this.mChildDlgs = null;
    }
}
