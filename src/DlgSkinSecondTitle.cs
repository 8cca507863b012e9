/*
 * Second-level skin dialog with two tabs: the skin list and the skin cultivation page. Selecting a
 * tab closes the child dialog of the other tab and opens the one for the index. The cultivation
 * dialog is given the SKIN storage type right after it opens. Open children are tracked in
 * mChildDlgs by SkinTab and are closed along with this dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skin pages of the appearance dialog: the skins (DlgSkin) and their cultivation
/// (DlgCommonCultivate of the skin storage).
/// </summary>
public class DlgSkinSecondTitle : DlgPanel
{
    public enum SkinTab
    {
        SKIN = 0,
        SKINCOMMONCULTIVATE = 1,
        COUNT = 2,
    }

    public DlgTabView GridViewTab;

    private DlgPanel[] mChildDlgs = new DlgPanel[(int)SkinTab.COUNT];

    public override void OnPostInit()
    {
        base.OnPostInit();
        // COUNT sizes the array, so the keys SKIN_SECOND_TAB1 and SKIN_SECOND_TAB2 are looked up.
        string[] tabs = new string[(int)SkinTab.COUNT];
        for (int i = 0; i < tabs.Length; ++i)
        {
            tabs[i] = UEGlobal.GetString("SKIN_SECOND_TAB" + (i + 1));
        }
        if (GridViewTab != null)
        {
            GridViewTab.Init(tabs, OnSelectTab);
            GridViewTab.UpdateView(0);
        }
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        for (int i = 0; i < mChildDlgs.Length; ++i)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }
        if (index == (int)SkinTab.SKIN)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgSkin>();
        }
        else if (index == (int)SkinTab.SKINCOMMONCULTIVATE)
        {
            // Init runs only after OpenDialog returns. A null result is still stored, which leaves
            // the slot empty.
            DlgCommonCultivate dialog = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();
            if (dialog != null)
            {
                dialog.Init(UECommonCultivateDef.CultivateStorageType.SKIN, 0);
            }
            mChildDlgs[index] = dialog;
        }
    }

    /// <summary>
    /// Lets other code reach the cultivation tab cell. Returns null when there is no tab view.
    /// </summary>
    public DlgButton GetSkinCommonCultivateTab()
    {
        return GridViewTab != null ? GridViewTab.GetCell((int)SkinTab.SKINCOMMONCULTIVATE) : null;
    }

    public override void Close()
    {
        base.Close();
        // Children close after this dialog, and their slots are cleared.
        for (int i = 0; i < mChildDlgs.Length; ++i)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }
    }
}
