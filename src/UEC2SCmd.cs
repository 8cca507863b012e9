/*
 * Each public sender builds one UEGSC2S* command, copies its arguments into the command's fields,
 * often narrowing long ids to int or short and enums to byte or int, and passes the command to the
 * private Send. Send hands the command to the current session. When there is no session, or
 * SendGameData returns false, the command is appended to the single static CmdCache instead of
 * being dropped. CmdCache.Tick resends from the oldest entry once the session is in the game
 * state, and RemoveAllCmds discards the waiting commands. Every sender ends in Send, directly or
 * through another sender, so any command can end up waiting in the cache.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Senders of the client-to-server game commands: each builds its UEGSC2S* command from its
/// arguments and hands it to the session as game data. A command the session cannot send (the link
/// is down or not yet in the game state) waits in the command cache and goes out once the session
/// is back in the game.
/// </summary>
public static class UEC2SCmd
{
    /// <summary>
    /// Commands kept while the session could not send them; the session's tick sends them again.
    /// </summary>
    public class CmdCache
    {
        /// <summary>
        /// Kept oldest first: Tick only ever sends and removes index 0, so commands go out in the
        /// order they were added.
        /// </summary>
        private readonly List<UEGSCmd> mCmds = new List<UEGSCmd>();

        /// <summary>
        /// The number of commands still waiting.
        /// </summary>
        public int Count
        {
            get { return mCmds.Count; }
        }

        /// <summary>
        /// Appends to the end without checking for duplicates, so a command added twice is sent
        /// twice.
        /// </summary>
        public void AddCmd(UEGSCmd cmd)
        {
            mCmds.Add(cmd);
        }

        /// <summary>
        /// Drops every waiting command without sending any of them.
        /// </summary>
        public void RemoveAllCmds()
        {
            mCmds.Clear();
        }

        // Sends the kept commands in order while the session takes them; the rest wait.
        public void Tick(float deltaTime)
        {
            // The session is looked up again on every tick, so commands go to whichever session is
            // current when they are resent.
            UESession session = UEGlobal.GetSession();
            // With no session, or a session not in the game state, the cache is left unchanged
            // until a later tick.
            if (session == null || !session.IsSessionGameState())
            {
                return;
            }
            // A command is removed only after SendGameData accepts it, and the first refusal ends
            // the loop. For example, with three waiting and the second refused, one goes out and
            // two stay, with the refused one still at the head.
            while (mCmds.Count > 0 && session.SendGameData(mCmds[0]))
            {
                mCmds.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// One cache, shared by every sender for the whole run of the program.
    /// </summary>
    private static readonly CmdCache mCmdCache = new CmdCache();

    /// <summary>
    /// Gives outside code the shared cache so it can tick it, count it or clear it.
    /// </summary>
    public static CmdCache GetCmdCache()
    {
        return mCmdCache;
    }

    /// <summary>
    /// The command is offered to the session straight away; it is cached only when that fails.
    /// </summary>
    private static void Send(UEGSCmd cmd)
    {
        UESession session = UEGlobal.GetSession();
        // SendGameData is called only when a session exists, and a false result means the command
        // is kept in the cache.
        if (session == null || !session.SendGameData(cmd))
        {
            mCmdCache.AddCmd(cmd);
        }
    }

    // The task module passes the notify type as its enum or as a byte.
    public static void UEGSC2STaskNotify(UETaskDef.ECliNotif notifyType, uint taskId)
    {
        // The enum is cast to byte and the byte overload is called, so both overloads build the
        // same command.
        UEGSC2STaskNotify((byte)notifyType, taskId);
    }

    // The apocalypse maze (UEHostApocalypseMaze): floor, move, event choice, tickets, wipe-out.
    public static void ApocalypseMazeChooseLayer(int layer)
    {
        // The command carries only the chosen layer number, as given.
        Send(new UEGSC2SApocalypseChooseLayer { layer = layer });
    }

    public static void ApocalypseMazeMovePosition(int gridIndex)
    {
        // The grid index is sent unchanged; this sender does not check it.
        Send(new UEGSC2SApocalypseMovePosition { grid_index = gridIndex });
    }

    public static void ApocalypseMazeSpecialBarrierChoose(int gridIndex, int chooseIndex)
    {
        // Two indexes go out: the grid of the special barrier and the choice made there.
        Send(new UEGSC2SApocalypseSpecialBarrierChoose { grid_index = gridIndex, choose_index = chooseIndex });
    }

    public static void ApocalypseMazeBuyTicket()
    {
        // Ticket buying and wipe-out are requests without fields; the command type alone carries
        // the request.
        Send(new UEGSC2SApocalypseBuyTicket());
    }

    public static void ApocalypseMazeWipeOut()
    {
        Send(new UEGSC2SApocalypseWipeOut());
    }

    // One piece of furniture: index, direction, cell, state and template id.
    public static void PutFurniture(int index, int dir, int cellX, int cellZ, bool statu, int tid)
    {
        // A single placement is wrapped in a one-element list so that it goes out through
        // PutFurnitureLst, exactly like a batch.
        UEGSC2SPutFurniture.PutFurniture info = new UEGSC2SPutFurniture.PutFurniture();
        info.index = index;
        info.dir = dir;
        info.cellX = cellX;
        info.cellZ = cellZ;
        // The bool state is sent as the integer 1 for true and 0 for false.
        info.statu = statu ? 1 : 0;
        info.tid = tid;
        PutFurnitureLst(new List<UEGSC2SPutFurniture.PutFurniture> { info });
    }

    public static void PutFurnitureLst(List<UEGSC2SPutFurniture.PutFurniture> infos)
    {
        UEGSC2SPutFurniture cmd = new UEGSC2SPutFurniture();
        cmd.infos = infos;
        // size is taken from infos.Count, so a null list throws here, before anything is sent or
        // cached.
        cmd.size = infos.Count;
        Send(cmd);
    }

    // The quench materials fill the five element slots the command always carries.
    public static void WingQuenchingApply(int wingTid, int pointIndex, int[] materials, bool isTypeOnly)
    {
        UEGSC2SWingQuenching cmd = new UEGSC2SWingQuenching();
        cmd.wingTid = wingTid;
        cmd.pointIndex = pointIndex;
        // Copies as many materials as both arrays allow. With four materials, only the first four
        // slots are set. A null array sets none, and every slot keeps the value the command starts
        // with.
        for (int i = 0; i < cmd.elementWings.Length && materials != null && i < materials.Length; i++)
        {
            cmd.elementWings[i] = materials[i];
        }
        cmd.isTypeOnly = isTypeOnly;
        Send(cmd);
    }

    public static void ActiveGeneralGrowth(int storageId, int cultivateId, bool active)
    {
        // The storage id and cultivate id go out as given, together with the active flag.
        UEGSC2SActiveGeneralGrowth cmd = new UEGSC2SActiveGeneralGrowth();
        cmd.storage_id = storageId;
        cmd.cultivate_id = cultivateId;
        cmd.active = active;
        Send(cmd);
    }

    // the rune a skill button casts (DlgSkillActive)
    public static void ActivateRuneSkill(int skillType, int skillId)
    {
        // The skill type and skill id go out unchanged.
        UEGSC2SActivateRuneSkill cmd = new UEGSC2SActivateRuneSkill();
        cmd.skill_type = skillType;
        cmd.skill_id = skillId;
        Send(cmd);
    }

    public static void Arena3V3ResetRecord()
    {
        // A request without fields: the reset is asked for by the command type alone.
        UEGSC2SResetArenaRecord cmd = new UEGSC2SResetArenaRecord();
        Send(cmd);
    }

    public static void AwakeAdvance(int luckyId)
    {
        // AwakeAdvance, AwakeLucky and AwakeStar each carry only the lucky id; AwakeInfo carries
        // nothing.
        UEGSC2SAwakeAdvance cmd = new UEGSC2SAwakeAdvance();
        cmd.LuckyID = luckyId;
        Send(cmd);
    }

    public static void AwakeInfo()
    {
        UEGSC2SAwakeInfo cmd = new UEGSC2SAwakeInfo();
        Send(cmd);
    }

    public static void AwakeLucky(int luckyId)
    {
        UEGSC2SAwakeLucky cmd = new UEGSC2SAwakeLucky();
        cmd.LuckyID = luckyId;
        Send(cmd);
    }

    public static void AwakeStar(int luckyId)
    {
        UEGSC2SAwakeStar cmd = new UEGSC2SAwakeStar();
        cmd.LuckyID = luckyId;
        Send(cmd);
    }

    // the blood skill type perfused (DlgSkillPerfusion)
    public static void BloodPerfusion(int op, int skillType)
    {
        // op and skill_type are sent as given, without any check here.
        UEGSC2SBloodPerfusionOperation cmd = new UEGSC2SBloodPerfusionOperation();
        cmd.op = op;
        cmd.skill_type = skillType;
        Send(cmd);
    }

    // the skills of the skill page raised at once (DlgSkillActive)
    public static void BatchLearnSkill(int[] skillIds)
    {
        // One command carries every skill id of the batch.
        UEGSC2SBatchLearnSkill cmd = new UEGSC2SBatchLearnSkill();
        cmd.skill_ids = skillIds;
        Send(cmd);
    }

    public static void BindItem(byte packType, ushort packIndex)
    {
        // The pack type and slot already have the command's sizes, so no cast is needed.
        UEGSC2SBindItem cmd = new UEGSC2SBindItem();
        cmd.pack_type = packType;
        cmd.pack_index = packIndex;
        Send(cmd);
    }

    public static void BindPartner(long partnerId, long activityId)
    {
        // The partner's role id stays a long; only the activity id is narrowed to int.
        UEGSC2SBindPartner cmd = new UEGSC2SBindPartner();
        cmd.bound_rid = partnerId;
        cmd.act_id = (int)activityId;
        Send(cmd);
    }

    // A GM console command: its debug id and integer arguments.
    public static void DebugCmd(ushort cmdId, int[] args)
    {
        // Debug commands use the same Send and cache, so a debug command given while the session
        // cannot send waits like any game command.
        UEDebugCmdSend cmd = new UEDebugCmdSend();
        cmd.cmdID = cmdId;
        cmd.args = args;
        Send(cmd);
    }

    public static void BindSpreadCode(byte[] code)
    {
        // The code bytes are sent unchanged; nothing here checks their length.
        UEGSC2SBindSpreadCode cmd = new UEGSC2SBindSpreadCode();
        cmd.code = code;
        Send(cmd);
    }

    public static void BuyReturnHonor(long activeId)
    {
        // The activity id is narrowed from long to int for the command field, so it must fit in an
        // int.
        UEGSC2SBuyReturnHonor cmd = new UEGSC2SBuyReturnHonor();
        cmd.activeId = (int)activeId;
        Send(cmd);
    }

    public static void BuyTowerChallengeTime(int buyWay)
    {
        UEGSC2SBuyTowerChallengeTime cmd = new UEGSC2SBuyTowerChallengeTime();
        // The buy way is narrowed to a byte, so it must lie in 0 to 255.
        cmd.buy_way = (byte)buyWay;
        Send(cmd);
    }

    public static void BuyVipGift(byte level)
    {
        UEGSC2SBuyVipGift cmd = new UEGSC2SBuyVipGift();
        cmd.level = level;
        Send(cmd);
    }

    public static void ChangeProf(int profession, int branch, int gender)
    {
        // Profession, branch and gender each go out as one byte.
        UEGSC2SSwitchProf cmd = new UEGSC2SSwitchProf();
        cmd.target_prof = (byte)profession;
        cmd.target_branch = (byte)branch;
        cmd.target_gender = (byte)gender;
        Send(cmd);
    }

    public static void ChaosMazeLeave()
    {
        UEGSC2SChaosMazeLeave cmd = new UEGSC2SChaosMazeLeave();
        Send(cmd);
    }

    public static void ChaosMazeRegister()
    {
        // Registering sends the maze-enter command; leaving has its own command above.
        UEGSC2SChaosMazeEnter cmd = new UEGSC2SChaosMazeEnter();
        Send(cmd);
    }

    public static void ClearBuyBackActivity()
    {
        // Both clears are requests without fields; the command type alone names what is cleared.
        UEGSC2SClearBuyBackActivity cmd = new UEGSC2SClearBuyBackActivity();
        Send(cmd);
    }

    public static void ClearOpenServerActivity()
    {
        UEGSC2SClearOpenServerActivity cmd = new UEGSC2SClearOpenServerActivity();
        Send(cmd);
    }

    public static void CmdAcceptActivityAward(long activityId, int[] awardIndexes)
    {
        // This sender fills in the award indexes and leaves the condition field at the command's
        // starting value. PayActivityAward builds the same command type, the other way round.
        UEGSC2SAcceptActivityAward cmd = new UEGSC2SAcceptActivityAward();
        cmd.activity_id = (int)activityId;
        cmd.award_indexes = awardIndexes;
        Send(cmd);
    }

    public static void CmdActiveServantSkill(long shapeTid)
    {
        // The shape template id is narrowed from long to int.
        UEGSC2SActiveServantSkill cmd = new UEGSC2SActiveServantSkill();
        cmd.shape_tid = (int)shapeTid;
        Send(cmd);
    }

    public static void CmdBindPlayerCancel()
    {
        UEGSC2SBindPlayerCancel cmd = new UEGSC2SBindPlayerCancel();
        Send(cmd);
    }

    // the host's skill cast (SkillHandler.CastSkill)
    public static void CmdCastSkill(int skillId, long targetId, int comboIndex)
    {
        // The target keeps its full long id, while skill id and combo index are ints passed as
        // given.
        UEGSC2SCastSkill cmd = new UEGSC2SCastSkill();
        cmd.skill_id = skillId;
        cmd.target = targetId;
        cmd.combo_index = comboIndex;
        Send(cmd);
    }

    public static void CmdClearFatigue()
    {
        UEGSC2SClearFatigue cmd = new UEGSC2SClearFatigue();
        Send(cmd);
    }

    public static void CmdClearPKValue()
    {
        // CmdClearPKValue builds the reset-PK-value command, which has no fields.
        UEGSC2SResetPKValue cmd = new UEGSC2SResetPKValue();
        Send(cmd);
    }

    public static void CmdCreateInstance(long instanceId)
    {
        UEGSC2SCreateInstance cmd = new UEGSC2SCreateInstance();
        // The instance id is narrowed from long to int. CmdResetInstanceTimes below sends its
        // instance id as a uint instead.
        cmd.instance_id = (int)instanceId;
        Send(cmd);
    }

    public static void CmdDuelReply(long roleId, bool agree)
    {
        // who is the other role's id, and agree carries the reply.
        UEGSC2SDuelReply cmd = new UEGSC2SDuelReply();
        cmd.who = roleId;
        cmd.agree = agree;
        Send(cmd);
    }

    public static void CmdEquipCompose(long essenceId, uint[] materialTids)
    {
        UEGSC2SComposeEquip cmd = new UEGSC2SComposeEquip();
        // Only the essence id is narrowed to int; the material template ids go out as an unsigned
        // array.
        cmd.essence_id = (int)essenceId;
        cmd.material_tids = materialTids;
        Send(cmd);
    }

    public static void CmdEquipDeCompose(UEGSC2SDecomposeEquip.EQUIP[] equips)
    {
        UEGSC2SDecomposeEquip cmd = new UEGSC2SDecomposeEquip();
        cmd.equips = equips;
        Send(cmd);
    }

    public static void CmdFastShopping(long itemId, int count)
    {
        UEGSC2SFastShopping cmd = new UEGSC2SFastShopping();
        // The item id is narrowed from long to int; count is passed as given.
        cmd.item_id = (int)itemId;
        cmd.count = count;
        Send(cmd);
    }

    public static void CmdGetElsePlayerEquip(List<long> playerIds)
    {
        UEGSC2SGetElsePlayerEquip cmd = new UEGSC2SGetElsePlayerEquip();
        // ToArray copies the list, so later changes to the caller's list do not reach the command.
        // A null list throws here.
        cmd.player_ids = playerIds.ToArray();
        Send(cmd);
    }

    public static void CmdGetItemInfo(IVTR_TYPE packType, int slot)
    {
        UEGSC2SGetItemInfo cmd = new UEGSC2SGetItemInfo();
        // The pack type becomes a byte and the slot a short, the sizes the command fields carry.
        cmd.pack_type = (byte)packType;
        cmd.slot = (short)slot;
        Send(cmd);
    }

    public static void CmdItemToMoney(IVTR_TYPE packType, int slot, uint tid, long count)
    {
        UEGSC2SItemToMoney cmd = new UEGSC2SItemToMoney();
        cmd.pack_type = (byte)packType;
        cmd.slot = (short)slot;
        cmd.tid = tid;
        // The template id keeps its uint, and count is narrowed from long to int.
        cmd.count = (int)count;
        Send(cmd);
    }

    /// <summary>
    /// auto defaults to false, so callers that leave it out send auto as false.
    /// </summary>
    public static void CmdLearnSkill(long skillId, bool toMax, bool auto = false)
    {
        UEGSC2SLearnSkill cmd = new UEGSC2SLearnSkill();
        cmd.skill_id = (int)skillId;
        cmd.to_max = toMax;
        cmd.auto = auto;
        Send(cmd);
    }

    public static void CmdLeaveInstance()
    {
        UEGSC2SLeaveInstance cmd = new UEGSC2SLeaveInstance();
        Send(cmd);
    }

    public static void CmdMidasGetMidasInfo()
    {
        UEGSC2SGetMidasInfo cmd = new UEGSC2SGetMidasInfo();
        Send(cmd);
    }

    public static void CmdGainCompensateExp()
    {
        UEGSC2SGainCompensateExp cmd = new UEGSC2SGainCompensateExp();
        Send(cmd);
    }

    public static void CmdMidasGetMoney()
    {
        // CmdMidasGetMoney builds the player-midas command, which has no fields, while
        // CmdMidasGetMidasInfo above builds the info query.
        UEGSC2SPlayerMidas cmd = new UEGSC2SPlayerMidas();
        Send(cmd);
    }

    public static void CmdMountBreak(int mountId)
    {
        UEGSC2SMountBreak cmd = new UEGSC2SMountBreak();
        cmd.mount_id = mountId;
        Send(cmd);
    }

    public static void CmdMountEquip(int mountId, int slot, short packIndex)
    {
        UEGSC2SMountEquip cmd = new UEGSC2SMountEquip();
        cmd.mount_id = mountId;
        cmd.slot = slot;
        // The pack index is already a short and goes out as given.
        cmd.pack_index = packIndex;
        Send(cmd);
    }

    public static void CmdMountRide(int type, int mountId)
    {
        UEGSC2SMountRide cmd = new UEGSC2SMountRide();
        // type and mount id are both ints passed unchanged.
        cmd.type = type;
        cmd.mount_id = mountId;
        Send(cmd);
    }

    public static void CmdMountTimeLimitActive(uint mountId)
    {
        UEGSC2SMountTimeLimitActive cmd = new UEGSC2SMountTimeLimitActive();
        // The time-limited activation takes the mount id as a uint, unlike the int ids of the
        // other mount senders.
        cmd.mount_id = mountId;
        Send(cmd);
    }

    public static void CmdMountUnlock(int mountId)
    {
        UEGSC2SMountUnlock cmd = new UEGSC2SMountUnlock();
        cmd.mount_id = mountId;
        Send(cmd);
    }

    public static void CmdMountUpgrade(int mountId)
    {
        UEGSC2SMountUpgrade cmd = new UEGSC2SMountUpgrade();
        cmd.mount_id = mountId;
        Send(cmd);
    }

    public static void CmdPlayerChangeServantShape(ushort shapeTid)
    {
        // The command built is the unlock-servant-shape command; it carries the shape template id
        // as a ushort.
        UEGSC2SPlayerUnlockServantShape cmd = new UEGSC2SPlayerUnlockServantShape();
        cmd.shape_tid = shapeTid;
        Send(cmd);
    }

    public static void CmdPlayerEquipDetail(long roleId)
    {
        UEGSC2SGetPlayerEquipDetail cmd = new UEGSC2SGetPlayerEquipDetail();
        cmd.role_id = roleId;
        Send(cmd);
    }

    public static void CmdPlayerFeedServant(long servantId, long count, long stoneTid)
    {
        UEGSC2SPlayerFeedServant cmd = new UEGSC2SPlayerFeedServant();
        // Servant id, count and stone template id are each narrowed from long to int.
        cmd.servant_id = (int)servantId;
        cmd.count = (int)count;
        cmd.stone_tid = (int)stoneTid;
        Send(cmd);
    }

    public static void CmdPlayerSwitchEffectLv(long level)
    {
        // The effect level is narrowed from long to int, as in CmdPlayerUnlockEffectLv below.
        UEGSC2SPlayerSwitchEffectLv cmd = new UEGSC2SPlayerSwitchEffectLv();
        cmd.level = (int)level;
        Send(cmd);
    }

    public static void CmdPlayerUnlockEffectLv(long level)
    {
        UEGSC2SPlayerUnlockEffectLv cmd = new UEGSC2SPlayerUnlockEffectLv();
        cmd.level = (int)level;
        Send(cmd);
    }

    // new goods for the random shop (RANDOM_STORE_DATA answers)
    public static void RefreshRandomStore()
    {
        Send(new UEGSC2SRefreshRandomStore());
    }

    // one draw of the lottery (UEGSS2CLuckyDrawResult answers)
    public static void CmdLuckyDraw(UELottery.FUND_TYPE fundType, UELottery.DRAW_TYPE drawType)
    {
        UEGSC2SLuckyDraw cmd = new UEGSC2SLuckyDraw();
        // The fund type and draw type are each sent as one byte.
        cmd.fund_type = (byte)fundType;
        cmd.draw_type = (byte)drawType;
        Send(cmd);
    }

    public static void CmdQueryLuckyDrawData()
    {
        UEGSC2SQueryLuckyDrawData cmd = new UEGSC2SQueryLuckyDrawData();
        Send(cmd);
    }

    public static void CmdResetInstanceTimes(uint instanceId)
    {
        UEGSC2SResetInstanceTimes cmd = new UEGSC2SResetInstanceTimes();
        // The instance id goes out as a uint, without narrowing.
        cmd.instance_id = instanceId;
        Send(cmd);
    }

    public static void CmdSetPvPModel(long model)
    {
        UEGSC2SSetPVPModel cmd = new UEGSC2SSetPVPModel();
        // The PVP model value is narrowed from long to int.
        cmd.model = (int)model;
        Send(cmd);
    }

    public static void CmdSummonLocationUnlock()
    {
        UEGSC2SSummonLocationUnlock cmd = new UEGSC2SSummonLocationUnlock();
        Send(cmd);
    }

    // activates a servant or raises its stars (UEGSS2CServantUpgradeRe answers)
    public static void CmdServantUpgrade(uint servantId)
    {
        UEGSC2SServantUpgrade cmd = new UEGSC2SServantUpgrade();
        cmd.servant_id = servantId;
        Send(cmd);
    }

    // refines a servant's factors (UEGSS2CRefineServantRe answers)
    public static void CmdRefineServant(uint servantId)
    {
        UEGSC2SRefineServant cmd = new UEGSC2SRefineServant();
        cmd.servantId = servantId;
        Send(cmd);
    }

    public static void CmdSummonServant(UEGSC2SSummonServant.SUMMON_INFO[] summons)
    {
        UEGSC2SSummonServant cmd = new UEGSC2SSummonServant();
        // The summon entries go out in one command, in the order given.
        cmd.summons = summons;
        Send(cmd);
    }

    public static void CmdSwapItem(IVTR_TYPE srcPack, IVTR_TYPE dstPack, int srcSlot, int dstSlot)
    {
        UEGSC2SSwapItem cmd = new UEGSC2SSwapItem();
        // The source and destination each get a pack byte and a slot short; the two packs may be
        // the same pack.
        cmd.src_pack = (byte)srcPack;
        cmd.dst_pack = (byte)dstPack;
        cmd.src_slot = (short)srcSlot;
        cmd.dst_slot = (short)dstSlot;
        Send(cmd);
    }

    // the merges of an arrange (UEHostPackSet.ArrangeInventory)
    public static void CmdMoveMultiItem(IVTR_TYPE pack, UEGSC2SMoveMultiItem.ReqInfo[] moves)
    {
        UEGSC2SMoveMultiItem cmd = new UEGSC2SMoveMultiItem();
        // Here the pack enum goes into an int field, not a byte as in CmdSwapItem.
        cmd.where = (int)pack;
        cmd.req = moves;
        Send(cmd);
    }

    // slots of a pack bought open (DlgInventoryUnlock)
    public static void CmdSetInventorySize(IVTR_TYPE pack, int newSize)
    {
        UEGSC2SSetInventorySize cmd = new UEGSC2SSetInventorySize();
        // The new size goes out as given; this sender does not compare it with the current size.
        cmd.location = (int)pack;
        cmd.new_size = newSize;
        Send(cmd);
    }

    public static void CmdSortInventory(IVTR_TYPE pack)
    {
        UEGSC2SSortInventory cmd = new UEGSC2SSortInventory();
        // The pack goes out as an int, as in CmdMoveMultiItem.
        cmd.where = (int)pack;
        Send(cmd);
    }

    // a gem of the bag into a hole of a worn piece (DlgGemInlay)
    public static void GemInlay(int equipIndex, int gemIndex, int slot)
    {
        UEGSC2SGemInlay cmd = new UEGSC2SGemInlay();
        // The equipment index, gem index and hole slot are three ints passed unchanged.
        cmd.index = equipIndex;
        cmd.gem_index = gemIndex;
        cmd.slot = slot;
        Send(cmd);
    }

    // a gem out of a hole of a worn piece into the bag (DlgGemInlay)
    public static void GemUnlay(int equipIndex, int slot)
    {
        UEGSC2SGemUnlay cmd = new UEGSC2SGemUnlay();
        cmd.index = equipIndex;
        cmd.slot = slot;
        Send(cmd);
    }

    // one gem composed from its material gems (DlgGemCompose)
    public static void GemCompose(uint gemId)
    {
        UEGSC2SGemCompose cmd = new UEGSC2SGemCompose();
        // The gem id is narrowed from uint to int, so ids above int.MaxValue do not fit.
        cmd.gem_id = (int)gemId;
        Send(cmd);
    }

    // the skin page's unlock and wear buttons (DlgSkin)
    public static void UnlockSkin(uint skinId)
    {
        UEGSC2SPlayerUnlockSkin cmd = new UEGSC2SPlayerUnlockSkin();
        cmd.skin_id = skinId;
        Send(cmd);
    }

    public static void SwitchSkin(uint skinId)
    {
        UEGSC2SPlayerSwitchSkin cmd = new UEGSC2SPlayerSwitchSkin();
        cmd.skin_id = skinId;
        Send(cmd);
    }

    public static void CmdWingBreak(uint wingId)
    {
        // This builds the wing-upgrade command; CmdWingUpgrade below builds the wing-train
        // command.
        UEGSC2SWingUpgrade cmd = new UEGSC2SWingUpgrade();
        cmd.wing_id = wingId;
        Send(cmd);
    }

    public static void CmdWingSwitch(int wingId, int ride)
    {
        UEGSC2SPlayerWing cmd = new UEGSC2SPlayerWing();
        // The wing id and the ride flag both go out as ints.
        cmd.wing_id = wingId;
        cmd.ride = ride;
        Send(cmd);
    }

    public static void CmdWingTimeLimitActive(uint wingId)
    {
        UEGSC2SWingTimeLimitActive cmd = new UEGSC2SWingTimeLimitActive();
        cmd.wing_id = wingId;
        Send(cmd);
    }

    public static void CmdWingUnlock(uint wingId)
    {
        UEGSC2SWingUnlock cmd = new UEGSC2SWingUnlock();
        cmd.wing_id = wingId;
        Send(cmd);
    }

    public static void CmdWingUpgrade(uint wingId, bool useItem)
    {
        UEGSC2SWingTrain cmd = new UEGSC2SWingTrain();
        // use_item goes out with the wing id as given.
        cmd.wing_id = wingId;
        cmd.use_item = useItem;
        Send(cmd);
    }

    public static void CmdWipeOut(long wipeoutId, int times)
    {
        UEGSC2SWipeout cmd = new UEGSC2SWipeout();
        // The wipe-out id is narrowed from long to int; times is passed as given.
        cmd.wipeout_id = (int)wipeoutId;
        cmd.times = times;
        Send(cmd);
    }

    public static void ConfirmRecastEquip(IVTR_TYPE packType, int slot, long equipTid, bool save)
    {
        UEGSC2SConfirmCastingEquip cmd = new UEGSC2SConfirmCastingEquip();
        // Same narrowing as RecastEquip: pack to byte, slot to short, template id to int. isSave
        // carries the keep-or-discard answer.
        cmd.inventory_type = (byte)packType;
        cmd.equip_index = (short)slot;
        cmd.equip_id = (int)equipTid;
        cmd.isSave = save;
        Send(cmd);
    }

    public static void ConvertGem(int srcGemTid, long srcGemIndex, int dstGemTid, long num)
    {
        // The gem templates stay ints, while the source index and the number are narrowed from
        // long.
        UEGSC2SConvertGem cmd = new UEGSC2SConvertGem();
        cmd.src_gem_tid = srcGemTid;
        cmd.src_gem_index = (int)srcGemIndex;
        cmd.dst_gem_tid = dstGemTid;
        cmd.num = (int)num;
        Send(cmd);
    }

    public static void Engaged(long roleId)
    {
        UEGSC2SEngaged cmd = new UEGSC2SEngaged();
        cmd.who = roleId;
        Send(cmd);
    }

    public static void EquipAdvance(IVTR_TYPE packType, ushort slot, int equipTid)
    {
        UEGSC2SEquipAdvance cmd = new UEGSC2SEquipAdvance();
        // The pack type becomes a byte, and the ushort slot goes in unchanged.
        cmd.location = (byte)packType;
        cmd.equip_index = slot;
        cmd.equip_tid = equipTid;
        Send(cmd);
    }

    public static void EquipSoulDecompose(List<UEGSC2SEquipSoulDecompose.decompose_info> infos)
    {
        UEGSC2SEquipSoulDecompose cmd = new UEGSC2SEquipSoulDecompose();
        cmd.Infos = infos;
        Send(cmd);
    }

    public static void EquipSoulInlay(int equipIndex, long soulIndex, long soulTid)
    {
        UEGSC2SEquipSoulInlay cmd = new UEGSC2SEquipSoulInlay();
        cmd.equip_index = (short)equipIndex;
        cmd.soul_index = (short)soulIndex;
        cmd.tid = (uint)soulTid;
        // The pack is always the equipment pack here, while EquipSoulReinforce takes its pack as
        // an argument.
        cmd.packType = (byte)IVTR_TYPE.IVTR_EQUIPMENT;
        Send(cmd);
    }

    public static void EquipSoulReinforce(IVTR_TYPE packType, long index, long equipTid, long soulTid)
    {
        UEGSC2SEquipSoulReinforce cmd = new UEGSC2SEquipSoulReinforce();
        cmd.packType = (byte)packType;
        // The index is narrowed to short, and both template ids to uint.
        cmd.index = (short)index;
        cmd.equip_tid = (uint)equipTid;
        cmd.soul_tid = (uint)soulTid;
        Send(cmd);
    }

    public static void EquipSoulRemove(int equipIndex, long soulTid)
    {
        UEGSC2SEquipSoulRemove cmd = new UEGSC2SEquipSoulRemove();
        cmd.equip_index = (short)equipIndex;
        cmd.tid = (uint)soulTid;
        // As in EquipSoulInlay, the pack is fixed to the equipment pack.
        cmd.packType = (byte)IVTR_TYPE.IVTR_EQUIPMENT;
        Send(cmd);
    }

    public static void EquipTrain(IVTR_TYPE packType, ushort slot, int equipTid)
    {
        UEGSC2SEquipTrain cmd = new UEGSC2SEquipTrain();
        // Same field layout as EquipAdvance: a location byte, a ushort index and an int template
        // id.
        cmd.location = (byte)packType;
        cmd.equip_index = slot;
        cmd.equip_tid = equipTid;
        Send(cmd);
    }

    public static void Exchange(long storeId, int exchangeId)
    {
        UEGSC2SPlayerExchange cmd = new UEGSC2SPlayerExchange();
        // The store id is narrowed from long to int; the exchange id is passed as given.
        cmd.store_id = (int)storeId;
        cmd.exchange_id = exchangeId;
        Send(cmd);
    }

    public static void GOTOCouple()
    {
        UEGSC2SGOTOCouple cmd = new UEGSC2SGOTOCouple();
        Send(cmd);
    }

    // the money the host's house pays for its maintenance each time
    public static void MainTainMoneyChange(int money)
    {
        UEGSC2SMainTainMoneyChange cmd = new UEGSC2SMainTainMoneyChange();
        // The maintenance money goes out as given; nothing here checks its range.
        cmd.money = money;
        Send(cmd);
    }

    // the engaged couple: choose the wedding, open it, mail its invitations
    public static void SelectWedding()
    {
        // The wedding commands have no fields; each request is named by its command type alone.
        Send(new UEGSC2SSelectWedding());
    }

    public static void GetMarried()
    {
        Send(new UEGSC2SGetMarried());
    }

    public static void SendInvitation()
    {
        Send(new UEGSC2SSendInvitation());
    }

    public static void GainLeagueSkillItem()
    {
        UEGSC2SGainLeagueSkillItem cmd = new UEGSC2SGainLeagueSkillItem();
        Send(cmd);
    }

    public static void GeneralGrowthOp(UECommonCultivateDef.OpType op, int storage, int cultivateId)
    {
        UEGSC2SGeneralGrowthOp cmd = new UEGSC2SGeneralGrowthOp();
        // The op enum is sent as its int value.
        cmd.op = (int)op;
        cmd.storage = storage;
        cmd.cultivate_id = cultivateId;
        Send(cmd);
    }

    public static void GetBattleInfo()
    {
        UEGSC2SGETBATTLEINFO cmd = new UEGSC2SGETBATTLEINFO();
        Send(cmd);
    }

    public static void GetHouseInfo(long worldId, long houseId)
    {
        UEGSC2SHomeGetHouseInfo cmd = new UEGSC2SHomeGetHouseInfo();
        // The world id and house id are each narrowed from long to int.
        cmd.world_id = (int)worldId;
        cmd.house_id = (int)houseId;
        Send(cmd);
    }

    public static void GetSacrificeData()
    {
        UEGSC2SGetSacrificeData cmd = new UEGSC2SGetSacrificeData();
        Send(cmd);
    }

    public static void Sacrifice()
    {
        UEGSC2SSacrifice cmd = new UEGSC2SSacrifice();
        Send(cmd);
    }

    public static void HomeAuction(int worldId, int houseId, int price)
    {
        // The bid for a house carries its world, its house and an int price.
        UEGSC2SHomeAuction cmd = new UEGSC2SHomeAuction();
        cmd.world_id = worldId;
        cmd.house_id = houseId;
        cmd.price = price;
        Send(cmd);
    }

    public static void CancelHouseBid(int worldId, int houseId)
    {
        UEGSC2SCancelHouseBid cmd = new UEGSC2SCancelHouseBid();
        cmd.world_id = worldId;
        cmd.house_id = houseId;
        Send(cmd);
    }

    public static void LeagueDinnerDonate()
    {
        UEGSC2SLeagueDinnerDonate cmd = new UEGSC2SLeagueDinnerDonate();
        Send(cmd);
    }

    public static void GetLeagueSkillItemInfo()
    {
        UEGSC2SGetLeagueSkillItemInfo cmd = new UEGSC2SGetLeagueSkillItemInfo();
        Send(cmd);
    }

    public static void GetTowerLayerInfo(int layer, byte mode)
    {
        UEGSC2SOpenTowerLayer cmd = new UEGSC2SOpenTowerLayer();
        // The layer is an int and the mode a byte, both passed as given.
        cmd.layer = layer;
        cmd.mode = mode;
        Send(cmd);
    }

    // the pieces of the home's shopping cart bought in one go
    public static void BuyFurniture(int buyType, List<UEGSC2SBuyFurniture.BuyInfo> infos)
    {
        UEGSC2SBuyFurniture cmd = new UEGSC2SBuyFurniture();
        cmd.buyType = buyType;
        cmd.info = infos;
        // size comes from infos.Count, so a null list throws before the command is sent or cached.
        cmd.size = infos.Count;
        Send(cmd);
    }

    // the host uses a piece of furniture at one of its hang points
    public static void HomeInteraction(int furnitureIndex, int interactionIndex, long roleId)
    {
        UEGSC2SHomeInteraction cmd = new UEGSC2SHomeInteraction();
        // The furniture and hang point are indexes, and roleId keeps its full long.
        cmd.furniture_index = furnitureIndex;
        cmd.interaction_index = interactionIndex;
        cmd.roleId = roleId;
        Send(cmd);
    }

    // the host starts and ends decorating its house
    public static void HomeBeginDecoration()
    {
        // Begin and end are separate commands, and nothing here tracks whether a begin is still
        // open.
        Send(new UEGSC2SHomeBeginDecoration());
    }

    public static void HomeEndDecoration()
    {
        Send(new UEGSC2SHomeEndDecoration());
    }

    public static void HomeInteractionEnd()
    {
        UEGSC2SHomeInteractionEnd cmd = new UEGSC2SHomeInteractionEnd();
        Send(cmd);
    }

    public static void HomeInventoryQuery()
    {
        UEGSC2SHomeInventoryQuery cmd = new UEGSC2SHomeInventoryQuery();
        Send(cmd);
    }

    public static void HorcruxActive(uint horcruxId, bool active)
    {
        UEGSC2SHorcruxActive cmd = new UEGSC2SHorcruxActive();
        cmd.horcruxId = horcruxId;
        // The bool is sent as activeType 1 for true and 0 for false.
        cmd.activeType = (byte)(active ? 1 : 0);
        Send(cmd);
    }

    // a break attempt of a horcrux at its stage's top (UEGSS2CHorcruxBreak answers)
    public static void HorcruxBreak(uint horcruxId)
    {
        UEGSC2SHorcruxBreak cmd = new UEGSC2SHorcruxBreak();
        cmd.horcruxId = horcruxId;
        Send(cmd);
    }

    public static void HorcruxLatticeUnlockNode(int horcruxId, long nodeId)
    {
        UEGSC2SHorcruxLatticeNodeUnlock cmd = new UEGSC2SHorcruxLatticeNodeUnlock();
        cmd.horcrux_id = horcruxId;
        // The node id is narrowed from long to int; HorcruxLatticeUpgradeNode below does the same.
        cmd.node_id = (int)nodeId;
        Send(cmd);
    }

    public static void HorcruxLatticeUpgradeNode(int horcruxId, long nodeId)
    {
        UEGSC2SHorcruxLatticeUpgradeNode cmd = new UEGSC2SHorcruxLatticeUpgradeNode();
        cmd.horcrux_id = horcruxId;
        cmd.node_id = (int)nodeId;
        Send(cmd);
    }

    public static void HorcruxLatticeWashEdge(int horcruxId, long nodeId, int edge1, int color1, int edge2, int color2)
    {
        UEGSC2SHorcruxLatticeWashEdge cmd = new UEGSC2SHorcruxLatticeWashEdge();
        // Two locked edges travel with the node, each as an edge id and its color.
        cmd.horcrux_id = horcruxId;
        cmd.node_id = (int)nodeId;
        cmd.lock_edge_1_id = edge1;
        cmd.lock_edge_color_1 = color1;
        cmd.lock_edge_2_id = edge2;
        cmd.lock_edge_color_2 = color2;
        Send(cmd);
    }

    public static void HorcruxUnlock(uint horcruxId)
    {
        UEGSC2SHorcruxUnlock cmd = new UEGSC2SHorcruxUnlock();
        cmd.horcruxId = horcruxId;
        Send(cmd);
    }

    public static void HorcruxUpgrade(uint horcruxId)
    {
        UEGSC2SHorcruxUpgrade cmd = new UEGSC2SHorcruxUpgrade();
        cmd.horcruxId = horcruxId;
        Send(cmd);
    }

    public static void InheritEquip(int mode, long equipIndex, long equipTid, int materialIndex, uint materialTid, int slot, int specialItemNum)
    {
        UEGSC2SMergeEquip cmd = new UEGSC2SMergeEquip();
        // mode, slot and special item count become bytes, the two indexes become shorts, and the
        // equipment id becomes a uint, so each value must fit its field.
        cmd.mode = (byte)mode;
        cmd.equip_index = (short)equipIndex;
        cmd.equip_id = (uint)equipTid;
        cmd.material_index = (short)materialIndex;
        cmd.material_id = materialTid;
        cmd.slot = (byte)slot;
        cmd.special_item_num = (byte)specialItemNum;
        Send(cmd);
    }

    public static void MilitaryMedalDecompose(ushort[] slots)
    {
        UEGSC2SMilitaryMedalDecompose cmd = new UEGSC2SMilitaryMedalDecompose();
        // The slots of the medals to decompose go out as one array.
        cmd.slots = slots;
        Send(cmd);
    }

    public static void MilitaryMedalUpgrade(long bigLevel, long index, long medalTid)
    {
        UEGSC2SMilitaryMedalUpgrade cmd = new UEGSC2SMilitaryMedalUpgrade();
        // The big level, index and medal template id are each narrowed from long to int.
        cmd.big_level = (int)bigLevel;
        cmd.index = (int)index;
        cmd.medal_tid = (int)medalTid;
        Send(cmd);
    }

    public static void MilitaryTitleAdvance()
    {
        UEGSC2SMilitaryTitleAdvance cmd = new UEGSC2SMilitaryTitleAdvance();
        Send(cmd);
    }

    public static void MilitaryTitleInlayMedal(long medalIndex, int militarySlot, int medalSlot)
    {
        UEGSC2SMilitaryTitleInlayMedal cmd = new UEGSC2SMilitaryTitleInlayMedal();
        // The medal index is narrowed to int; the title slot and medal slot go as given.
        cmd.medal_index = (int)medalIndex;
        cmd.military_slot = militarySlot;
        cmd.medal_slot = medalSlot;
        Send(cmd);
    }

    public static void MilitaryTitleUnlayMedal(int militarySlot, int medalSlot)
    {
        UEGSC2SMilitaryTitleUnlayMedal cmd = new UEGSC2SMilitaryTitleUnlayMedal();
        cmd.military_slot = militarySlot;
        cmd.medal_slot = medalSlot;
        Send(cmd);
    }

    public static void MilitaryTitleUnlockMedalSlot(int bigLevel, int slot)
    {
        UEGSC2SMilitaryTitleUnlockMedal cmd = new UEGSC2SMilitaryTitleUnlockMedal();
        // The big level and medal slot are ints passed unchanged.
        cmd.military_big_level = bigLevel;
        cmd.medal_slot = slot;
        Send(cmd);
    }

    public static void MilitaryTitleUpgrade()
    {
        UEGSC2SMilitaryTitleUpgrade cmd = new UEGSC2SMilitaryTitleUpgrade();
        Send(cmd);
    }

    // turns mount equipment in the normal pack into power (UEGSS2CMountEquipEmpowerResult answers)
    public static void MountEquipEmpower(ushort[] slots)
    {
        UEGSC2SMountEquipEmpower cmd = new UEGSC2SMountEquipEmpower();
        cmd.slots = slots;
        Send(cmd);
    }

    public static void MountEquipSlotUpgrade(int mountId, int slot)
    {
        // The command built is the slot-cultivate command, with the mount id and slot.
        UEGSC2SMountEquipSlotCultivate cmd = new UEGSC2SMountEquipSlotCultivate();
        cmd.mountID = mountId;
        cmd.slot = slot;
        Send(cmd);
    }

    public static void MountEquipUpgrade(int mountId, int slot)
    {
        UEGSC2SMountEquipUpgrade cmd = new UEGSC2SMountEquipUpgrade();
        cmd.mount_id = mountId;
        cmd.slot = slot;
        Send(cmd);
    }

    public static void MountMultiApplyReply(long roleId, int param)
    {
        // Apply and invite replies share one shape: the other role's id and one int param.
        UEGSC2SBindRideApplyReply cmd = new UEGSC2SBindRideApplyReply();
        cmd.who = roleId;
        cmd.param = param;
        Send(cmd);
    }

    public static void MountMultiInviteReply(long roleId, int param)
    {
        UEGSC2SBindRideInviteReply cmd = new UEGSC2SBindRideInviteReply();
        cmd.who = roleId;
        cmd.param = param;
        Send(cmd);
    }

    public static void MountUnLoadEquip(int mountId, int slot)
    {
        UEGSC2SMountUnloadEquip cmd = new UEGSC2SMountUnloadEquip();
        cmd.mount_id = mountId;
        cmd.slot = slot;
        Send(cmd);
    }

    public static void PayActivityAward(uint activityId, UEWelfare.WelfareCondition condition)
    {
        UEGSC2SAcceptActivityAward cmd = new UEGSC2SAcceptActivityAward();
        cmd.activity_id = (int)activityId;
        // An empty award index array is sent with the welfare condition as an int; this is the
        // same command type CmdAcceptActivityAward sends.
        cmd.award_indexes = new int[0];
        cmd.condition = (int)condition;
        Send(cmd);
    }

    public static void PayBuyBackActivity(uint tid)
    {
        UEGSC2SPayBuyBackActivity cmd = new UEGSC2SPayBuyBackActivity();
        cmd.tid = tid;
        Send(cmd);
    }

    public static void QuickGoto(bool useItem, int instanceId, int lineId, Vector3 pos)
    {
        UEGSC2SQuickGoto cmd = new UEGSC2SQuickGoto();
        // The position is a Vector3 sent with the instance, line and item flag.
        cmd.use_item = useItem;
        cmd.instance_id = instanceId;
        cmd.line_id = lineId;
        cmd.pos = pos;
        Send(cmd);
    }

    public static void RecastEquip(IVTR_TYPE packType, int slot, long equipTid, bool substitute)
    {
        UEGSC2SCastingEquip cmd = new UEGSC2SCastingEquip();
        // The same pack, slot and id narrowing as ConfirmRecastEquip, with substitute in place of
        // isSave.
        cmd.inventory_type = (byte)packType;
        cmd.equip_index = (short)slot;
        cmd.equip_id = (int)equipTid;
        cmd.substitute = substitute;
        Send(cmd);
    }

    public static void ReceiveRedPacket(uint packetId)
    {
        UEGSC2SReceiveRedPacket cmd = new UEGSC2SReceiveRedPacket();
        cmd.packet_id = packetId;
        Send(cmd);
    }

    public static void RefineEquip(IVTR_TYPE packType, int slot, long addonIndex, int count)
    {
        UEGSC2SRefineEquip cmd = new UEGSC2SRefineEquip();
        cmd.pack_type = (byte)packType;
        cmd.slot = (short)slot;
        // The addon index is narrowed from long to int; count is passed as given.
        cmd.addon_index = (int)addonIndex;
        cmd.count = count;
        Send(cmd);
    }

    public static void ReportClientInfo(int type)
    {
        UEGSC2SReportClientInfo cmd = new UEGSC2SReportClientInfo();
        cmd.type = type;
        Send(cmd);
    }

    public static void SendFlowers(long roleId, long count)
    {
        UEGSC2SSendFlowers cmd = new UEGSC2SSendFlowers();
        cmd.who = roleId;
        // The flower count is narrowed from long to int.
        cmd.count = (int)count;
        Send(cmd);
    }

    public static void SendRedPacket(int count, int amount, byte packetType, bool useProp)
    {
        UEGSC2SSendRedPacket cmd = new UEGSC2SSendRedPacket();
        // The number of packets and the total amount are set separately; this sender does not
        // check one against the other.
        cmd.total_num = count;
        cmd.total_amout = amount;
        cmd.packet_type = packetType;
        cmd.use_prop = useProp;
        Send(cmd);
    }

    public static void ServantEquipDecompose(int count, ushort[] slots)
    {
        UEGSC2SServantEquipDecompose cmd = new UEGSC2SServantEquipDecompose();
        // count is sent as given, not taken from slots.Length, so the two can differ.
        cmd.count = count;
        cmd.slots = slots;
        Send(cmd);
    }

    public static void ServantEquipOp(UEServantDef.SERVANT_OP_TYPE op, int servantId, int slot, int param, bool useProtect, int blessItemNum)
    {
        UEGSC2SServantEquipOp cmd = new UEGSC2SServantEquipOp();
        // The op enum is sent as its int value, with the protect flag and the bless item number.
        cmd.op = (int)op;
        cmd.servant_id = servantId;
        cmd.slot = slot;
        cmd.param = param;
        cmd.use_protect = useProtect;
        cmd.bless_item_num = blessItemNum;
        Send(cmd);
    }

    // the chosen blood skill type made the current one (DlgSkillPerfusion)
    public static void SwitchBloodSkill(int skillType)
    {
        UEGSC2SSwitchBloodSKill cmd = new UEGSC2SSwitchBloodSKill();
        cmd.skill_type = skillType;
        Send(cmd);
    }

    public static void TitleSelect(int type, long titleId)
    {
        UEGSC2STitleSelect cmd = new UEGSC2STitleSelect();
        cmd.type = type;
        // The title id is narrowed from long to int.
        cmd.title_id = (int)titleId;
        Send(cmd);
    }

    public static void TitleView(int[] ids)
    {
        UEGSC2STitleView cmd = new UEGSC2STitleView();
        cmd.ids = ids;
        Send(cmd);
    }

    public static void UEGSC2SReinforce(ushort slot, int equipTid)
    {
        UEGSC2SReinforce cmd = new UEGSC2SReinforce();
        // The ushort slot and the int template id go out unchanged.
        cmd.slot = slot;
        cmd.equip_tid = equipTid;
        Send(cmd);
    }

    public static void UEGSC2SRename(string name, bool useRandomName)
    {
        UEGSC2SRename cmd = new UEGSC2SRename();
        cmd.name = name;
        // The name is sent even when the random-name flag is set.
        cmd.use_random_name = useRandomName;
        Send(cmd);
    }

    public static void UEGSC2SRessurect(int type)
    {
        // This builds the resurrect command; type is sent as given.
        UEGSC2SResurrect cmd = new UEGSC2SResurrect();
        cmd.type = type;
        Send(cmd);
    }

    public static void UEGSC2STaskNotify(byte notifyType, uint taskId)
    {
        UEGSC2STaskNotify cmd = new UEGSC2STaskNotify();
        // Both overloads end here: the notify type is one byte and the task id a uint.
        cmd.notify_type = notifyType;
        cmd.task_id = taskId;
        Send(cmd);
    }

    public static void UEGSC2STransport(int sceneId, int param)
    {
        UEGSC2STransport cmd = new UEGSC2STransport();
        // The scene id and param are ints passed unchanged.
        cmd.scene_id = sceneId;
        cmd.param = param;
        Send(cmd);
    }

    public static void UnlockChatSkinUseItem(int skinId)
    {
        UEGSC2SChatSkinUseItem cmd = new UEGSC2SChatSkinUseItem();
        cmd.skin_id = skinId;
        Send(cmd);
    }

    public static void UpgradeEquip(IVTR_TYPE packType, int slot, long equipTid)
    {
        UEGSC2SUpgradeEquip cmd = new UEGSC2SUpgradeEquip();
        // The same narrowing as RecastEquip: pack to byte, slot to short, template id to int.
        cmd.inventory_type = (byte)packType;
        cmd.equip_index = (short)slot;
        cmd.equip_id = (int)equipTid;
        Send(cmd);
    }

    public static void UseChatSkin(int skinId)
    {
        UEGSC2SUseChatSkin cmd = new UEGSC2SUseChatSkin();
        cmd.skin_id = skinId;
        Send(cmd);
    }

    public static void UseGiftCard(byte[] code)
    {
        UEGSC2SUseGiftCard cmd = new UEGSC2SUseGiftCard();
        cmd.code = code;
        Send(cmd);
    }

    public static void UseTaskDiceItem(int tid, byte packType, ushort slot)
    {
        UEGSC2STaskDiceItem cmd = new UEGSC2STaskDiceItem();
        // The dice item is sent by its template id and its place, as a pack byte and a ushort
        // slot.
        cmd.tid = tid;
        cmd.pack_type = packType;
        cmd.slot = slot;
        Send(cmd);
    }

    public static void WingQuenchingResultConfirm(int wingTid, int pointIndex, bool save)
    {
        UEGSC2SWingQuenchingResultConfirm cmd = new UEGSC2SWingQuenchingResultConfirm();
        // The wing template and point index go out with the save answer.
        cmd.wing_tid = wingTid;
        cmd.pointIndex = pointIndex;
        cmd.isSave = save;
        Send(cmd);
    }

    // The ladder: its data and challengers asked for when its window opens, a challenge of the
    // player at a rank, leaving the window, buying a challenge.
    public static void QueryPvpLadderData()
    {
        Send(new UEGSC2SQueryPvpLadderData());
    }

    public static void EnterPVPLadderCombat(int defenderRank)
    {
        UEGSC2SEnterPVPLadderCombat cmd = new UEGSC2SEnterPVPLadderCombat();
        // The ladder challenge carries only the rank of the defender.
        cmd.defender_rank = defenderRank;
        Send(cmd);
    }

    public static void PlayerLeaveOfflineArena()
    {
        Send(new UEGSC2SPlayerLeaveOfflineArena());
    }

    public static void PlayerChargePvpladderCount()
    {
        Send(new UEGSC2SPlayerChargePvpladderCount());
    }

    public static void PayArenaTicket()
    {
        Send(new UEGSC2SPayArenaTicket());
    }

    public static void CmdDuelRequest(long roleId)
    {
        UEGSC2SDuelRequest cmd = new UEGSC2SDuelRequest();
        // who is the role id of the player challenged.
        cmd.who = roleId;
        Send(cmd);
    }

    // The end of a QTE on the host's path move: pressed in time or not.
    public static void PathMoveQTE(bool success)
    {
        UEGSC2SPathMoveQTE cmd = new UEGSC2SPathMoveQTE();
        // The QTE outcome travels as one bool.
        cmd.success = success;
        Send(cmd);
    }
}
