/*
 * Tracks the altar refresh countdown and offers altar config and reward lookups. Init must be
 * called first, because Tick does nothing until mCount exists. Once per 1000 ms of ticks, Tick
 * compares server time with mRefreshTime. While the refresh interval is running it stores the
 * remaining time for IsRemainingTimeWarning. When the interval has passed it raises the sacrifice
 * red point, requests fresh data and zeroes mRefreshTime, which stops the countdown until the
 * value is set again.
 */
using UnityEngine;
using GNET;


public class UESacrificeMan
{
    // 祭坛状态
    public enum SacrificeState
    {
        UnComplete = 0,             // 未满足条件
        Complete_Selt = 1,          // 己可领取
        Complete_Other = 2,         // 完成但不是己帮助的
    }

    /// <summary>
    /// The order of this array defines the 0-4 index accepted by GetAltarConfigByIndex, and its
    /// length bounds that index.
    /// </summary>
    private uint[] mAltarConfigId = new uint[]
    {
        7263,               // 初级祭坛前五个的FLatTableEntry_Config TID
        7769,
        7770,
        7771,
        7772
    };
    public UEGSS2CSacrifiteData.AltarData[] AltarInfo;
    /// <summary>
    /// 0 disables the countdown in Tick. Any other value is compared in the same units as
    /// GetServGMTTime.
    /// </summary>
    public long mRefreshTime;
    /// <summary>
    /// Updated only while the refresh interval has not elapsed.
    /// </summary>
    private long remainingTime;
    private UECounter mCount;
    /// <summary>
    /// -1 means not yet loaded. GetMaxHelpNum fills it lazily and leaves it at -1 while the config
    /// is missing.
    /// </summary>
    private int mMaxHelpNum = -1;


    public UESacrificeMan()
    {

    }

    public bool Init()
    {
        mCount = new UECounter();
        mCount.period = 1000;

        return true;
    }
    
    public void Tick(uint deltime)
    {
        if (mCount != null && mCount.IncCounter(deltime))
        {
            mCount.Reset(false);
            if (mRefreshTime == 0)
            {
                //没有刷新时间时不处理
                return;
            }
            SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
            UEHostPlayer player = UEGlobal.GetHostPlayer();
            if (config != null && player != null && player.GetLeague() != null)
            {
                // Example: refresh at 1000, now 1300, interval 600: mm = 300, so 300 remains. At
                // 1600, mm = 600 is not below 600, so the refresh request fires.
                int mm = UEGlobal.GetGame().GetServGMTTime() - (int)mRefreshTime;
                int maxTime = config.sacrifice_refresh_interval;
                if (mm < maxTime)
                {
                    remainingTime = maxTime - mm;
                }
                else
                {
                    if (UEGlobal.GetRedPointMan() != null)
                    {
                        UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Sacrifice, true);                      
                    }
                    //刷新请求
                    UEC2SCmd.GetSacrificeData();
                    mRefreshTime = 0;
                }
            }
        }
    }

    public bool IsRemainingTimeWarning()
    {
        if (UEGlobal.GetHostLeague() == null)
        {
            return false;
        }
        // True only when the remaining time is strictly between 0 and SacrificeRemainTime.
        if (UEGlobal.GetClientSpecialConf() != null && remainingTime > 0 && remainingTime < UEGlobal.GetClientSpecialConf().SacrificeRemainTime)
        {
            return true;
        }
        return false;
    }

    // 获取祭坛配置，共五个 0 - 4
    public ALTAR_CONFIG GetAltarConfigByIndex(int index)
    {
        if (index < 0 || index >= mAltarConfigId.Length)
        {
            return null;
        }
        DataMan haDataMan = UEGlobal.GetDataMan();
        if (haDataMan == null)
        {
            return null;
        }
        DATA_TYPE dataType;
        ALTAR_CONFIG config = haDataMan.GetData(mAltarConfigId[index], ID_SPACE.ID_SPACE_CONFIG, out dataType) as ALTAR_CONFIG;
        return config;
    }

    //获取最大可帮助祭坛数
    public int GetMaxHelpNum()
    {
        if (mMaxHelpNum == -1)
        {
            SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
            if (config != null)
            {
                mMaxHelpNum = config.sacrifice_max_help_num;
            }
        }
        return mMaxHelpNum;
    }

    //根据任务获取祭祀奖励
    public UEIvtrItem GetSacrificeAward(uint taskId)
    {
        // Only the first item-award operation counts, and from it only its first award item. If
        // that operation has no items, the loop still stops and null is returned.
        UEIvtrItem item = null;
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan != null)
        {
            UETaskDef.UETask curTask = taskMan.GetTaskTempByID(taskId);
            if (curTask != null)
            {
                for (int i = 0; i < curTask.taskFinishOps.Count; i++)
                {
                    if (curTask.taskFinishOps[i].taskOpertaion == UETaskDef.ETaskOperation.enumTOItem)
                    {
                        if (curTask.taskFinishOps[i].itemParam.awardItems != null && curTask.taskFinishOps[i].itemParam.awardItems.Length > 0)
                        {
                            UETaskDef.UETask.AwardItemInfo info = curTask.taskFinishOps[i].itemParam.awardItems[0];
                            item = UEIvtrItem.CreateItem(info.itemTemplID, 0, (int)info.itemNum, null);
                            item.SetBind(info.bind);
                        }                      
                        break;
                    }
                }
            }
        }
        return item;
    }

}
