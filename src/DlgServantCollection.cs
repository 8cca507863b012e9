using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The servant collection page: every servant (a click shows its details, where it is activated,
/// upgraded and refined) beside the summon slots, and the button to the summon list; a servant
/// recalled from a slot flies back into the list (and a summoned one the other way).
/// </summary>
public class DlgServantCollection : DlgPanel
{
    public DlgScrollView AllItemsView;
    public DlgButton SummonBtn;
    public DlgServantCell TweenCell;
    public float TweenPosTime = 1.0f;

    private List<UEHostServant.ServantItem> mServantItems = new List<UEHostServant.ServantItem>();

    public override void OnInit()
    {
        base.OnInit();
        if (SummonBtn != null)
        {
            SummonBtn.SetOnClickCallback(SummonBtnOnClick);
        }
        if (TweenCell != null)
        {
            TweenCell.Hide();
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UEHostServant hostServant = UEGlobal.GetHostServant();
        if (hostServant != null)
        {
            hostServant.SortItemList(hostServant.CurSortType, true);
        }
        UpdateView();
    }

    public void UpdateView()
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();
        mServantItems = hostServant != null ? hostServant.LstServantItem : new List<UEHostServant.ServantItem>();
        if (AllItemsView != null)
        {
            AllItemsView.Init(mServantItems.Count, OnCreateItemCell, OnSelectItemCell);
            AllItemsView.UpdateView(-1);
        }
        DlgServantSummonSlot summonSlot = GetDialog<DlgServantSummonSlot>();
        if (summonSlot != null)
        {
            summonSlot.Show();
            // a click on a slot recalls its servant: the slots are drawn with none selected
            summonSlot.ServantFightView.UnSelectCell();
            summonSlot.UpdateView();
        }
    }

    private void OnCreateItemCell(DlgGridCell cell, int index)
    {
        DlgServantCell servantCell = cell as DlgServantCell;
        if (servantCell != null)
        {
            servantCell.Init(mServantItems[index], false);
        }
    }

    private void OnSelectItemCell(DlgGridCell cell, int index)
    {
        DlgServantInfo info = UEGlobal.GetUIMan().OpenDialog<DlgServantInfo>(false);
        if (info != null)
        {
            info.UpdateView(mServantItems[index], true);
        }
    }

    private void SummonBtnOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgServantSummon>(false);
    }

    /// <summary>
    /// Flies a copy of the servant from a summon slot (index) to its list cell (toIndex), or the
    /// other way when summoning; one flight at a time.
    /// </summary>
    public void PlayTweenCell(int index, object toIndexObj, bool isSummon)
    {
        int toIndex = toIndexObj is int ? (int)toIndexObj : -1;
        DlgServantSummonSlot summonSlot = GetDialog<DlgServantSummonSlot>();
        if (TweenCell == null || TweenCell.IsShow() || AllItemsView == null || summonSlot == null || summonSlot.ServantFightView == null)
        {
            return;
        }
        DlgServantCell listCell = AllItemsView.GetCell(isSummon ? index : toIndex) as DlgServantCell;
        DlgServantCell slotCell = summonSlot.ServantFightView.GetCell(isSummon ? toIndex : index) as DlgServantCell;
        DlgServantCell fromCell = isSummon ? listCell : slotCell;
        DlgServantCell toCell = isSummon ? slotCell : listCell;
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
