/*
 * Hosts a welfare that groups several child welfares. On activity init it takes the child list
 * and, for each child, opens the child's award panel if the player qualifies or its buy panel if
 * not. It first closes the other panel when the two panel names differ, then passes the child to
 * the panel it opened. Closing this panel closes the reference panels of the group welfare and of
 * every child.
 */
using System;
using System.Collections.Generic;

//******************************
// Filename:    DlgWelfareMultiWelfare.cs
// Date:        2015/11/08
// Summary:     福利界面:多福利类型界面
//******************************
public class DlgWelfareMultiWelfare : DlgWelfareBase
{
    /// <summary>
    /// Set by ChangeWelfareType only for the multi-welfare type; while it is null, OnInitActivity
    /// opens no child panels.
    /// </summary>
    private UEWelfareMultiWelfare mWelfareMultiWelfare;
    private List<UEWelfareBase> mWelfareLst;

    public override void OnInit()
    {
        base.OnInit();
    }

    protected override void OnInitActivity()
    {
        base.OnInitActivity();

        if(mWelfareMultiWelfare == null)
        { 
            return;
        }

        mWelfareLst = mWelfareMultiWelfare.GetWelfareLst();
        OpenRefPanel();

    }

    protected override void ChangeWelfareType()
    {
        if (mWelfare != null && mWelfare.GetWelfareType() == UEWelfare.WelfareType.WELFARE_MULTI_WELFARE)
        {
            mWelfareMultiWelfare = mWelfare as UEWelfareMultiWelfare;
        }
    }

    // 打开参考界面
    private void OpenRefPanel()
    {
        if(mWelfareLst == null)
        {
            return;
        }
        for (int i = 0; i < mWelfareLst.Count; ++i)
        {
            // Null children are skipped.
            if (mWelfareLst[i] == null)
            {
                continue;
            }
            DlgWelfareBase dlg = null;
            if (mWelfareLst[i].HasQualification())
            {
                // 如果两个界面是同一个,先关闭购买界面
                if (mWelfareLst[i].GetRefBuyPanelName() != mWelfareLst[i].GetRefAwardPanelName())
                {
                    UEGlobal.GetUIMan().CloseDialog(mWelfareLst[i].GetRefBuyPanelName());
                }
                dlg = OpenRefPanel(mWelfareLst[i].GetRefAwardPanelName());
            }
            else
            {
                // 如果两个界面是同一个,先关闭奖励界面
                if (mWelfareLst[i].GetRefBuyPanelName() != mWelfareLst[i].GetRefAwardPanelName())
                {
                    UEGlobal.GetUIMan().CloseDialog(mWelfareLst[i].GetRefAwardPanelName());
                }
                dlg = OpenRefPanel(mWelfareLst[i].GetRefBuyPanelName());
            }
            if(dlg != null)
            {
                // The opened panel shows this child's data, not the group's.
                dlg.InitActivity(mWelfareLst[i]);
            }
        }
    }

    /// <summary>
    /// Reuses a dialog that is already shown and opens one only when it is missing or hidden.
    /// Returns null for an empty name, a dialog that can't be opened (both are logged), or a dialog
    /// that isn't a DlgWelfareBase.
    /// </summary>
    public static DlgWelfareBase OpenRefPanel(string panelName)
    {
        DlgWelfareBase dlgWelfare = null;
        if (!String.IsNullOrEmpty(panelName))
        {
            DlgPanel dlg = UEGlobal.GetUIMan().GetDialog(panelName);
            if(dlg == null || !dlg.IsShow())
            { 
                dlg = UEGlobal.GetUIMan().OpenDialog(panelName, false);
            }
            if (dlg != null)
            {
                dlgWelfare = dlg as DlgWelfareBase;
            }
            else
            {
                BelraVex.UELogMan.LogError("panel == null : " + panelName);
            }
        }
        else
        {
            BelraVex.UELogMan.LogError("OpenRefPanel Error: string.IsNullOrEmpty(panelName)");
        }

        return dlgWelfare;
    }

    /// <summary>
    /// Null or empty names are ignored.
    /// </summary>
    private void CloseRefPanel(string panelName)
    {
        if (!String.IsNullOrEmpty(panelName))
        {
            UEGlobal.GetUIMan().CloseDialog(panelName);
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        // Runs after the base close, so no child panel stays open once this one closes.
        CloseAllRefPanel();
    }


    /// <summary>
    /// mWelfareLst is filled only by a successful OnInitActivity; before that, only the group's own
    /// two panels are closed.
    /// </summary>
    public void CloseAllRefPanel()
    {
        if (mWelfare != null)
        {
            CloseRefPanel(mWelfare.GetRefAwardPanelName());
            CloseRefPanel(mWelfare.GetRefBuyPanelName());
            if(mWelfareLst != null)
            {
                for (int i = 0; i < mWelfareLst.Count; ++i)
                {
                    if (mWelfareLst[i] == null)
                    {
                        continue;
                    }
                    CloseRefPanel(mWelfareLst[i].GetRefAwardPanelName());
                    CloseRefPanel(mWelfareLst[i].GetRefBuyPanelName());
                }
            }
        }
    }

}
