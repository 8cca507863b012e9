using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One quick action offered to the player in DlgQuickAction (put on a new equipment, unlock a
/// skin ...): its data, whether it may still be shown, and what its button does.
/// </summary>
public abstract class UEQuickActionBase
{
    public UEQuickActionMan.ActionType type;
    protected UEQuickActionMan mQuickActionMan;

    public UEQuickActionBase(UEQuickActionMan.ActionType actionType, UEQuickActionMan quickActionMan)
    {
        type = actionType;
        mQuickActionMan = quickActionMan;
    }

    public abstract void SetData(object data);

    public abstract void DoAction();

    public abstract uint GetID();

    public virtual bool CanShow()
    {
        return true;
    }

    /// <summary>
    /// Fills the content object of the action's page; the base fills nothing, kinds of actions
    /// add their icons and labels.
    /// </summary>
    public virtual void SetContent(GameObject obj)
    {
    }
}
