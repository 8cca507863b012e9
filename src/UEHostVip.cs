/*
 * Holds the host's VIP level, cash and gift values as received from the server. Static helpers
 * read the VIP config's per-level ratios to find the first level whose ratio is above 1.0, look up
 * the ratio at a given level and format it as a percentage. When the player's level is below the
 * first bonus level, the percentage shown is the one for that first bonus level. VIP icon names
 * come from the UI VIP list.
 */
using System;
using System.Collections.Generic;

public class UEHostVip
{
    public int VipLevel
    {
        get;
        private set;
    }

    public int CashAdd
    {
        get;
        private set;
    }

    public int VipGiftReceived
    {
        get;
        private set;
    }

    public enum EXP_RATIO
    {
        BOUNTY_EXP_RATIO,          //悬赏任务经验额外比例.
        COMPENSATE_EXT_RATIO,      //玩家找回减少收益比例.       
    }

    public void UpdateInfo(byte level, int cash, int gift)
    {
        VipLevel = level;
        CashAdd = cash;
        VipGiftReceived = gift;
        // Role info is pushed to the SDK after every update, so a VIP level change reaches it as
        // well.
        SDKMan.GetInstance().SetRoleInfo(); //更改VIP等级的信息也要发送
    }

    /// <summary>
    /// Returns the index of the first level_conf entry whose ratio exceeds 1.0. It returns 0 when
    /// there is none or when the config is missing, which is the same value returned when level 0
    /// itself has a bonus.
    /// </summary>
    public static int GetFirstExpHaveAddition(EXP_RATIO type)
    {
        VIP_CONFIG vipCfg = UEDataUtil.GetVipConfig();
        if (vipCfg != null)
        {
            if (vipCfg.level_conf != null)
            {
                for (int i = 0; i < vipCfg.level_conf.Length; ++i)
                {
                    switch (type)
                    {
                        case EXP_RATIO.BOUNTY_EXP_RATIO:
                            if (vipCfg.level_conf[i].bounty_exp_ratio > 1.0f)
                            {
                                return i;
                            }
                            break;
                        case EXP_RATIO.COMPENSATE_EXT_RATIO:
                            if (vipCfg.level_conf[i].compensate_ext_ratio > 1.0f)
                            {
                                return i;
                            }
                            break;
                    }
                }
            }
        }
        return 0;
    }

    public static float GetExpAddition(EXP_RATIO type, int vipLevel)
    {
        VIP_CONFIG vipCfg = UEDataUtil.GetVipConfig();
        if (vipCfg != null)
        {
            if (vipCfg.level_conf != null)
            {
                switch (type)
                {
                    case EXP_RATIO.BOUNTY_EXP_RATIO:
                        // vipLevel is used directly as the index into level_conf.
                        return vipCfg.level_conf[vipLevel].bounty_exp_ratio;
                    case EXP_RATIO.COMPENSATE_EXT_RATIO:
                        return vipCfg.level_conf[vipLevel].compensate_ext_ratio;
                    default:
                        return 1.0f;
                }
            }
        }
        return 1.0f;
    }

    //获取文字显示 - VIP大于等于[第一个具有经验加成的VIP等级]获取玩家经验加成，否则取[第一个具有经验加成的VIP等级]的经验加成
    public static string GetShowExpString(EXP_RATIO type)
    {
        int vipLv = UEGlobal.GetVipInfo() != null ? UEGlobal.GetVipInfo().VipLevel : 0;
        int firstHaveAddtionVipLv = GetFirstExpHaveAddition(type);
        float addtionValue = 1.0f;
        if (IsMyVipHaveExpAddtion(type))
        {
            addtionValue = GetExpAddition(type, vipLv);
        }
        else
        {
            addtionValue = GetExpAddition(type, firstHaveAddtionVipLv);
        }

        // Example: a ratio of 1.25 becomes "+25%", 1.0 becomes "+0%", and 1.125 becomes "+12.5%"
        // because the format keeps at most one decimal.
        return "+" + ((addtionValue - 1.0f) * 100.0f).ToString("0.#") + "%";
    }

    //获取玩家的VIP等级是否具备高于或等于[第一个具有经验加成的VIP等级]
    public static bool IsMyVipHaveExpAddtion(EXP_RATIO type)
    {
        int vipLv = UEGlobal.GetVipInfo() != null ? UEGlobal.GetVipInfo().VipLevel : 0;
        int firstHaveAddtionVipLv = GetFirstExpHaveAddition(type);
        // Because GetFirstExpHaveAddition returns 0 when no level has a bonus, every player counts
        // as qualifying in that case.
        if (vipLv >= firstHaveAddtionVipLv)
        {
            return true;
        }

        return false;
    }

    public static string GetVipIconName(int level)
    {
        int vipLevel = UEGlobal.GetVipInfo() != null ? UEGlobal.GetVipInfo().VipLevel : 0;
        List<UIDataVip> lstVip = UIDataUtil.GetLstVip();
        // A level past the end of the UI VIP list yields null.
        if (level >= lstVip.Count )
        {
            return null;
        }

        // The count check and the index both use the level argument.
        return UIUtility.GetIconName((uint)(lstVip[level].privilegeInfos[0].privilege_level));
    }

}
