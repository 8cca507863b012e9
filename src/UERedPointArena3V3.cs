/*
 * Time-limited red point that marks the active ARENA_3V3 activity buttons while the arena
 * manager's ArenaTimeOpen(false) returns true. It stays hidden when UEGlobal.IsLimited returns
 * true for arena3v3_limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class UERedPointArena3V3 : UERedPointBase
{
    public UERedPointArena3V3()
    {
    }

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> lst = UIDataUtil.GetLstRedPointLevel();
        int Lv = UEGlobal.GetHostPlayerLevel();
        // Only row 0 of the table is consulted; a null or empty table skips the limit check
        // entirely.
        if (lst != null && lst.Count > 0 && UEGlobal.IsLimited(lst[0].arena3v3_limit))
        {
            return false;
        }

        UEArenaMan arenaMan = UEGlobal.GetArenaMan();
        if (arenaMan != null && arenaMan.ArenaTimeOpen(false))
        {
            return true;
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        UEActivityMan actMan = UEGlobal.GetActivityMan();
        if (actMan != null)
        {
            List<DlgButton> pointBtns = actMan.GetActiveRedPoint(ACTIVITY_TYPE.ARENA_3V3);
            for (int i = 0; i < pointBtns.Count; ++i)
            {
                AddBtn(pointBtns[i]);
            }
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.TimeLimit;
    }
}
