using System;
using System.Collections.Generic;

/// <summary>
/// The activities of the activity dialogs, built from the ActivityInfo UI data, and their "new"
/// red points (activities opened by the host's last level-up that the player has not looked at).
/// </summary>
public class UEActivityMan
{
    private List<UEActivity> mActivities = new List<UEActivity>();

    /// <summary>Activity id -> still marked new, for normal and for PVP activities.</summary>
    public Dictionary<int, bool> RedPointActivity = new Dictionary<int, bool>();
    public Dictionary<int, bool> RedPointPVPActivity = new Dictionary<int, bool>();

    public UEActivityMan()
    {
        // UEHostTask makes its own manager to look up trace ids, without Init.
        Load();
    }

    public bool Init()
    {
        Load();
        return true;
    }

    private void Load()
    {
        mActivities.Clear();
        UIDataMan dataMan = UEGlobal.GetUIDataMan();
        Dictionary<int, UIDataBase> dic = dataMan != null ? dataMan.GetDataDic(UIDataType.ActivityInfo) : null;
        if (dic == null)
        {
            return;
        }
        foreach (KeyValuePair<int, UIDataBase> kv in dic)
        {
            UIDataActivityInfo info = kv.Value as UIDataActivityInfo;
            if (info != null)
            {
                mActivities.Add(new UEActivity(info));
            }
        }
    }

    public UEActivity GetActivity(int id)
    {
        for (int i = 0; i < mActivities.Count; i++)
        {
            if (mActivities[i].ActivityID == id)
            {
                return mActivities[i];
            }
        }
        return null;
    }

    public UEActivity GetActivityByType(ACTIVITY_TYPE type)
    {
        for (int i = 0; i < mActivities.Count; i++)
        {
            if (mActivities[i].GetOpenType() == type)
            {
                return mActivities[i];
            }
        }
        return null;
    }

    /// <summary>The activities of a dialog tab, highest show priority first.</summary>
    public List<UEActivity> GetActivitysByParentType(ACTIVITY_PARENT_TYPE parentType)
    {
        List<UEActivity> lst = new List<UEActivity>();
        for (int i = 0; i < mActivities.Count; i++)
        {
            if (mActivities[i].GetParentType() == parentType)
            {
                lst.Add(mActivities[i]);
            }
        }
        lst.Sort((a, b) => b.GetShowPriorty().CompareTo(a.GetShowPriorty()));
        return lst;
    }

    /// <summary>Ids of the activities of that tab whose open level lies in (oldLevel, newLevel].</summary>
    public List<int> GetNewOpen(int oldLevel, int newLevel, ACTIVITY_PARENT_TYPE parentType)
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < mActivities.Count; i++)
        {
            UEActivity act = mActivities[i];
            int open = act.GetOpenLevel();
            if (act.GetParentType() == parentType && open > oldLevel && open <= newLevel)
            {
                ids.Add(act.ActivityID);
            }
        }
        return ids;
    }

    public void SetNewActivityRedPoint(List<int> ids)
    {
        for (int i = 0; i < ids.Count; i++)
        {
            RedPointActivity[ids[i]] = true;
        }
    }

    public void SetNewPVPActivityRedPoint(List<int> ids)
    {
        for (int i = 0; i < ids.Count; i++)
        {
            RedPointPVPActivity[ids[i]] = true;
        }
    }

    /// <summary>True when no activity of that tab is still marked new.</summary>
    public bool IsAllNewFalse(ACTIVITY_PARENT_TYPE parentType)
    {
        Dictionary<int, bool> dic = parentType == ACTIVITY_PARENT_TYPE.PVP ? RedPointPVPActivity : RedPointActivity;
        foreach (bool isNew in dic.Values)
        {
            if (isNew)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>The cells of the open activity dialog that show an activity of that type.</summary>
    public List<DlgButton> GetActiveRedPoint(ACTIVITY_TYPE type)
    {
        List<DlgButton> btns = new List<DlgButton>();
        DlgActivity dlg = UEGlobal.GetUIMan() != null ? UEGlobal.GetUIMan().GetDialog<DlgActivity>() : null;
        if (dlg == null || dlg.ActivityView == null)
        {
            return btns;
        }
        List<DlgGridCell> cells = dlg.ActivityView.GetCellList();
        for (int i = 0; i < cells.Count; i++)
        {
            DlgActivityCell cell = cells[i] as DlgActivityCell;
            if (cell != null && cell.GetActivity() != null && cell.GetActivity().GetOpenType() == type)
            {
                btns.Add(cell);
            }
        }
        return btns;
    }

    /// <summary>The task to trace for a task of an activity: the activity's task in use; 0 when the task is in none.</summary>
    public uint GetTraceID(uint taskID)
    {
        for (int i = 0; i < mActivities.Count; i++)
        {
            UEActivity act = mActivities[i];
            for (int j = 0; j < act.ArrRelateTasks.Length; j++)
            {
                if (act.ArrRelateTasks[j] != null && act.ArrRelateTasks[j].Contains(taskID))
                {
                    return act.GetNowUseID(j);
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Opens the window of an activity the player chose in an activity list: the battle and PVP
    /// activities their own windows, the time-limited activity its panel, every other activity its
    /// detail panel.
    /// </summary>
    public void OpenByActivity(UEActivity activity)
    {
        if (activity == null)
            return;
        UIManager uiMan = UEGlobal.GetUIMan();
        switch (activity.GetOpenType())
        {
            case ACTIVITY_TYPE.ACTIVITY_BATTLE:
            case ACTIVITY_TYPE.ACTIVITY_CHAOS_BATTLE:
                DlgActivityBattle battle = uiMan.OpenDialog<DlgActivityBattle>(false);
                if (battle != null)
                {
                    battle.SetCurTaskData(activity);
                }
                return;
            case ACTIVITY_TYPE.ARENA_OFFLINE:
                uiMan.OpenDialog<DlgArenaOffLine>(false);
                return;
            case ACTIVITY_TYPE.ARENA_3V3:
                uiMan.OpenDialog<DlgArena3V3>(false);
                return;
            case ACTIVITY_TYPE.CAMP_BATTLE:
                uiMan.OpenDialog<DlgCampInfo>(false);
                return;
            case ACTIVITY_TYPE.CHAOS_BATTLE:
                uiMan.OpenDialog<DlgChaosBattle>(false);
                return;
            case ACTIVITY_TYPE.ACTIVITY_CHAOSMAZE:
                uiMan.OpenDialog<DlgChaosMaze>(false);
                return;
            case ACTIVITY_TYPE.ACTIVITY_PLAYERTRANSFORM:
                uiMan.OpenDialog<DlgPlayerTransform>(false);
                return;
        }
        if (activity.ActivityID == UEActivity.GetLimitTimeActivityID())
        {
            uiMan.OpenDialog<DlgActivityTimeLimit>(false);
            return;
        }
        DlgActivityInfo info = uiMan.OpenDialog<DlgActivityInfo>(false);
        if (info != null)
        {
            info.SetActivity(activity);
        }
    }
}
