/// <summary>
/// Growth (analytics) events: each is built into its log record and written to the log as one
/// line; nothing leaves the client.
/// </summary>
public static class UEGrowthyMan
{
    /// <summary>Last line written, for whoever shows the log.</summary>
    public static string LastLog { get; private set; }

    /// <summary>
    /// Every event ends here; the line is stored in LastLog before it is handed to the log manager.
    /// </summary>
    private static void Write(string kind, string line)
    {
        LastLog = line;
        // The line goes out through LogError to LF_DEFAULT behind "Growthy", the kind and a run of
        // dashes, for example Growthy Guild----------{...}.
        BelraVex.UELogMan.LogError("Growthy " + kind + "----------" + line, BelraVex.LoggerFile.LF_DEFAULT);
    }

    /// <summary>
    /// Builds one key and value pair with the log's quoting: key L_GID with value 7 gives
    /// "L_GID":"7" followed by a comma, and with last set to true the comma is dropped so the pair
    /// can close the object.
    /// </summary>
    private static string Field(UEGrowthyLog log, string key, string value, bool last = false)
    {
        return log.GetQuotationMark(key) + ":" + log.GetQuotationMark(value) + (last ? string.Empty : ",");
    }

    public static void SendGrowthyPlayEndEvent(UEPlayEndParam param)
    {
        // A null parameter writes nothing and leaves LastLog unchanged.
        if (param == null)
        {
            return;
        }
        // The play-end record supplies all its fields through GetGrowthyStr; this method only adds
        // the braces.
        Write("PlayEnd", "{" + new UEGrowthyPlayEndLog(param).GetGrowthyStr() + "}");
    }

    public static void SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN reason, string friendId)
    {
        UEGrowthySocialLog log = new UEGrowthySocialLog();
        log.SocialType = reason;
        log.FRN_MID = friendId;
        Write("Social", "{" + log.GetGrowthyStr() + "}");
    }

    public static void SendUserInfo()
    {
        // Unlike the event methods, the user, character and item lines are written exactly as the
        // UEGrowthyUserInfoLog methods return them, with no braces added here.
        Write("UserInfo", new UEGrowthyUserInfoLog().GetGrowthyUserInfoStr());
    }

    public static void SendUserCharInfo(GROWTHY_USERCHAR_STAT state)
    {
        Write("UserChar", new UEGrowthyUserInfoLog().GetGrowthyCharStr(state));
    }

    public static void SendUserItemInfo(GROWTHY_USERITEM_CLASS itemClass, GROWTHY_USERITEM_STATETYPE itemState, string itemId, string itemLevel)
    {
        Write("UserItem", new UEGrowthyUserInfoLog().GetGrowthyItemStr(itemClass, itemState, itemId, itemLevel));
    }

    public static void SendGrowthyGuildEvent(GROWTHY_GUILD_TAG tag, long leagueId, int leagueLevel)
    {
        UEGrowthyLog log = new UEGrowthyLog();
        log.mLTag = tag.ToString();
        // A guild line reads {shared fields, L_GID, L_GLV}; GetGrowthyStr already ends with a
        // comma, so only the last Field passes true, which keeps a trailing comma out of the
        // object.
        Write("Guild", "{" + log.GetGrowthyStr() + Field(log, "L_GID", leagueId.ToString()) + Field(log, "L_GLV", leagueLevel.ToString(), true) + "}");
    }

    public static void SendGrowthyAchievementEvent(GROWTHY_ACHIEVEMENT_TAG tag, GROWTHY_ACHIEVEMENT_CAT cat, string name, uint id)
    {
        UEGrowthyLog log = new UEGrowthyLog();
        log.mLTag = tag.ToString();
        Write("Achievement", "{" + log.GetGrowthyStr() + Field(log, "L_CAT", cat.ToString()) + Field(log, "L_NM", name) + Field(log, "L_ID", id.ToString(), true) + "}");
    }

    public static void SendGrowthyItemEvent(UEItemParam info)
    {
        if (info == null)
        {
            return;
        }
        UEGrowthyLog log = new UEGrowthyLog();
        log.mLTag = info.TAG.ToString();
        // Seven pairs follow the shared fields in a fixed order, and L_ILV_S closes the object.
        Write("Item", "{" + log.GetGrowthyStr() + Field(log, "L_CAT", info.CAT.ToString()) + Field(log, "L_RSLT", info.RSLT.ToString())
            + Field(log, "L_RSN", info.RSN.ToString()) + Field(log, "L_ITEM_ID", info.ITEM_ID) + Field(log, "L_ITEM_C", info.ITEM_C.ToString())
            + Field(log, "L_ILV", info.ILV) + Field(log, "L_ILV_S", info.ILV_S, true) + "}");
    }

    private static UEPlayEndParam DungeonParam(string stage, GROWTHY_PLAYEND_PWIN win)
    {
        // Fills the play-end tag, the host level as text, the dungeon mode, the stage and the
        // result; the single-dungeon caller adds PTM afterwards.
        return new UEPlayEndParam
        {
            LTG = GROWTHY_PLAYEND_TAG.PLAYEND.ToString(),
            ULV = UEGlobal.GetHostPlayerLevel().ToString(),
            Mod = GROWTHY_PLAYEND_GMOD.DUNGEUN,
            PlayedStage = stage,
            Win = win,
        };
    }

    /// <summary>A graded dungeon: grade 0 is a failed run.</summary>
    public static void SendSingleDungeonEvent(UEGSS2CInstanceGrade grade, DYNAMIC_INSTANCE_CONFIG config)
    {
        // The stage is the instance id as text, and any grade other than 0 counts as a win.
        UEPlayEndParam param = DungeonParam(grade.inst_id.ToString(), grade.grade == 0 ? GROWTHY_PLAYEND_PWIN.FAIL : GROWTHY_PLAYEND_PWIN.WIN);
        param.PTM = grade.used_time;
        SendGrowthyPlayEndEvent(param);
    }

    /// <summary>3v3 arena: win_faction 0 is the host's loss.</summary>
    public static void Send3V3DungeonEvent(UEGSS2CArenaResult result)
    {
        SendGrowthyPlayEndEvent(DungeonParam(UEDungeon.DUNGEON_TYPE.ARENA3V3.ToString(), result.win_faction == 0 ? GROWTHY_PLAYEND_PWIN.FAIL : GROWTHY_PLAYEND_PWIN.WIN));
    }

    /// <summary>Battlefield: the host wins when its faction (from the result's list) is the winning one.</summary>
    public static void SendBattleDungeonEvent(UEGSS2CBattleResult result)
    {
        // Starts as a loss; only an entry with the host's role id on the winning faction turns it
        // into a win, so a null info list or a list without the host stays FAIL.
        GROWTHY_PLAYEND_PWIN win = GROWTHY_PLAYEND_PWIN.FAIL;
        long hostId = UEGlobal.GetHostPlayerID();
        if (result.info != null)
        {
            for (int i = 0; i < result.info.Length; i++)
            {
                // Null entries are skipped; the loop does not stop at a match, but later entries
                // can only set WIN again.
                if (result.info[i] != null && result.info[i].roleId == hostId && result.info[i].battle_faction == result.win_faction)
                {
                    win = GROWTHY_PLAYEND_PWIN.WIN;
                }
            }
        }
        SendGrowthyPlayEndEvent(DungeonParam(UEDungeon.DUNGEON_TYPE.BATTLE.ToString(), win));
    }

    public static void SendChaosBattleDungeonEvent(GROWTHY_PLAYEND_PWIN win, UEDungeon.DUNGEON_TYPE type)
    {
        // The stage is the name of the dungeon type, and the caller's result is passed on
        // unchanged.
        SendGrowthyPlayEndEvent(DungeonParam(type.ToString(), win));
    }
}
