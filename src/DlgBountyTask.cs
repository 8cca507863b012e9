/*
 * Drives the bounty task panel. Refresh rebuilds the task list, fills the scroll view through
 * OnCreateScrollCell, and updates the finished summary and the refresh cost display; the server
 * callbacks call Refresh again. A refresh request must pass a cooldown, an all-complete check and
 * an item-or-cash check, then asks for confirmation when awards are pending or cash would be
 * spent. The useItem flag is set by the cost checks and read by JustSendRefreshMessage, so a check
 * must run before sending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgBountyTask : DlgPanel
{
    /// <summary>
    /// One task entry: fake entries come from the fake-task table with a background icon and a
    /// trace condition, while setting-table entries carry only the task id.
    /// </summary>
    public class InnerParam
    {
        public uint taskID;
        public string bgIcon;
        public bool isFake;
        public uint conditionTaskID;
    }

    public DlgScrollView _scrollView;
    public DlgButton _refreshBtn;

    public string itemIcon;
    public string bindCashIcon;
    public string cashIcon;

    public GameObject _unFinishedDesObj;
    public GameObject _finishedDesObj;
    public UILabel _unfinishedDes;
    public UISprite _requiredItemIcon;
    public UILabel _requiredCount;
    public DlgButton _helpBtn;

    /// <summary>
    /// True when the player holds the refresh item; set by UpdateRequiredItemUI and
    /// ClickForRefreshCallBack and read by JustSendRefreshMessage.
    /// </summary>
    private bool useItem;
    private List<InnerParam> _data = new List<InnerParam>();

    /// <summary>
    /// Refresh cooldown in milliseconds: Tick feeds elapsed time into it until IsFull, graying the
    /// button meanwhile, and refresh clicks are ignored until then.
    /// </summary>
    private UECounter _btnDisableCnt = new UECounter();

    public override void OnInit()
    {
        base.OnInit();
        // 1500 ms must pass after each sent refresh before the button works again.
        _btnDisableCnt.period = 1500;
        _btnDisableCnt.Reset(true);
        Refresh();
        // 注册帮助回调
        if (_helpBtn != null)
        {
            _helpBtn.SetOnClickCallback(HelpBtnCallBack);
        }
    }

    private void HelpBtnCallBack()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgBountyHelp>();
    }

    protected override void Tick()
    {
        base.Tick();

        // Frame time is converted to whole milliseconds for the counter; a 16.7 ms frame adds 16.
        uint interval = (uint)(UnityEngine.Time.deltaTime * 1000);
        if (_btnDisableCnt.IsFull())
        {
            _refreshBtn.SetGray(false);
        }
        else
        {
            _btnDisableCnt.IncCounter(interval);
            _refreshBtn.SetGray(true);
        }
    }

    private void RefreshMainUI()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null)
        {
            _finishedDesObj.SetActive(false);
            _unFinishedDesObj.SetActive(false);
            return;
        }
        // 跑酷玩法多个任务一起做，所以这里的处理有点特别
        int count = 0;
        // Counts completed tasks across the whole list, because these tasks are done together.
        for (int i = 0; i < _data.Count; i++)
        {
            if (hostTask.IsTaskComplete(_data[i].taskID))
            {
                count++;
            }
        }

        // An empty list also counts as finished, since 0 >= 0.
        if (count >= _data.Count)
        {
            _finishedDesObj.SetActive(true);
            _unFinishedDesObj.SetActive(false);
        }
        else
        {
            _finishedDesObj.SetActive(false);
            _unFinishedDesObj.SetActive(true);
            // Example: with 2 of 5 tasks complete, the format string is filled with 2.
            _unfinishedDes.text = string.Format(UEGlobal.GetString("BOUNTY_COMPLETE_COUNT"), count.ToString());
        }
    }

    public void Refresh()
    {
        // 实例化有3个来源：探险等级，greate id，setting 表
        _data.Clear();

        int curAdventureLv = UEGlobal.GetHostAdventureLv();
        List<UIDataBountyTaskFake> fakeData = UIDataUtil.GetLstBountyTaskFake();
        if (fakeData != null)
        {
            for (int i = 0; i < fakeData.Count; i++)
            {
                // Only fake tasks for the host's exact adventure level are used.
                if (fakeData[i].adventureLV == curAdventureLv)
                {
                    InnerParam param = new InnerParam();
                    param.taskID = (uint)fakeData[i].taskId;
                    param.isFake = true;
                    param.bgIcon = fakeData[i].bgIcon;
                    param.conditionTaskID = (uint)fakeData[i].traceCondition;
                    _data.Add(param);
                }
            }
        }

        // 当且仅当没有假任务的时候使用setting表的任务
        if (_data.Count < 1)
        {
            // 从setting表中实例化
            List<UIDataBountyTask> lstData = UIDataUtil.GetLstBountyTask();
            if (lstData != null)
            {
                for (int i = 0; i < lstData.Count; i++)
                {
                    InnerParam param = new InnerParam();
                    param.taskID = (uint)lstData[i].taskID;
                    param.isFake = false;
                    _data.Add(param);
                }
            }

            // The refresh button is offered only for setting-table tasks; fake tasks hide it.
            _refreshBtn.Show();
        }
        else
        {
            _refreshBtn.Hide();
        }

        // The cell count is taken after the list is built, and cells index into _data directly.
        _scrollView.Init(_data.Count, OnCreateScrollCell);
        _scrollView.UpdateView();

        RefreshMainUI();

        // 加载刷新按钮的回调
        _refreshBtn.SetOnClickCallback(ClickForRefreshCallBack);

        UpdateRequiredItemUI();
    }

    private void UpdateRequiredItemUI()
    {
        // Starts hidden and blank, which is what remains if the treasure manager or the config is
        // missing.
        _requiredItemIcon.alpha = 0;
        _requiredCount.text = string.Empty;

        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (hostTreasure == null)
        {
            return;
        }

        SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
        if (config == null)
        {
            return;
        }

        useItem = false;

        int userItemNum = 0;
        UEHostPackSet hostItem = UEGlobal.GetHostPackSet();
        if (hostItem != null)
        {
            userItemNum = hostItem.GetItemNum(config.refresh_bounty_task_tid);
            if (userItemNum > 0)
            {
                useItem = true;
            }
        }

        // 优先使用道具
        if (useItem)
        {
            UEUITools.SetSpriteName(_requiredItemIcon, itemIcon, UEUITools.SpriteSetType.None);
            _requiredItemIcon.alpha = 1;
            // The item path shows the single item a refresh uses against the owned count: owning 4
            // gives 1/4.
            _requiredCount.text = "1" + "/" + userItemNum.ToString();
        }
        else
        {
            long userCashNum = 0;
            // 绑砖优先
            if (hostTreasure.CheckBindCash(config.refresh_bounty_task_cash))
            {
                userCashNum = hostTreasure.BindCash;
                UEUITools.SetSpriteName(_requiredItemIcon, bindCashIcon, UEUITools.SpriteSetType.None);
                _requiredItemIcon.alpha = 1;
            }

            // 钻其次
            long totalCash = 0;
            // Cash is tried only when the bind cash branch did not set a positive balance.
            if (userCashNum < 1 && hostTreasure.CheckCash(config.refresh_bounty_task_cash, ref totalCash, false))
            {
                userCashNum = hostTreasure.Cash;
                UEUITools.SetSpriteName(_requiredItemIcon, cashIcon, UEUITools.SpriteSetType.None);
                _requiredItemIcon.alpha = 1;
            }

            // 不够的话显示绑砖
            if (userCashNum < 1)
            {
                // When neither currency passes its check, this falls back to the bind cash icon
                // and balance: a cost of 50 with 30 bind cash reads 50/30.
                userCashNum = hostTreasure.BindCash;
                UEUITools.SetSpriteName(_requiredItemIcon, bindCashIcon, UEUITools.SpriteSetType.None);
                _requiredItemIcon.alpha = 1;
            }

            // Cost comes first, then balance: a cost of 50 with 120 cash shown reads 50/120.
            _requiredCount.text = config.refresh_bounty_task_cash.ToString() + "/" + userCashNum.ToString();
        }
    }

    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        if (_data == null)
        {
            return;
        }

        DlgBountyTaskCell bountyTaskCell = item.GetComponent<DlgBountyTaskCell>();
        if (bountyTaskCell != null)
        {
            // Passes the entry and the two click handlers; the cell calls them back with its
            // InnerParam.
            bountyTaskCell.Init(index, _data[index], ClickForMoreInfoCallBack, ClickForGetAwardCallBack);
        }
    }

    private void ClickForMoreInfoCallBack(InnerParam bountyTask)
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null)
        {
            return;
        }
        // Marks the task for tracing, then closes every panel, and also closes the activity main
        // dialog if it can still be found.
        hostTask.SetTraceBountyTask(bountyTask.taskID);

        DlgPanel.CloseAll();

        // 如果自己在主界面的话，关闭自己
        DlgActivityMain toClose = UEGlobal.GetUIMan().GetDialog<DlgActivityMain>();
        if (toClose != null)
        {
            toClose.Close();
        }
    }

    private void ClickForGetAwardCallBack(InnerParam data)
    {
        // Sends the award request for this task's id only; the panel itself is not changed here.
        UEC2SCmd.UEGSC2STaskNotify((int)uegsc2s.UEGSC2STaskNotify.BountyTask, data.taskID);
    }

    private void ClickForRefreshCallBack()
    {
        // Clicks during the cooldown are dropped without any message.
        if (!_btnDisableCnt.IsFull())
        {
            return;
        }

        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null)
        {
            return;
        }
        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (hostTreasure == null)
        {
            return;
        }
        SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
        if (config == null)
        {
            return;
        }

        // 条件1：是否全部任务已经完成（仅针对跑酷主界面任务）
        if (hostTask != null)
        {
            int count = 0;
            for (int i = 0; i < _data.Count; i++)
            {
                if (hostTask.IsTaskComplete(_data[i].taskID))
                {
                    count++;
                }
            }
            // Refresh is refused when every task is complete, which includes an empty list.
            if (count == _data.Count)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("BOUNTY_NOTIFY_CAN_NOT_REFRESH"), DlgTipMan.MessageType.ERROR);
                return;
            }
        }

        useItem = false;

        // 条件2：是否満足使用道具或者钻石
        bool done = false;
        // 道具
        UEHostPackSet hostItem = UEGlobal.GetHostPackSet();
        if (hostItem != null)
        {
            // Holding the item is enough; cash is checked only when the item is missing.
            int bonusItemNum = hostItem.GetItemNum(config.refresh_bounty_task_tid);
            if (bonusItemNum > 0)
            {
                useItem = true;
                done = true;
            }
        }

        // 钻石
        if (!useItem)
        {
            long consumeCash = 0;
            if (hostTreasure.CheckCash(config.refresh_bounty_task_cash, ref consumeCash, true))
            {
                done = true;
            }
        }

        if (!done)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("BOUNTY_NOTIFY_NOT_ENOUGH_ITEM"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // 条件3：是否有可领取的奖励
        bool hasAward = false;
        for (int i = 0; i < _data.Count; i++)
        {
            // A single pending award is enough to ask for confirmation before refreshing.
            if (hostTask.CanGetTaskAward(_data[i].taskID))
            {
                hasAward = true;
                break;
            }
        }

        if (hasAward)
        {
            // 有奖励的话弹出对话框
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL,
                            UEGlobal.GetString("BOUNTY_CONFIRM_BOX_CONTENT"),
                            UEGlobal.GetString("BOUNTY_CONFIRM_BOX_TITLE"),
                            DelegateRefreshCallBack);
        }
        else
        {
            JustSendRefreshMessage();
        }
    }

    private void DelegateRefreshCallBack(DlgMsgBox.MB_BUTTON whickBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            JustSendRefreshMessage();
        }
    }

    private void JustSendRefreshMessage()
    {
        // An item refresh needs no further prompt, and the cooldown restarts as soon as the
        // request is sent.
        if (useItem)
        {
            UEC2SCmd.UEGSC2STaskNotify((int)uegsc2s.UEGSC2STaskNotify.BountyTaskRefresh, 0);
            _btnDisableCnt.Reset(false);
        }
        else
        {
            UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
            if (hostTreasure == null)
            {
                return;
            }
            SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
            if (config == null)
            {
                return;
            }
            long consumeCash = 0;
            // Cash is checked again at send time, since this can run later from the award
            // confirmation box.
            if (!hostTreasure.CheckCash(config.refresh_bounty_task_cash, ref consumeCash, true))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("BOUNTY_NOTIFY_NOT_ENOUGH_ITEM"), DlgTipMan.MessageType.ERROR);
                return;
            }

            // The prompt shows the cash cost; the request and the cooldown restart happen only
            // when OK is pressed.
            string msg = string.Format(UEGlobal.GetString("CASH_PAY_CONFIRM_BOUNTYTASKREFRESH"), config.refresh_bounty_task_cash);
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, msg, string.Empty, ((whichBtn, info1, info2, info3) =>
            {
                if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
                {
                    UEC2SCmd.UEGSC2STaskNotify((int)uegsc2s.UEGSC2STaskNotify.BountyTaskRefresh, 0);
                    _btnDisableCnt.Reset(false);
                }
            }));
        }
    }

    public void ServerFinishedCallBack(uint taskID)
    {
        if (_data == null)
        {
            return;
        }

        // Refreshes only when the finished task belongs to this panel's list; other task ids are
        // ignored.
        for (int i = 0; i < _data.Count; i++)
        {
            if (_data[i].taskID == taskID)
            {
                Refresh();
                return;
            }
        }
    }

    public void ServerRefreshCallBack(uint taskID)
    {
        // The task id is not used: every refresh notice rebuilds the list and plays the panel
        // tween.
        Refresh();
        UEUITools.PlayTween(gameObject);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Cleared so that OnCreateScrollCell and ServerFinishedCallBack return early if they are
        // called after destruction.
        _data = null;
    }
}
