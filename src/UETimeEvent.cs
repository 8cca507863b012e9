/*
 * Every 10000 ms of ticks, compares today's elapsed server seconds with the previous sample to
 * detect a new day. It then issues the daily league activity config requests, plus the weekly
 * flower rank request when the new day is Monday. mLastPassTime starts at 0, so the first check
 * never fires a day change.
 */
using UnityEngine;
//事件每个Tick处理的时间间隔以毫秒为单位
public class UETimeEvent
{
    private const uint TICK_DELTA_TIME = 10000; //10秒内处理一次事件
    private UECounter mCheckCounter = new UECounter();
    private int mLastPassTime; //记录上次调用的时间以作判断之用
    public UETimeEvent()
    {
        mCheckCounter.period = TICK_DELTA_TIME;
    }

    public bool Init()
    {
        return true;
    }

    public void Tick(uint deltime)
    {
        if (mCheckCounter != null)
        {
            mCheckCounter.IncCounter(deltime);
            if (mCheckCounter.IsFull()) 
            {
                mCheckCounter.Reset(false);
                CheckTimeEvent();
            }
        }
    }

    //检查游戏内的时间事件
    private void CheckTimeEvent()
    {
        //每间隔10000ms检测处理一次事件，判断当前是第几天第几周等等
        int passTime = UETimeUtil.GetTodayPassSeconds();
        // The elapsed-seconds value falls only when midnight has passed. Example: last sample
        // 86395, now 5, so the day begins.
        if (passTime < mLastPassTime)
        {
            //隔天
            OnDayBegin();
            if (UETimeUtil.GetServWeekDay() == 1)//注意周一值为1
            {
                //隔周
                OnWeekBegin();
            }
        }
        mLastPassTime = passTime;
    }
    //每天开始要处理的事情
    private void OnDayBegin()
    {
        //请求帮派活动配置 Type =1 和 Type =2
        UEC2SDlv.GetLeagueActivityConfig(1);
        UEC2SDlv.GetLeagueActivityConfig(2);
    }

    //每周开始要处理的事情
    private void OnWeekBegin()
    {
        //每周请求一次鲜花收发周榜
        UEChatMan.RequestRankFlowerTopData();
    }
}
