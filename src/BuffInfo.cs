/*
 * Describes one buff on the client for display: its id, level, timing, sender, countdown counter,
 * category, icon and text. Display code reads the counter through IsShowAlpha and GetPercent to
 * drive blinking and progress. CanBuffDisplay combines the BuffLevelShow config with icon_id to
 * decide whether the buff gets an icon at all. UEBuff is a set of static lookups that go from a
 * buff id to its SKILL_BUFF record in the skill manager, and from there to text through the data
 * manager.
 */
using System;
using UnityEngine;


public class BuffInfo
{
    public enum BUFF_TYPE
    {
        BUFF,
        DEBUFF,
        CONTROL,
    }
    /// <summary>
    /// buff id
    /// </summary>
    public int id;

    /// <summary>
    /// Buff 等级
    /// </summary>
    public int level;

    /// <summary>
    /// buff 结束时间
    /// </summary>
    public int endTime;

    /// <summary>
    /// buff 池持续时间
    /// </summary>
    public int persistTime;

    /// <summary>
    /// buff 的发送者ID
    /// </summary>
    public Int64 sender;

    /// <summary>
    /// buff 计数器
    /// </summary>
    public UECounter buffCounter;
    /// <summary>
    /// Buff类型
    /// </summary>
    public BUFF_TYPE BuffType;

    public UInt32 icon_id;
    /// <summary>
    /// 2012/8/7 自行加入，用于统一buff显示策略，优先级越高越靠前显示
    /// </summary>
    public uint priority;
    /// <summary>
    /// Starts at -1, and CopyBuffInfo does not touch it, so a copy keeps its own value.
    /// </summary>
    public int playedAttID = -1;
    public string Desc = String.Empty;
    public BuffInfo()
    {
    }

    /// <summary>
    /// 是否是新出现的buff，False表示已经在客户端显示，客户端自己判断新的标志
    /// </summary>
    public bool IsNew
    {
        get;
        set;
    }
    /// <summary>
    /// Null info leaves this instance unchanged. The counter is rebuilt as a new UECounter with
    /// period, counter and pause copied, so the two buffs never share a counter object. When info
    /// has no counter, this instance keeps the one it already had; playedAttID and IsNew are not
    /// copied.
    /// </summary>
    public void CopyBuffInfo(BuffInfo info)
    {
        if (info == null)
            return;
        id = info.id;
        level = info.level;
        endTime = info.endTime;
        persistTime = info.persistTime;
        sender = info.sender;
        if (info.buffCounter != null)
        {
            buffCounter = new UECounter();
            buffCounter.period = info.buffCounter.period;
            buffCounter.counter = info.buffCounter.counter;
            buffCounter.pause = info.buffCounter.pause;
        }
        BuffType = info.BuffType;
        Desc = info.Desc;
        icon_id = info.icon_id;
        priority = info.priority;

    }
    public void SetBuffInShow()
    {
        this.IsNew = false;
    }
    /// <summary>
    /// True only near the end of the countdown: a counter must exist, its period must be non-zero
    /// and counter must be at most 3000, e.g. counter 2500 gives true and 4000 gives false.
    /// </summary>
    public bool IsShowAlpha()
    {
        if (buffCounter == null)
            return false;
        if (buffCounter.period == 0)
            return false;

        if (buffCounter.counter > 3.0f * 1000)  //3秒内才开始闪烁。
            return false;

        return true;

    }
    /// <summary>
    /// Float ratio of counter to period, e.g. 1500 of 6000 gives 0.25; a missing counter or zero
    /// period returns 0 instead of dividing by zero.
    /// </summary>
    public float GetPercent()
    {
        if (buffCounter == null)
            return 0.0f;
        if (buffCounter.period == 0)
            return 0.0f;

        return (float)(buffCounter.counter / (float)(buffCounter.period));
    }

    public string GetIconFile()
    {
        return UIUtility.GetIconName(icon_id);
    }

    public override string ToString()
    {
        return "buff = " + id + "," + Desc;
    }
    /// <summary>
    /// Returns false when the config manager is unavailable, when the BuffLevelShow config has an
    /// entry for this id, or when icon_id is 1; only a buff passing all three checks is shown.
    /// </summary>
    public bool CanBuffDisplay()
    {
        UEBuffLevelShowConfig buffConfigMan = UEGlobal.GetXmlConfigMan().GetConfig<UEBuffLevelShowConfig>(UEXmlConfigMan.ConfigType.BuffLevelShow);
        if (buffConfigMan == null)
            return false;
        BuffLevelShowInfo buffInfo = buffConfigMan.GetBuffLevelShowInfo(this.id);
        if (buffInfo != null)
            return false;

        if (icon_id == 1)  //表示buff没有图标显示。
        {
            return false;
        }
        return true;
    }
}
/// <summary>
/// UEBuff定义的辅助类
/// </summary>
public class UEBuff
{
    /// <summary>
    /// 根据buffid获取buff对象
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static SkillExpTypes.SKILL_BUFF GetBuffById(int id)
    {
        // The int id is cast to uint before lookup, so a negative id becomes a large unsigned
        // value.
        return UEGlobal.GetSkillMan().GetBuff((uint)id);
    }

    /// <summary>
    /// 根据buffid获取buff描述
    /// </summary>
    /// <returns></returns>
    public static string GetBuffDesById(int id)
    {
        // Resolves the record's buffdes text id through the data manager; an unknown buff id
        // returns null.
        SkillExpTypes.SKILL_BUFF buff = UEGlobal.GetSkillMan().GetBuff((uint)id);
        if (buff != null)
        {
            return UEGlobal.GetDataMan().GetSkillTextByID((uint)buff.buffdes);

        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 根据buffid获取buff生效描述
    /// </summary>
    /// <returns></returns>
    public static string GetBuffTakeEffectDesById(int id)
    {
        // Same lookup, but resolves takeEffectDes instead; an unknown buff id returns null.
        SkillExpTypes.SKILL_BUFF buff = UEGlobal.GetSkillMan().GetBuff((uint)id);
        if (buff != null)
        {
            return UEGlobal.GetDataMan().GetSkillTextByID(buff.takeEffectDes);
        }
        else
        {
            return null;
        }
    }
}
