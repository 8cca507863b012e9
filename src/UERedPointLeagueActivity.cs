/*
 * Shows a time-limited point for the league activity when the host belongs to a league and one of
 * the activity's first two child tasks is ready to take or still being worked on. Buttons do not
 * come from fixed dialogs; the activity manager supplies the list for the LEAGUE_ACTIVITY type.
 */
using System.Collections.Generic;
using System;

public class UERedPointLeagueActivity : UERedPointBase
{
	public UERedPointLeagueActivity() : base() { }

    public override bool CanShow()
    {
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostPlayer().GetLeague() != null)
        {
            UEHostTask host_task = UEGlobal.GetHostTaskMan();
            if (host_task == null)
            {
                return false;
            }

            UETaskMan task_man = UEGlobal.GetTaskMan();
            if (task_man == null)
            {
                return false;
            }

            // Without an activity manager the method falls through to false.
            if (UEGlobal.GetActivityMan() != null)
            {
                UEActivity activity = UEGlobal.GetActivityMan().GetActivity(UEActivity.GetLeagueActivityID());
                if (activity == null)
                {
                    return false;
                }

                List<uint> lst_child_task = activity.GetRelateChildTasks();
                // Math.Min caps the scan at two tasks: with 5 child tasks only indices 0 and 1 are
                // read, with 1 only index 0, and with none the loop is skipped.
                for (int i = 0, size = Math.Min(2, lst_child_task.Count); i < size; ++i)
                {
                    UEHostTask.TaskState state = host_task.GetTaskState(lst_child_task[i]);

                    if (state == UEHostTask.TaskState.NotSelf_Acceptable ||
                        state == UEHostTask.TaskState.OnSelf_CannotGetPrize_CanTracing)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        UEActivityMan man = UEGlobal.GetActivityMan();
        if (man != null)
        {
            List<DlgButton> lst_btn = man.GetActiveRedPoint(ACTIVITY_TYPE.LEAGUE_ACTIVITY);
            for (int i = 0; i < lst_btn.Count; ++i)
            {
                AddBtn(lst_btn[i]);
            }
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.TimeLimit;
    }
}
