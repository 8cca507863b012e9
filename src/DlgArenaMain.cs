using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The PvP window (the main menu's PvP button): one tab a PvP page, each its own dialog, as
/// DlgActivityMain does: 3v3, the ladder, the battle (the battle activity's page), chaos war and
/// the camp battle.
/// </summary>
public class DlgArenaMain : DlgPanel
{
    public enum ArenaTab
    {
        Arena3V3 = 0,
        Ladder = 1,
        Battle = 2,
        ChaosWar = 3,
        Camp = 4,

        Count = 5,
    }

    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs = new DlgPanel[(int)ArenaTab.Count];

    public override void OnPostInit()
    {
        base.OnPostInit();
        // tab names ARENA_MAIN_TAB1 .. ARENA_MAIN_TAB5, one an ArenaTab
        string[] names = new string[(int)ArenaTab.Count];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = UEGlobal.GetString("ARENA_MAIN_TAB" + (i + 1));
        }
        if (_gridViewTab != null)
        {
            _gridViewTab.Init(names, OnSelectTab);
            _gridViewTab.UpdateView(0);
        }
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        SelectTab((ArenaTab)index);
    }

    /// <summary>
    /// Opens the page of the tab and closes the others.
    /// </summary>
    public void SelectTab(ArenaTab tab)
    {
        int index = (int)tab;
        if (index < 0 || index >= mChildDlgs.Length)
        {
            return;
        }
        for (int i = 0; i < mChildDlgs.Length; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }
        UIManager uiMan = UEGlobal.GetUIMan();
        switch (tab)
        {
            case ArenaTab.Arena3V3:
                mChildDlgs[index] = uiMan.OpenDialog<DlgArena3V3>(false);
                break;
            case ArenaTab.Ladder:
                mChildDlgs[index] = uiMan.OpenDialog<DlgArenaOffLine>(false);
                break;
            case ArenaTab.Battle:
                DlgActivityBattle battle = uiMan.OpenDialog<DlgActivityBattle>(false);
                UEActivity activity = UEGlobal.GetActivityMan().GetActivityByType(ACTIVITY_TYPE.ACTIVITY_BATTLE);
                if (battle != null && activity != null)
                {
                    battle.SetCurTaskData(activity);
                }
                mChildDlgs[index] = battle;
                break;
            case ArenaTab.ChaosWar:
                mChildDlgs[index] = uiMan.OpenDialog<DlgChaosBattle>(false);
                break;
            case ArenaTab.Camp:
                mChildDlgs[index] = uiMan.OpenDialog<DlgCampInfo>(false);
                break;
        }
    }

    public override void OnClose()
    {
        for (int i = 0; i < mChildDlgs.Length; i++)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }
        base.OnClose();
    }
}
