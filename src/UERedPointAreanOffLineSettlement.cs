/*
 * Time-limited red point that marks the active ARENA_OFFLINE activity buttons during the
 * server-time window 20:50 to 20:59. It stays hidden when UEGlobal.IsLimited returns true for
 * arena_offLine_limit.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UERedPointAreanOffLineSettlement : UERedPointBase
{
	public UERedPointAreanOffLineSettlement()
	{
	}

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> lst = UIDataUtil.GetLstRedPointLevel();
        int Lv = UEGlobal.GetHostPlayerLevel();
        if (lst != null && lst.Count > 0 && UEGlobal.IsLimited(lst[0].arena_offLine_limit))
        {
            return false;
        }

        // Uses server time: 20:50 and 20:59 both show the point, while 20:49 and 21:00 do not.
        DateTime date = UETimeUtil.GetServDateTime();
        if (date.Hour == 20 && date.Minute >= 50 && date.Minute <= 59)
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
            List<DlgButton> pointBtns = actMan.GetActiveRedPoint(ACTIVITY_TYPE.ARENA_OFFLINE);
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
