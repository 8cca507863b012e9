using System;
using System.Collections.Generic;

/// <summary>
/// Fight power helper: the host's power of each source (SELF_POWER command) and the list of
/// sources the helper dialog shows; a death, a lost fight or a failed dungeon (setOpenType) opens
/// the power notice (DlgFightPointNotice) once its cool-down (FightPowerHelp of the client special
/// config, by the host's level) has run out.
/// </summary>
public class UEFightPowerMan
{
    public enum FPType
    {
        EQUIP = 0,
        SERVANT = 1,
        GEM = 2,
        SKILL = 3,
        WING = 4,
        MOUNT = 5,
    }

    public enum OpenType
    {
        REVIVE = 0,
        DUNGEON = 1,
        PKLOSEPVP = 2,
        PKLOSE3V3 = 3,
    }

    /// <summary>Power of each source as the server sent it.</summary>
    public Dictionary<FPType, int> mFightPower = new Dictionary<FPType, int>();
    /// <summary>Sources with their power, weakest first, for the helper dialog.</summary>
    public List<KeyValuePair<FPType, float>> mFightPowerDifferList = new List<KeyValuePair<FPType, float>>();

    public bool Init()
    {
        return true;
    }

    // milliseconds left before the notice may open again
    private uint mCoolDown = 0;

    public void Tick(uint delTime)
    {
        mCoolDown = mCoolDown > delTime ? mCoolDown - delTime : 0;
        if (HasOpenRequest && mCoolDown == 0)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgFightPointNotice>(false);
            HasOpenRequest = false;
            SetCoolDownFightPower();
        }
    }

    public int getFightMyPower(FPType type)
    {
        int power;
        return mFightPower.TryGetValue(type, out power) ? power : 0;
    }

    /// <summary>Rebuilds the helper list from the stored powers, weakest source first.</summary>
    public void setFPDifferList()
    {
        mFightPowerDifferList.Clear();
        foreach (KeyValuePair<FPType, int> kv in mFightPower)
        {
            mFightPowerDifferList.Add(new KeyValuePair<FPType, float>(kv.Key, kv.Value));
        }
        mFightPowerDifferList.Sort((a, b) => a.Value.CompareTo(b.Value));
    }

    /// <summary>
    /// Stars (0 to 5) of a source: the host's power of it over the star length the helper table
    /// (FightPowerHelper) gives that source at the host's level (the row of the highest level not
    /// above it); 0 without a row or length.
    /// </summary>
    public int getStarNum(FPType type)
    {
        UIDataFPHelper row = null;
        UIDataMan dataMan = UEGlobal.GetUIDataMan();
        List<UIDataFPHelper> rows = dataMan != null ? dataMan.GetDataList<UIDataFPHelper>(UIDataType.FightPowerHelper) : null;
        int level = UEGlobal.GetHostPlayerLevel();
        if (rows != null)
        {
            foreach (UIDataFPHelper r in rows)
            {
                if (r.level <= level && (row == null || r.level > row.level))
                {
                    row = r;
                }
            }
        }
        if (row == null)
        {
            return 0;
        }
        int length = 0;
        switch (type)
        {
            case FPType.EQUIP: length = row.equipFPStarLength; break;
            case FPType.SERVANT: length = row.servantFPStarLength; break;
            case FPType.GEM: length = row.gemFPStarLength; break;
            case FPType.SKILL: length = row.skillFPStarLength; break;
            case FPType.WING: length = row.wingFPStarLength; break;
            case FPType.MOUNT: length = row.mountFPStarLength; break;
        }
        if (length <= 0)
        {
            return 0;
        }
        return Math.Max(0, Math.Min(MAX_STAR, getFightMyPower(type) / length));
    }

    // the star strip of a helper row has five slots
    private const int MAX_STAR = 5;

    /// <summary>
    /// The limit (UnLock table) of the main-menu button that opens the dialog a source leads to:
    /// the equipment button for equipment and gems, the skill button for skills, the minion button
    /// for servants, mounts and wings; 0 (no limit) without a row.
    /// </summary>
    public int GetDialogLimitID(FPType type)
    {
        string button = "_minionButton";
        if (type == FPType.EQUIP || type == FPType.GEM)
        {
            button = "_equipButton";
        }
        else if (type == FPType.SKILL)
        {
            button = "_skillButton";
        }
        List<UIDataUnLock> rows = UIDataUtil.GetLstUnLock();
        for (int i = 0; rows != null && i < rows.Count; i++)
        {
            if (rows[i].dlgName == "DlgMainMenu" && rows[i].btnPath != null && rows[i].btnPath.EndsWith(button))
            {
                return rows[i].limitId;
            }
        }
        return 0;
    }

    /// <summary>What last pointed the player at the helper (and the revive type for REVIVE); read by the helper dialog.</summary>
    public OpenType LastOpenType { get; private set; }
    public int LastReviveType { get; private set; }
    /// <summary>Set by setOpenType, cleared when Tick opens the notice.</summary>
    public bool HasOpenRequest { get; private set; }

    public void setOpenType(OpenType type, int reviveType = 0)
    {
        LastOpenType = type;
        LastReviveType = reviveType;
        HasOpenRequest = true;
    }

    /// <summary>
    /// Starts the notice's cool-down: FightPowerHelpLowLvTime below FightPowerHelpLvLimit, else
    /// FightPowerHelpHighLvTime (milliseconds).
    /// </summary>
    public void SetCoolDownFightPower()
    {
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        if (conf == null)
        {
            mCoolDown = 0;
            return;
        }
        mCoolDown = UEGlobal.GetHostPlayerLevel() < conf.FightPowerHelpLvLimit ? conf.FightPowerHelpLowLvTime : conf.FightPowerHelpHighLvTime;
    }
}
