using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The servant collection page: the active servants' list beside the summon slots; a servant
/// recalled from a slot flies back into the list (and a summoned one the other way).
/// </summary>
public class DlgServantCollection : DlgPanel
{
    public DlgScrollView AllItemsView;
    public DlgServantCell TweenCell;
    public float TweenPosTime = 1.0f;

    /// <summary>
    /// Flies a copy of the servant from a summon slot (index) to its list cell (toIndex), or the
    /// other way when summoning; one flight at a time.
    /// </summary>
    public void PlayTweenCell(int index, object arg1, bool arg2)
    {
        int toIndex = arg1 is int ? (int)arg1 : -1;
        DlgServantSummonSlot summonSlot = GetDialog<DlgServantSummonSlot>();
        if (TweenCell == null || TweenCell.IsShow() || AllItemsView == null || summonSlot == null || summonSlot.ServantFightView == null)
        {
            return;
        }
        DlgServantCell listCell = AllItemsView.GetCell(arg2 ? index : toIndex) as DlgServantCell;
        DlgServantCell slotCell = summonSlot.ServantFightView.GetCell(arg2 ? toIndex : index) as DlgServantCell;
        DlgServantCell fromCell = arg2 ? listCell : slotCell;
        DlgServantCell toCell = arg2 ? slotCell : listCell;
        if (fromCell == null || toCell == null)
        {
            return;
        }
        TweenCell.Init(fromCell.Item, false);
        TweenCell.Show();
        UIChangePosition tweenPosition = UEMonoTools.GetOrAddComponent<UIChangePosition>(TweenCell.gameObject);
        tweenPosition.Reset();
        tweenPosition.isLocal = false;
        tweenPosition.fromPostion = fromCell.GetCenterPos();
        tweenPosition.toPostion = toCell.GetCenterPos();
        tweenPosition.target = TweenCell.transform;
        tweenPosition.totalTime = TweenPosTime;
        tweenPosition.delay = 0;
        tweenPosition.changeDirection = UIChangeBase.ChangeDirection.Forward;
        tweenPosition.eventReceiver = gameObject;
        tweenPosition.callWhenFinished = "OnChangeStoped";
        tweenPosition.StartToChange();
    }

    // the flight ended: the copy hides
    private void OnChangeStoped()
    {
        if (TweenCell != null)
        {
            TweenCell.Hide();
        }
    }
}
