/*
 * Weekly task panel: the shared task list is refreshed for the Weekly type on init and on each
 * show, and each show also updates the wipeout-buff line and this week's homeland coin count. The
 * coin button opens the homeland welfare link.
 */
using UnityEngine;

public class DlgWeeklyTask : DlgDatelyTaskBase
{
    
    //任务界面本周赚取家园币
    public UILabel HomeMoneyLabel;

    //任务界面清除buff剩余时间
    public UILabel WipeoutLabel;

    //任务界面获取更多家园币button
    public DlgButton CoinBtn;


    public DlgWeeklyTask()
    { }

	/// <summary>
	/// The coin callback is bound once here; OnShow only refreshes the displayed data.
	/// </summary>
	public override void OnInit()
	{
		base.OnInit ();
		RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Weekly);
        if (CoinBtn != null)
        {
            CoinBtn.SetOnClickCallback(CoinBtnOnClick);
        }
	}
	
	public override void OnShow()
	{
		base.OnShow ();
		RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Weekly);
        RefreshWipeoutInfo();
	}

    //更新清除buff剩余时间
    public void RefreshWipeoutInfo()
    {
        UEHomeLandMan homeland = UEGlobal.GetHomelandMan();
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (homeland != null && taskMan != null)
        {
            // Without a landmark, or with a home that has no maid, a fixed tip replaces the
            // counts.
            if (!homeland.IsHostHaveLandMark()
                  || !homeland.GetHostHomeInfo().ishavemaid)
            {
                if (WipeoutLabel != null)
                {
                    WipeoutLabel.text = UEGlobal.GetString("WIPEOUT_WEEK_TIP_NO_HOME");
                }
            }
            else
            {
                HOME_LIVABLE_LEVEL_CONFIG.livable_info li = new HOME_LIVABLE_LEVEL_CONFIG.livable_info();
                // GetLivabilityLv fills li with the current level's limits and returns the level;
                // the label then shows the level, the weekly wipeout task time and the weekly
                // maximum.
                int livabilityLv = homeland.GetLivabilityLv(ref li);

                if (WipeoutLabel != null)
                {
                    WipeoutLabel.text = string.Format(UEGlobal.GetString("WIPEOUT_WEEK_ITEMS"),
                                                            livabilityLv,
                                                            taskMan.WipeoutWeekTaskTime,
                                                            li.wipeout_week_task_max_num);
                }                
            }
        }
        //更新本周家园币
        int itemNum = 0;
        // Runs even when the homeland or task manager is missing; with no pack the count shows 0.
        // The second GetItemNum argument is true.
        UEHostPackSet pack = UEGlobal.GetHostPackSet();
        if (pack != null)
        {
            itemNum = pack.GetItemNum(2523, true);
        }
        if (HomeMoneyLabel != null)
        {
            HomeMoneyLabel.text = itemNum.ToString();
        }
    }

    //获取更多家园币button回调
    private void CoinBtnOnClick()
    {
        //2135 通告板连接 家园福利【增加友好度和家园币】
        UEGlobal.GetLinkOperateMan().LinkOperate(UELinkOperateMan.LinkID.HomeWelfare);
    }

}
