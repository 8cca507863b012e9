using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues the quick actions the game offers and shows them one at a time in DlgQuickAction.
/// </summary>
public class UEQuickActionMan
{
    public enum ActionType
    {
        NEW_EQUIP,
        UNLOCK_SKIN,
        UPGRADE_ADVENTURE,
        ACTIVE_FLASH,
        MOUNT_UNLOCK,
        MOUNT_TIME_LIMIT_ACTIVE,
    }

    List<UEQuickActionBase> mActions = new List<UEQuickActionBase>();
    UEQuickActionBase mCurAction;
    bool mPaused;

    UEQuickActionBase CreateAction(ActionType type)
    {
        switch (type)
        {
            case ActionType.NEW_EQUIP:
                return new UEQuickNewEquip(this);
            case ActionType.UNLOCK_SKIN:
                return new UEQuickUnlockSkin(this);
            case ActionType.UPGRADE_ADVENTURE:
                return new UEQuickUpgradeAdventure(this);
            case ActionType.MOUNT_UNLOCK:
            case ActionType.MOUNT_TIME_LIMIT_ACTIVE:
                return new UEQuickMountAction(type, this);
            default:
                throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Queues an action for the data (an id or slot); an action with the same type and id already
    /// queued or shown is not added twice.
    /// </summary>
    public void AddNewAction(ActionType type, object data)
    {
        UEQuickActionBase action = CreateAction(type);
        action.SetData(data);
        if (IsSame(mCurAction, action))
        {
            return;
        }
        for (int i = 0; i < mActions.Count; i++)
        {
            if (IsSame(mActions[i], action))
            {
                return;
            }
        }
        mActions.Add(action);
    }

    static bool IsSame(UEQuickActionBase a, UEQuickActionBase b)
    {
        return a != null && b != null && a.type == b.type && a.GetID() == b.GetID();
    }

    /// <summary>
    /// Shows the next queued action that may still be shown, when none is shown.
    /// </summary>
    public void Tick(uint deltime)
    {
        if (mCurAction != null || mActions.Count == 0)
        {
            return;
        }
        while (mActions.Count > 0)
        {
            UEQuickActionBase action = mActions[0];
            mActions.RemoveAt(0);
            if (action.CanShow())
            {
                mCurAction = action;
                DlgQuickAction dlg = UEGlobal.GetUIMan().OpenDialog<DlgQuickAction>();
                if (dlg != null)
                {
                    dlg.Init(action);
                }
                return;
            }
        }
    }

    /// <summary>
    /// Ends the shown action, running it first when doAction is set (its button was pressed).
    /// </summary>
    public void FinishCurAction(bool doAction)
    {
        UEQuickActionBase action = mCurAction;
        mCurAction = null;
        mPaused = false;
        UEGlobal.GetUIMan().CloseDialog<DlgQuickAction>();
        if (doAction && action != null)
        {
            action.DoAction();
        }
    }

    /// <summary>
    /// Drops every action of a type; the shown one is closed unfinished.
    /// </summary>
    public void StopCurAction(ActionType type)
    {
        mActions.RemoveAll(a => a.type == type);
        if (mCurAction != null && mCurAction.type == type)
        {
            FinishCurAction(false);
        }
    }

    public void PauseCounter(bool pause)
    {
        mPaused = pause;
    }
}
