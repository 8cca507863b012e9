using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class UEPreviewPush {

    public enum TRIGGER_TYPE
    {
        TRIGGER_LOGIN     = 0, //登录
        TRIGGER_UPGRADE   = 1, //升级
        TRIGGER_COMPLETE_TASK = 2, //完成任务
    }

    public enum LIMIT_TYPE
    {
        LIMIT_NONE       = 0, //没有vip限制
        LIMIT_MONTH_CARD = 1, //有月卡就不弹出
        LIMIT_LIFE_CARD  = 2, //有终身卡不弹
        LIMIT_ACTIVITY   = 3, //活动限制
    }

    public enum OpenTimeType
    {
        Unlimited              = 0, //开服即可
        AbsoluteTime           = 1, //绝对时间类型(可能要配起始和结束id)
        RelativeToServerOpen   = 2, //相对于开服时间
        RelativeToRoleCreate   = 3, //相对于角色创建时间
        RelativeToServerMerge  = 4, //相对于合服时间
    }

    //key:pushid, value:对应的UIDataPreviewPush
    Dictionary<int, UIDataPreviewPush> mWaitPush = new Dictionary<int, UIDataPreviewPush>();
    //记录绝对时间
    private Dictionary<string, DateTime> mDataTimeCache = new Dictionary<string, DateTime>();
	
    bool mLoginTrigger = false;

    Dictionary<int, List<UIDataPreviewPush>> mLayerPush = new Dictionary<int, List<UIDataPreviewPush>>();

    UECounter mTickCounter = null;

	public UEPreviewPush () {
	}

    private void TryTriggerLogin()
    {
        if (!UEDistrictConf.IsOpenPreviewPush())
            return;
        if(!mLoginTrigger)
        {   
            //角色上线需要延迟一下，内置数据才比较准确
            UEConfig ueconfig = UEGlobal.GetConfig();
            if (ueconfig == null || ueconfig.IsDefaultState)
                return;
            int servOpenStamp = UEGlobal.GetGame().GetServOpenStampTime();

            //比如等服务器同步不正确
            if (servOpenStamp == 0)
                return;

            TriggerPush(UEPreviewPush.TRIGGER_TYPE.TRIGGER_LOGIN);
            
            mLoginTrigger = true;

            //开服第一天设置弹出一次的量
            if (ueconfig != null && ueconfig.PushData != null)
            {
                ueconfig.PushData.ClearOutTime();
            }
        }
    }

    //根据触发类型获取预览界面
    public void TriggerPush(UEPreviewPush.TRIGGER_TYPE triggerType, int taskId = 0)
    {
        if (!UEDistrictConf.IsOpenPreviewPush())
            return;
        List<UIDataPreviewPush> lstPush = UIDataUtil.GetLstPreviewPush();
        for (int i = 0; i < lstPush.Count; i++)
        {
            if (lstPush[i].triggerType != (int)triggerType)
                continue;
            if (triggerType == UEPreviewPush.TRIGGER_TYPE.TRIGGER_UPGRADE && lstPush[i].triggerParam != UEGlobal.GetHostPlayerLevel())
            {
                continue;
            }
            if(triggerType == UEPreviewPush.TRIGGER_TYPE.TRIGGER_COMPLETE_TASK && lstPush[i].triggerParam != taskId)
            {
                continue;
            }
            if (!CheckLimit(lstPush[i]))
                continue;

            //加入等待队列
            if (!mWaitPush.ContainsKey(lstPush[i].id))
            {
                mWaitPush[lstPush[i].id] = lstPush[i];

                //加入层级等待队列
                if (!mLayerPush.ContainsKey(lstPush[i].layer))
                {
                    mLayerPush[lstPush[i].layer] = new List<UIDataPreviewPush>();
                }
                mLayerPush[lstPush[i].layer].Add(lstPush[i]);
            }
        }
    }

    //检查vip以及timelimit限制
    private bool CheckLimit(UIDataPreviewPush data)
    {
        UEConfig ueconfig = UEGlobal.GetConfig();
        if (ueconfig == null)
            return false;
        
        //这些pushid不在这个列表里面不用进一步检查，就先处理inloginList的
        List<UEConfig.PushInfo> logingLst = ueconfig.PushData.LoginDatas;
        for (int i = 0; i < logingLst.Count; i++)
        {
            if (logingLst[i].id == data.id)
            {
                //检查是否是登录当天
                bool sameday = UETimeUtil.InSameDay(UEGlobal.GetGame().GetServGMTTime(), logingLst[i].time, true);
                if (sameday)
                    return false;
                else
                    break;
            }
        }

        //检查时间
        if (data.timeType != (int)OpenTimeType.Unlimited && UEGlobal.GetGame()!=null)
        {
            //有可能有问题，因为 playerLogin 可能未接收(除了 playerStatus), 导致 ServLocalTime 数据为空
            //目前没有考虑 playerLogin 可能会发生的问题，只是考虑怎么实现需求
            DateTime startTime = DateTime.MinValue, endTime = DateTime.MaxValue;
            GetTime(data, out startTime, out endTime);

            DateTime currentTime = UEGlobal.GetGame().GetServLocalTime();
            if ((currentTime - startTime).TotalMilliseconds < 0)
                return false;
            if ((endTime - currentTime).TotalMilliseconds < 0)
                return false;
        }

        UEWelfareMan wMan = UEGlobal.GetWelfareMan();
        if (wMan != null)
        {
            switch (data.limitType)
            {
                //月卡
                case (int)LIMIT_TYPE.LIMIT_MONTH_CARD:
                    if (wMan.HasWelfareCard(UEWelfare.WelfareCardType.SilverMonthCard) || wMan.HasWelfareCard(UEWelfare.WelfareCardType.GoldMonthCard)
                        || wMan.HasWelfareCard(UEWelfare.WelfareCardType.DiamondMonthCard))
                    {
                        return false;
                    }
                    break;
                //终身卡
                case (int)LIMIT_TYPE.LIMIT_LIFE_CARD:
                    if (wMan.HasWelfareCard(UEWelfare.WelfareCardType.LifeTimeCard))
                    {
                        return false;
                    }
                    break;
                //限制福利领取
                case (int)LIMIT_TYPE.LIMIT_ACTIVITY:
                    //活动不存在
                    UEWelfareActivity act = wMan.GetActivityByID(data.limitParam) as UEWelfareActivity;
                {
                    if (act != null)
                    {
                        UEWelfareBase.ActivityState actSta = act.GetStateByTime();
                        //活动已经结束,所有的领取状态都是不好的情况
                        if (actSta != UEWelfareBase.ActivityState.Doing && actSta != UEWelfareBase.ActivityState.NotBuy)
                        {
                            return false;
                        }
                        int awardsCount = act.GetAwardCount();
                        //这个是最小阈值要求
                        if (data.limitThreshold == 0)
                        {
                            //循环檢查所有奖品的领取状态，是否有可以领取的情况
                            for (int i = 0; i < awardsCount; ++i)
                            {
                                UEWelfare.BatchAwardState state = act.GetAwardStateByIndex(i);
                                if (state == UEWelfare.BatchAwardState.Geted || state == UEWelfare.BatchAwardState.Ungeted)
                                {
                                    return false;
                                }
                            }
                        }
                        //这个是限定阈值
                        else if (data.limitThreshold > 0)
                        {
                            if (data.limitThreshold > act.GetAwardCount())
                                return false;

                            int index = data.limitThreshold - 1;
                            UEWelfare.BatchAwardState state = act.GetAwardStateByIndex(index);
                            if (state == UEWelfare.BatchAwardState.Geted || state == UEWelfare.BatchAwardState.Ungeted)
                            {
                                return false;
                            }
                        }
                    }
                }
                    break;
            }
        }

        return true;
    }

    //得到开始结束时间
    public void GetTime(UIDataPreviewPush data, out DateTime startTime, out DateTime endTime)
    {
        startTime = DateTime.MinValue; 
        endTime = DateTime.MaxValue;
        switch ((UEPreviewPush.OpenTimeType)data.timeType)
        {
            case UEPreviewPush.OpenTimeType.Unlimited:
                break;
            case UEPreviewPush.OpenTimeType.AbsoluteTime:
                startTime = GetDateTimeByStr(data.beginTime);
                endTime = GetDateTimeByStr(data.endTime);
                break;
            case UEPreviewPush.OpenTimeType.RelativeToServerOpen:
            case UEPreviewPush.OpenTimeType.RelativeToRoleCreate:
            case UEPreviewPush.OpenTimeType.RelativeToServerMerge:
                if (data.timeType == (int)OpenTimeType.RelativeToServerOpen)
                {
                    startTime = UEWelfareUtil.GetServerOpenDateTime();
                }
                else if (data.timeType == (int)OpenTimeType.RelativeToRoleCreate)
                {
                    startTime = UEWelfareUtil.GetRoleCreateDateTime();
                }
                else if (data.timeType == (int)OpenTimeType.RelativeToServerMerge)
                {
                    startTime = UEWelfareUtil.GetServerMerageDateTime();
                }

                //延迟
                if (data.delay > 0)
                {
                    startTime = startTime.AddDays(data.delay);
                }

                //时间
                if (data.period == 0)
                {
                    endTime = DateTime.MaxValue;
                }
                else
                {
                    endTime = startTime.AddDays(data.period);
                }
                break;
        }
    }

    /// <summary>
    /// 尝试去缓冲里面查找时间，如果缓冲里不存在就缓冲
    /// </summary>
    /// <param name="timeStr"></param>
    /// <returns></returns>
    private DateTime GetDateTimeByStr(string timeStr)
    {
        DateTime dateTime;
        if (!mDataTimeCache.TryGetValue(timeStr, out dateTime))
        {
            dateTime = CommonUtility.ConverStringToDateTime(timeStr, true);
            mDataTimeCache.Add(timeStr, dateTime);
        }

        return dateTime;
    }

    public void Tick(uint delTime)
    {
        if (!UEDistrictConf.IsOpenPreviewPush())
            return;
        if (mTickCounter == null)
        {
            mTickCounter = new UECounter();
            mTickCounter.period = 1000;
        }

        if (mTickCounter.IncCounter(delTime))
        {
            TryTriggerLogin();
            mTickCounter.Reset(false);

            if (mWaitPush.Count > 0)
            {
                //判断是否是大区地图
                if (UEPlayerUtil.IsHostInInstance())
                {
                    return;
                }
                if (UEPlayerUtil.IsHostInChaosMazeMap())
                {
                    return;
                }
                //判断是否在非跨服地图
                UEHostInteratorMan interMan = UEGlobal.GetHostInteratorMan();
                if (interMan == null || interMan.IsInPVPInteraction())
                    return;

                if (UEGlobal.IsServerCentral() || UEPlayerUtil.IsHostInChaosMazeMap())
                    return;

                //判断是否在主界面
                DlgMain mainDlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
                if (mainDlg == null || !mainDlg.IsShow())
                    return;

                //根据层级排序
#if NETFX_CORE
                List<List<UIDataPreviewPush>> previewLst = mLayerPush.Values.ToList();
#else
                List<List<UIDataPreviewPush>> previewLst = Enumerable.ToList(mLayerPush.Values);
#endif
                if (previewLst.Count > 1)
                {
                    previewLst.Sort(CompareLayer);
                }

                for (int i = 0; i < previewLst.Count; i++)
                {
                    if ((previewLst[i] != null) && previewLst[i].Count > 1)
                    {
                        previewLst[i].Sort(ComparePriority);
                    }
                }

                DlgPreviewPush dlg = UEGlobal.GetUIMan().OpenDialog<DlgPreviewPush>(false);
                if (dlg != null)
                {
                    dlg.InitData(previewLst);

                    mWaitPush.Clear();
                    mLayerPush.Clear();
                }
            }
        }
    }

    //比较相同层的预览项
    private int ComparePriority(UIDataPreviewPush data1, UIDataPreviewPush data2)
    {
        if (data1 == null || data2 == null)
            return 0;

        if (data1.priority < data2.priority)
            return -1;

        return 1;
    }

    //比较预览项的层级
    private int CompareLayer(List<UIDataPreviewPush> lay1, List<UIDataPreviewPush> lay2)
    {

        if (lay1 == null || lay2 == null || lay1.Count == 0 || lay2.Count == 0)
            return 0;

        if (lay1[0].layer < lay2[0].layer)
            return -1;

        return 1;
    }

    public bool Init()
    {
        mLoginTrigger = false;
        mWaitPush.Clear();
        mLayerPush.Clear();
        return true;
    }
}
