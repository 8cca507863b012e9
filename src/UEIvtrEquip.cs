/*
 * Models one equipment item on the client. It loads the template data and linked configs for its
 * template id, keeps per-instance dynamic data parsed from server bytes, and derives displayed
 * stats, tooltip text and fight power from both. The constructor and SetItemInfo(byte[]) both end
 * with CalEquipProp, which fills EquipProp from DBEssence, RandomConfig and DynaData. Most getters
 * and description builders read EquipProp, so their numbers reflect DynaData as of the last
 * CalEquipProp call. Use, EquipItem and TakeOffItem check the host player's requirements, may open
 * a confirmation box whose callback re-enters EquipItem, and send swap requests between the equip
 * pack and the equipment inventory.
 */
using System;
using System.Collections.Generic;
using my_const = PropType;

public class UEIvtrEquip : UEIvtrItem
{
    /// <summary>
    /// Result of the host player's equipment check. Use and CanEquipPutOnBase branch on it, and Use
    /// builds a notification string key from the member name in the generic failure case.
    /// </summary>
    public enum EQUIP_STATE
    {
        OK = 0,
        // the equipment can be used: OK under the name the skin checks use
        CanUse = OK,
        ERROR,
        LEV,
        GENDER,
        PROF,
        /// <summary>
        /// LESS_GEM_SLOT and LESS_SOUL_STAR get their own confirmation boxes in Use instead of a
        /// plain error notification.
        /// </summary>
        LESS_GEM_SLOT,
        LESS_SOUL_STAR,
    }

    /// <summary>
    /// Value space for GetEquipmentType; EQUIP_UNKNOWN is what an equipment without template data
    /// maps to.
    /// </summary>
    public enum EQUIP_TYPE
    {
        EQUIP_UNKNOWN = -1,
        EQUIP_WEAPON = 0,
        EQUIP_ARMOR,
        EQUIP_FASHION,
        EQUIP_WING,
        EQUIP_MAGICWEAPON,
    }

    public enum PROP_ENHANCE_TYPE
    {
        ATK = 0,
        DEF,
        HP,
        MP,
        MINGZHONG,
        SHANBI,
        /// <summary>
        /// NUM follows the last property, so it equals the count of the six members before it.
        /// </summary>
        NUM,
    }

    /// <summary>
    /// Computed stats of one equipment instance, written by CalEquipProp. It holds base values plus
    /// random bonuses, reinforcement ratios and the cost of the next attempt, and the fight-power
    /// parts that GetFinalFightPower adds up.
    /// </summary>
    public class ENHANCE_PROPERTY
    {
        public int damageMin;
        public int damageMax;
        public int damageAvg;
        public int defence;
        public int hpAdded;
        public int mpAdded;
        public int hit;
        public int dodge;

        public int reinforceLv;         // 当前强化等级
        public float reinforceRatio;        // 当前强化等级的强化系数
        public float nextReinforceRatio;    // 下级强化系数
        public float reinforceRatioChanged;     // 当前强化系数经过修改后的系数
        public float nextRefinforceRatioChanged;    // 下级经过修改后的强化系数

        public uint reinforceNeedTid;
        public uint reinforceNeedCount;
        public uint reinforceNeedMoney;
        public float reinforceSucRatio;

        public int magicWeaponLevel;            // 魔器的阶(从0开始)
        public int magicWeaponExp;      // 魔器总经验
        public int[] magicWeaponExpTable = new int[100];    // 魔器每级升级所需继续
        public int magicWeaponSkillId;          // 魔器技能ID
        public int magicWeaponSkillLevel;       // 技能当前等级
        public int magicWeaponSkillNextLevel;   // 技能下一级所需魔的等级

        public float essFightPower; // 装备精华属性战力

        public int refineFightPower; // 锻造属性战力
        public int specAddonFightPower; // 特技属性战力

        /// <summary>
        /// The cap comes from the level-limit config indexed by the host player's level, not by
        /// anything on this equipment. A missing config, or a host level at or beyond the table
        /// length, gives 0, which makes IsTopIntensifyLvl true for any non-negative reinforce
        /// level. Example: host level 30 with a 50-entry table reads level_limit[30].
        /// </summary>
        public int reinforceMaxLv
        {
            get
            {
                ENHANCE_LEVEL_LIMIT_CONFIG info = UEDataUtil.GetEnhanceLevelConfig();
                int karma = UEGlobal.GetHostPlayerLevel();
                if (info != null && karma < info.level_limit.Length)
                {
                    int nRet = (int)info.level_limit[karma];
                    return nRet;
                }
                return 0;
            }
        }

        /// <summary>
        /// Attack counts only when both ends of the damage range are positive; a positive max with
        /// a zero min gives false.
        /// </summary>
        public bool IsHasAtk()
        {
            return (damageMin > 0 && damageMax > 0);
        }

        public bool IsHasDef()
        {
            return (defence > 0);
        }

        public bool IsHasHpAdded()
        {
            return (hpAdded > 0);
        }

        public bool IsHasMpAdded()
        {
            return (mpAdded > 0);
        }

        public bool IsHasHit()
        {
            return (hit > 0);
        }
        public bool IsHasDodge()
        {
            return (dodge > 0);
        }

        /// <summary>
        /// MemberwiseClone copies every value field, but magicWeaponExpTable is one array shared by
        /// the original and the clone.
        /// </summary>
        public ENHANCE_PROPERTY Clone()
        {
            return base.MemberwiseClone() as ENHANCE_PROPERTY;
        }
    }

    public const int MAX_GEM_NUM = 4;
    public EQUIPMENT_ESSENCE DBEssence
    {
        get;
        set;
    }
    public EQUIPMENT_PROPERTY_RANDOM_CONFIG RandomConfig
    {
        get;
        set;
    }
    public UEIvtrEquipDynaData DynaData
    {
        get;
        set;
    }
    public UPGRADE_EQUIP_CONFIG UpgradeConfig
    {
        get;
        set;
    }
    public CASTING_EQUIP_CONFIG RecastConfig
    {
        get;
        set;
    }
    public int LevelReq
    {
        get;
        set;
    }
    public uint ProfReq
    {
        get;
        set;
    }
    public uint GenderReq
    {
        get;
        set;
    }
    public uint EquipMask
    {
        get;
        set;
    }
    public int RefineMaxLev
    {
        get;
        set;
    }
    public uint SuiteConfID
    {
        get;
        set;
    }
    public bool ShowSuiteFlag;
    public uint MaxGemSlotNum
    {
        get;
        set;
    }
    public string CompareDesc
    {
        get;
        set;
    }
    public int GemTypeMask
    {
        get;
        set;
    }
    public ENHANCE_PROPERTY EquipProp
    {
        get;
        set;
    }
    public string NamePre
    {
        get;
        set;
    }
    public int SoulStarLimit;
    public int AdvanceMaxLevel
    {
        get;
        set;
    }

    /// <summary>
    /// Builds the item from its template id. It looks up the essence and its linked configs, copies
    /// requirements, creates default dynamic data and runs a first CalEquipProp. If the essence or
    /// the data manager is missing, it returns early and leaves DynaData and EquipProp null.
    /// </summary>
    public UEIvtrEquip(uint tid, uint expire)
        : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_EQUIP;
        DBEssence = UEDataUtil.GetEquipEssence(tid);
        if (null == DBEssence)
        {
            return;
        }
        // The data manager is only requested when a game object exists; otherwise construction
        // stops here.
        DataMan dataMan = (null != UEGlobal.GetGame()) ? UEGlobal.GetDataMan() : null;
        if (null == dataMan)
        {
            return;
        }
        DATA_TYPE dataType;
        // GetData returns an object plus a type tag. The config is kept only when the tag matches;
        // otherwise RandomConfig is reset to null, and CalEquipProp then uses the plain essence
        // values without random bonuses.
        RandomConfig = (EQUIPMENT_PROPERTY_RANDOM_CONFIG)dataMan.GetData((uint)DBEssence.prop_ran_id, ID_SPACE.ID_SPACE_CONFIG, out dataType);
        if (DATA_TYPE.DT_EQUIPMENT_PROPERTY_RANDOM_CONFIG != dataType)
        {
            RandomConfig = null;
        }
        // UpgradeConfig stays null for templates that cannot upgrade, which makes GetUpgradeRatio
        // return 0 for every level.
        if (DBEssence.can_upgrade)
        {
            UpgradeConfig = (UPGRADE_EQUIP_CONFIG)dataMan.GetData(DBEssence.upgrade_config_id, ID_SPACE.ID_SPACE_CONFIG, out dataType);
        }
        // A recast config is loaded only for a nonzero casting template id.
        if (DBEssence.casting_tmpl_id > 0u)
        {
            RecastConfig = (CASTING_EQUIP_CONFIG)dataMan.GetData(DBEssence.casting_tmpl_id, ID_SPACE.ID_SPACE_CONFIG, out dataType);
        }

        SoulStarLimit = DBEssence.equipsoul_limit_star;

        AdvanceMaxLevel = DBEssence.max_advance_level;

        InitItemCommonData(DBEssence.item_prop);

        LevelReq = DBEssence.require_level;
        ProfReq = DBEssence.character_combo_id;
        GenderReq = DBEssence.require_gender;
        EquipMask = DBEssence.equip_mask;
        Quality = DBEssence.item_prop.item_quality;
        SuiteConfID = DBEssence.id_suit_conf;
        ShowSuiteFlag = DBEssence.show_suit_flag == 1 ? true : false;
        MaxGemSlotNum = DBEssence.gem_slot_num;

        Name = DBEssence.name;
        NeedDetail = true;
        NamePre = string.Empty;
        GemTypeMask = 0;

        // Until SetItemInfo parses server data, CalEquipProp works on this default dynamic data.
        DynaData = new UEIvtrEquipDynaData();
        EquipProp = new ENHANCE_PROPERTY();

        // Links the advance data back to this equipment before CalEquipProp reads
        // DynaData.equip_advance further down.
        if (null != DynaData && null != DynaData.equip_advance)
        {
            DynaData.equip_advance.BindIvtrEquip(this);
        }
        
        CalEquipProp();

    }

    /// <summary>
    /// DynaData and EquipProp get their own Clone copies. DBEssence and the config objects stay
    /// shared references with the source equipment.
    /// </summary>
    public UEIvtrEquip(UEIvtrEquip equip)
        : base(equip)
    {
        DBEssence = equip.DBEssence;
        RandomConfig = equip.RandomConfig;
        UpgradeConfig = equip.UpgradeConfig;
        RecastConfig = equip.RecastConfig;
        DynaData = equip.DynaData.Clone();
        LevelReq = equip.LevelReq;
        ProfReq = equip.ProfReq;
        GenderReq = equip.GenderReq;
        EquipMask = equip.EquipMask;
        RefineMaxLev = equip.RefineMaxLev;
        SuiteConfID = equip.SuiteConfID;
        ShowSuiteFlag = equip.ShowSuiteFlag;
        MaxGemSlotNum = equip.MaxGemSlotNum;
        CompareDesc = equip.CompareDesc;
        GemTypeMask = equip.GemTypeMask;
        EquipProp = equip.EquipProp.Clone();
        NamePre = equip.NamePre;
        SoulStarLimit = equip.SoulStarLimit;
        AdvanceMaxLevel = equip.AdvanceMaxLevel;
    }

    public override UEIvtrItem Clone()
    {
        return new UEIvtrEquip(this);
    }

    /// <summary>
    /// Applies server bytes: the base item first, then DynaData. If DynaData rejects the bytes, it
    /// is reset with DefaultInfo and the call still succeeds. The name is then reset from the
    /// essence, stats are recomputed, and UpdateInfoMD5 runs after the recomputation. Always
    /// returns true.
    /// </summary>
    public override bool SetItemInfo(byte[] infoData)
    {
        base.SetItemInfo(infoData);

        if (!DynaData.SetItemInfo(infoData))
        {
            DynaData.DefaultInfo();
        }
        if (null != DBEssence)
        {
            Name = DBEssence.name;
        }

        CalEquipProp();
        UpdateInfoMD5();
        return true;
    }

    /// <summary>
    /// Takes another equipment's DynaData by reference, so both items share one dynamic-data object
    /// afterwards. Unlike the byte overload it does not run CalEquipProp, so EquipProp keeps the
    /// values computed from the previous data. Returns false for null or for an item whose class id
    /// is not equipment.
    /// </summary>
    public virtual bool SetItemInfo(UEIvtrItem item)
    {
        if (null == item)
        {
            return false;
        }
        if (item.ClassID != IVTR_ITEMCLASS.ICID_EQUIP)
        {
            return false;
        }
        UEIvtrEquip equip = (UEIvtrEquip)item;
        if (null == equip)
        {
            return false;
        }
        DynaData = equip.DynaData;
        if (null != DBEssence)
        {
            Name = DBEssence.name;
        }
        return true;
    }

    public override bool SetEmptyInfo()
    {
        return base.SetEmptyInfo();
    }


    /**
    @brief
    调用这个函数时说明此装备已经不能被装备了，唯一需要做的是 是否强制显示 也就是说如果这个装备不能被装备就强制显示
    返回值：
    @param forverForbid:FALSE=服务器现实是否允许佩戴，TRUE=字段显示是否允许佩戴
    UEProf要求及U EGender要求都是如此，
    @return bool
    */
    public bool CanEquipPutOnBase(bool forverForbid = false)
    {
        // Non-equipment items always pass. With forverForbid false, a LEV state blocks along with
        // PROF, GENDER and ERROR. With true, a level shortfall is tolerated while the other three
        // still block. LESS_GEM_SLOT and LESS_SOUL_STAR never block here.
        if (IsEquipment())
        {
            UEIvtrEquip.EQUIP_STATE state = UEGlobal.GetHostPlayer().CanUseEquipment(this);

            if (!forverForbid)
            {
                if (state == EQUIP_STATE.PROF || state == EQUIP_STATE.GENDER || state == EQUIP_STATE.ERROR || state == EQUIP_STATE.LEV)
                {
                    return false;
                }
            }
            else
            {
                if (state == EQUIP_STATE.PROF || state == EQUIP_STATE.GENDER || state == EQUIP_STATE.ERROR)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Handles both directions. From the equipment inventory it takes the item off; from the equip
    /// pack it checks the host's equipment state and bind rules before equipping. Any other pack
    /// type returns false. Whenever a confirmation box is shown the method returns false, and the
    /// box's callback does the follow-up.
    /// </summary>
    public bool Use(IVTR_TYPE packType, int slotPack, int slotEquipment = -1)
    {
        if (!CanUse(packType, slotPack, true))
        {
            return false;
        }

        if (packType == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            return TakeOffItem(slotEquipment);
        }
        if (packType == IVTR_TYPE.IVTR_EQUIP_PACK)
        {
            // 是否符合装备条件
            UEIvtrEquip.EQUIP_STATE state = UEGlobal.GetHostPlayer().CanUseEquipment(this);

            if (state != EQUIP_STATE.OK)
            {
                if (state == UEIvtrEquip.EQUIP_STATE.LESS_GEM_SLOT)
                {
                    // The equipment slot travels as the box's first info value; UnlayConfirm casts
                    // it back to int.
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("GEM_REFINE_UNLAY"), UEGlobal.GetString("GEM_REFINE_TITLE"), UnlayConfirm, slotEquipment);
                }
                else if (state == UEIvtrEquip.EQUIP_STATE.LESS_SOUL_STAR)
                {
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("EQUIP_SOUL_UNLAY_CONFIRM"), UEGlobal.GetString("GEM_REFINE_TITLE"), UnlaySoulConfirm, slotEquipment);
                }
                else
                {
                    // The key is built from the enum member name, so state LEV looks up
                    // "EQUIP_STATE_LEV".
                    UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_STATE_" + state), DlgTipMan.MessageType.ERROR);
                }

                return false;
            }

            // An item flagged ITEM_BIND_USE_TIMES that is not yet bound asks for confirmation
            // first. BoundAndEquipCallBack receives both slots and equips only on OK.
            if ((BindState & (uint)ITEM_BIND_STATE.ITEM_BIND_USE_TIMES) != 0 && (!IsBind()))
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("EQUIP_BIND_CONFIRM"), null, BoundAndEquipCallBack, slotPack, slotEquipment);
                return false;
            }

            return EquipItem(slotPack, slotEquipment);
        }
        return false;
    }
    
    /// <summary>
    /// On OK, opens the equipment main dialog and then its gem panel, switches the gem dialog to
    /// its inlay child, and selects the slot passed in info1. Each lookup tolerates null, so a
    /// dialog that is not available just skips its step.
    /// </summary>
    private void UnlayConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            int slotEquipment = (int)info1;
            DlgEquipMain dlgMain = UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>();
            if (null != dlgMain)
            {
                dlgMain.OpenChild(DlgEquipMain.ChildPanelEnum.gem);
            }
            DlgGemMain dlgGemMain = UEGlobal.GetUIMan().GetDialog<DlgGemMain>();
            if (null != dlgGemMain)
            {
                dlgGemMain.ShowChild(DlgGemMain.GEM_CHILD.GEM_INLAY);
            }
            DlgGemInlay dlgInlay = UEGlobal.GetUIMan().GetDialog<DlgGemInlay>();
            if (null != dlgInlay)
            {
                dlgInlay.SelectEquip(slotEquipment);
            }
        }
    }

    /// <summary>
    /// Same flow as UnlayConfirm, but it opens the soul panel and selects the slot in the soul
    /// inlay dialog.
    /// </summary>
    private void UnlaySoulConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            int slotEquipment = (int)info1;
            DlgEquipMain dlgMain = UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>();
            if (null != dlgMain) 
            {
                dlgMain.OpenChild(DlgEquipMain.ChildPanelEnum.equipSoul);
            }

            DlgEquipSoulInlay dlgInlay = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulInlay>();
            if (null != dlgInlay)
            {
                dlgInlay.SelectEquip(slotEquipment);
            }
        }
    }

    /// <summary>
    /// Re-reads the item from the pack slot instead of using this, so it acts on whatever sits in
    /// slotPack when OK is pressed. The cast expects that slot to hold equipment.
    /// </summary>
    private void BoundAndEquipCallBack(DlgMsgBox.MB_BUTTON whickBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            int slotPack = (int)info1;
            int slotEquipment = (int)info2;
            UEIvtrEquip equip = (UEIvtrEquip)UEGlobal.GetHostEquipPack().GetItem(slotPack);
            if (null != equip)
            {
                equip.EquipItem(slotPack, slotEquipment);
            }
        }
    }
    /// <summary>
    /// An item without template data always reports ERR_COMMON; otherwise the base class decides.
    /// </summary>
    public override ItemUseError CheckItemIconState()
    {
        if (null == DBEssence)
        {
            return ItemUseError.ERR_COMMON;
        }
        return base.CheckItemIconState();
    }

    /// <summary>
    /// With slotEquipment -1 it scans equipment slots in index order among those EquipMask allows.
    /// The first empty allowed slot wins; otherwise the first allowed slot is used and its item
    /// gets replaced; no allowed slot returns false. Example: mask allows slots 3 and 4, slot 3 is
    /// occupied, slot 4 is empty, so slot 4 is chosen. Returns true as soon as the swap request is
    /// sent, before any server reply.
    /// </summary>
    public bool EquipItem(int slotPack, int slotEquipment = -1)
    {
        int slotEmpty = -1;
        int slotHas = -1;
        int slot = -1;
        if (-1 == slotEquipment)
        {
            for (int i = 0; i < (int)EQUIPMENT_SLOT.SIZE; ++i)
            {
                if (CanEquippedToSlot((EQUIPMENT_SLOT)i))
                {
                    if (slotHas < 0)
                    {
                        slotHas = i;
                    }

                    UEIvtrItem item = UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIPMENT, i);
                    if ((null == item) && slotEmpty < 0)
                    {
                        slotEmpty = i;
                        // Stops at the first empty allowed slot; slotHas already holds the first
                        // allowed slot from an earlier iteration or this one.
                        break;
                    }
                }
            }
            if (slotEmpty >= 0)
            {
                slot = slotEmpty;
            }
            else if (slotHas >= 0)
            {
                slot = slotHas;
            }
            else
            {
                return false;
            }
        }
        else
        {
            slot = slotEquipment;
        }

        // Only sends the swap request; nothing in this method changes the local inventories.
        UEC2SCmd.CmdSwapItem(IVTR_TYPE.IVTR_EQUIP_PACK, IVTR_TYPE.IVTR_EQUIPMENT, slotPack, slot);
        if (null != UEGlobal.GetHelpMan())
        {
            UEGlobal.GetHelpMan().OnHelpEvent((int)HelpTriggerType.HTT_GET_ITEM, (int)Tid);
        }

        DlgEquipHover dlgEquipHover = UEGlobal.GetUIMan().GetDialog<DlgEquipHover>();
        // Closes the hover dialog only when it shows this exact instance, compared by reference.
        if (null != dlgEquipHover && null != dlgEquipHover.CurEquip && (dlgEquipHover.CurEquip == this))
        {
            dlgEquipHover.Close();
        }

        return true;
    }
    /// <summary>
    /// Needs a free slot in the equip pack. A missing pack and a full pack both show the pack-full
    /// notice and return false. Otherwise it requests the reverse swap into the first empty slot
    /// SearchEmpty reports.
    /// </summary>
    public bool TakeOffItem(int slot)
    {
        UEInventory pack = UEGlobal.GetHostEquipPack();
        int slotNew = (null != pack) ? pack.SearchEmpty() : -1;
        if (slotNew < 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("HOST_PACK_FULL"), DlgTipMan.MessageType.ERROR);
            return false;
        }

        UEC2SCmd.CmdSwapItem(IVTR_TYPE.IVTR_EQUIPMENT, IVTR_TYPE.IVTR_EQUIP_PACK, slot, slotNew);
        return true;
    }

    /// <summary>
    /// Walks slots from WEAPON upward and returns the first one EquipMask allows. The two ring
    /// slots get a choice between them: the slot already holding this instance, else the weaker
    /// ring by fight power when both are filled (ties go to RING1), else the empty one, else RING1
    /// when both are empty. Returns INVALID when no slot matches.
    /// </summary>
    public EQUIPMENT_SLOT GetEquipSlot()
    {
        for (EQUIPMENT_SLOT slot = EQUIPMENT_SLOT.WEAPON; slot < EQUIPMENT_SLOT.SIZE; slot += 1)
        {
            if (slot != EQUIPMENT_SLOT.RING1 && slot != EQUIPMENT_SLOT.RING2)
            {
                if (CanEquippedToSlot(slot))
                {
                    return slot;
                }
            }
            else
            {
                if (!CanEquippedToSlot(slot))
                {
                    continue;
                }

                UEInventory pack = UEGlobal.GetHostEquipment();
                int power1 = 0;
                int power2 = 0;
                // Both ring slots are read from the host's equipment inventory and compared to
                // this by reference.
                UEIvtrEquip equip1 = (UEIvtrEquip)pack.GetItem((int)EQUIPMENT_SLOT.RING1);
                UEIvtrEquip equip2 = (UEIvtrEquip)pack.GetItem((int)EQUIPMENT_SLOT.RING2);
                if (equip1 == this)
                {
                    return EQUIPMENT_SLOT.RING1;
                }
                else if (equip2 == this)
                {
                    return EQUIPMENT_SLOT.RING2;
                }

                if (null != equip1 && null != equip2)
                {
                    // Fight power is taken without the put-on assumption, so each ring is scored
                    // as it currently stands.
                    power1 = equip1.GetFinalFightPower(false);
                    power2 = equip2.GetFinalFightPower(false);
                    if (power1 <= power2)
                    {
                        return EQUIPMENT_SLOT.RING1;
                    }
                    else
                    {
                        return EQUIPMENT_SLOT.RING2;
                    }
                }
                else if (null != equip1 && null == equip2)
                {
                    return EQUIPMENT_SLOT.RING2;
                }
                else if (null == equip1 && null != equip2)
                {
                    return EQUIPMENT_SLOT.RING1;
                }
                else if (null == equip1 && null == equip2)
                {
                    return EQUIPMENT_SLOT.RING1;
                }
            }
        }
        return EQUIPMENT_SLOT.INVALID;
    }
    /// <summary>
    /// Bit test on EquipMask: slot n is allowed when bit n is set. Example: mask 0x6 allows slots 1
    /// and 2.
    /// </summary>
    public bool CanEquippedToSlot(EQUIPMENT_SLOT equipslot)
    {
        return ((EquipMask & (1ul << (int)equipslot)) != 0) ? true : false;
    }
    /// <summary>
    /// Same bit test on ProfReq. Example: ProfReq 0x4 allows only profession 2.
    /// </summary>
    public bool CanEquippedToProf(int prof)
    {
        return ((ProfReq & (1ul << (int)prof)) != 0) ? true : false;
    }
    public bool CanEquippedToGender(int gender)
    {
        // A GenderReq of 2 matches every gender; any other value must equal the gender exactly.
        return ((GenderReq == (uint)gender) || GenderReq == 2) ? true : false;
    }
    /// <summary>
    /// Checks only profession and gender against the host player; level is not considered. A
    /// missing host player gives false.
    /// </summary>
    public bool CanEquippedToHost()
    {
        if (null != UEGlobal.GetHostPlayer())
        {
            if ((CanEquippedToProf(UEGlobal.GetHostPlayer().Profession) && CanEquippedToGender(UEGlobal.GetHostPlayer().Gender)) == true)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// A positive upgrade_level in DynaData replaces the template's required level. Without
    /// template data the requirement is 1.
    /// </summary>
    public int GetLevelRequirement()
    {
        if (null == DBEssence)
        {
            return 1;
        }
        if (null != DynaData && DynaData.upgrade_level > 0)
        {
            return DynaData.upgrade_level;
        }
        return LevelReq;
    }
    public virtual EQUIP_TYPE GetEquipmentType()
    {
        // Without template data the cast receives uint.MaxValue, which in an unchecked context
        // becomes -1, that is EQUIP_UNKNOWN.
        return (EQUIP_TYPE)(null != DBEssence ? DBEssence.equip_type : uint.MaxValue);
    }
    public virtual int GetEquipmentLevel()
    {
        return null != DBEssence ? DBEssence.level : 0;
    }
    public bool IsWeapon()
    {
        return GetEquipmentType() == EQUIP_TYPE.EQUIP_WEAPON;
    }
    public bool IsArmor()
    {
        return GetEquipmentType() == EQUIP_TYPE.EQUIP_ARMOR;
    }

    public bool IsFashion()
    {
        return GetEquipmentType() == EQUIP_TYPE.EQUIP_FASHION;
    }

    /// <summary>
    /// For two equipment items, ordering is decided by a chain of keys: higher enhance level, then
    /// higher quality, then higher required level, then lower equip_mask. It returns true when this
    /// item ranks ahead on the first key that differs. A different class, or a tie on all four
    /// keys, falls through to the base comparison.
    /// </summary>
    public override bool CompareItemSequence(UEIvtrItem item)
    {
        if (null == item)
        {
            return false;
        }
        if (ClassID == item.ClassID)
        {
            UEIvtrEquip equip = (UEIvtrEquip)item;
            if (DynaData.enhance_level > equip.DynaData.enhance_level)
            {
                return true;
            }
            else if (DynaData.enhance_level < equip.DynaData.enhance_level)
            {
                return false;
            }

            if (Quality > equip.Quality)
            {
                return true;
            }
            else if (Quality < equip.Quality)
            {
                return false;
            }

            if (DBEssence.require_level > equip.DBEssence.require_level)
            {
                return true;
            }
            else if (DBEssence.require_level < equip.DBEssence.require_level)
            {
                return false;
            }
            if (DBEssence.equip_mask < equip.DBEssence.equip_mask)
            {
                return true;
            }
            else if (DBEssence.equip_mask > equip.DBEssence.equip_mask)
            {
                return false;
            }
        }

        return base.CompareItemSequence(item);
    }

    /// <summary>
    /// The ratio table is zero-based, so level 1 reads index 0, and level 0 or below returns 0. The
    /// ratio comes from the enhance addon config named by the essence ext_ID. A zero ext_ID, or a
    /// config that is missing or has the wrong type, returns 0.
    /// </summary>
    public float GetEnhanceRatio(int level)
    {
        int index = level - 1;      // 强化系数表从0开始
        if (index < 0)
        {
            return 0;
        }
        if (index >= (int)PropEnhanceConsts.MAX_ENHANCE_LEVEL)
        {
            level = (int)PropEnhanceConsts.MAX_ENHANCE_LEVEL - 1;
        }

        UInt32 id_addon = DBEssence.ext_ID;
        if (id_addon != 0)
        {
            DATA_TYPE dataType;
            ENHANCE_ADDON_CONFIG addon = (ENHANCE_ADDON_CONFIG)UEGlobal.GetDataMan().GetData(id_addon, ID_SPACE.ID_SPACE_CONFIG, out dataType);
            if (null != addon  && DATA_TYPE.DT_ENHANCE_ADDON_CONFIG == dataType)
            {
                return addon.ratio_addon[index];
            }
        }
        return 0;
    }
    /**
    @brief
    得到当前装备的宝石数量
    返回值：
    @return int:返回装备中宝石的数量
    */
    public int GetNowGemNum()
    {
        if (null == DynaData || null == DynaData.inlay_id)
        {
            return 0;
        }
        // Counts nonzero gem ids. Example: inlay_id {5, 0, 7, 0} gives 2.
        int size = DynaData.inlay_id.Length;
        int num = 0;
        for (int i = 0; i < size; ++i)
        {
            if (DynaData.inlay_id[i] != 0)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Number of open gem slots as stored in the dynamic data; GetOpenHoleNum returns the same
    /// field.
    /// </summary>
    public int GetSlotNum()
    {
        return DynaData.inlay_num;
    }

    /**
    @brief
    取装备上宝石ID
    返回值：
    @return uint[]
    */
    public uint[] GetInlayGem()
    {
        // Returns DynaData's own array rather than a copy, so writes to it change this equipment's
        // data.
        if (null != DynaData)
        {
            return DynaData.inlay_id;
        }
        return null;
    }

    /**
    @brief
    得到还可以镶嵌的孔洞数量
    返回值：
    @return int
    */
    public int GetOpenHoleNum()
    {
        return DynaData.inlay_num;
    }

    /**
    @brief
    检查这个装备是否可以被洗炼
    返回值：
    @return UI_ERROR_CODE
    */
    public UI_ERROR_CODE CheckCanBaptize()
    {
        // Succeeds as soon as any refine addon slot holds a nonzero id; ERRORCODE_30 means every
        // slot is empty.
        for (int nCtr = DynaData.refine_addon.Length, i = 0; i < nCtr; ++i)
        {
            if (DynaData.refine_addon[i].id != 0)
            {
                return UI_ERROR_CODE.ERRORCODE_SUCCESS;
            }
        }
        return UI_ERROR_CODE.ERRORCODE_30;
    }

    /// <summary>
    /// Returns the index of the first refine addon whose config prop_type equals refineId, or -1.
    /// Null entries are skipped, and a missing data manager makes every lookup yield null.
    /// </summary>
    public int GetRefineIndex(int refineId)
    {
        if (null == DynaData)
        {
            return -1;
        }

        int slot = -1;
        int ctr = DynaData.refine_addon.Length;
        for (int i = 0; i < ctr; ++i)
        {
            if (null == DynaData.refine_addon[i])
            {
                continue;
            }

            DATA_TYPE dataType;
            REFINE_ADDON_CONFIG w_conf = UEGlobal.GetDataMan() == null ? null : UEGlobal.GetDataMan().GetData((uint)DynaData.refine_addon[i].id, ID_SPACE.ID_SPACE_CONFIG, out dataType) as REFINE_ADDON_CONFIG;
            if (w_conf != null && w_conf.prop_type == refineId)
            {
                slot = i;
                break;
            }
        }
        return slot;
    }

    /**
    @brief
    强化检查
    返回值：
    @return UI_ERROR_CODE
    */
    public UI_ERROR_CODE CheckCanIntensify()
    {
        // Depends on reinforceMaxLv, so whether the item counts as topped out changes with the
        // host player's level.
        if (IsTopIntensifyLvl())
        {
            return UI_ERROR_CODE.ERRORCODE_26;
        }
        return UI_ERROR_CODE.ERRORCODE_SUCCESS;
    }

    /**
    @brief
    镶嵌检查
    返回值：
    @return UI_ERROR_CODE
    */
    public UI_ERROR_CODE CheckCanInlay()
    {
        // Fails once gems fill or exceed the open slots. Example: inlay_num 2 with two gems gives
        // ERRORCODE_29.
        if (GetNowGemNum() >= DynaData.inlay_num)
        {
            return UI_ERROR_CODE.ERRORCODE_29;
        }
        return UI_ERROR_CODE.ERRORCODE_SUCCESS;
    }

    /**
    @brief
    是否可以拆除
    返回值：
    @return UI_ERROR_CODE
    */
    public UI_ERROR_CODE CheckCanUninlay()
    {
        if (GetNowGemNum() > 0)
        {
            return UI_ERROR_CODE.ERRORCODE_SUCCESS;
        }
        return UI_ERROR_CODE.ERRORCODE_14;
    }

    /// <summary>
    /// True when the current reinforce level has reached the cap the host's level allows.
    /// </summary>
    public bool IsTopIntensifyLvl()
    {
        return EquipProp.reinforceLv >= EquipProp.reinforceMaxLv;
    }

    public UI_ERROR_CODE CheckCanIntensifyTransferSrc()
    {
        // Only an item that has at least one reinforce level can serve here; a null EquipProp also
        // fails.
        if (null == EquipProp || EquipProp.reinforceLv <= 0)
        {
            return UI_ERROR_CODE.ERRORCODE_3;
        }
        return UI_ERROR_CODE.ERRORCODE_SUCCESS;
    }

    /// <summary>
    /// Checks the equipment at packType and slot against this one. Each failure has its own code:
    /// missing pack, item or stats give ERRORCODE_1; no equipment slot bit shared with this mask
    /// gives ERRORCODE_4. A reinforce level not strictly higher than this item's gives ERRORCODE_5,
    /// and a level requirement above this item's gives ERRORCODE_6.
    /// </summary>
    public UI_ERROR_CODE CheckCanIntensifyTransferDst(IVTR_TYPE packType, int slot)
    {
        UEInventory pack = null != UEGlobal.GetHostPackSet() ? UEGlobal.GetHostPackSet().GetPack(packType) : null;
        if (null == pack)
        {
            return UI_ERROR_CODE.ERRORCODE_1;
        }
        UEIvtrItem item = pack.GetItem(slot);
        if (null == item)
        {
            return UI_ERROR_CODE.ERRORCODE_1;
        }
        UEIvtrEquip equip = (UEIvtrEquip)item;
        if (null == equip || null == equip.EquipProp || null == EquipProp)
        {
            return UI_ERROR_CODE.ERRORCODE_1;
        }
        if ((EquipMask & equip.EquipMask) == 0)
        {
            return UI_ERROR_CODE.ERRORCODE_4;
        }
        if (equip.EquipProp.reinforceLv <= EquipProp.reinforceLv)
        {
            return UI_ERROR_CODE.ERRORCODE_5;
        }
        if (equip.GetLevelRequirement() > GetLevelRequirement())
        {
            return UI_ERROR_CODE.ERRORCODE_6;
        }
        return UI_ERROR_CODE.ERRORCODE_SUCCESS;
    }

    protected int VisualizeFloatPercent(int p)
    {
        // Adds 0.5 before truncating toward zero, which rounds non-negative products to the
        // nearest integer. Example: p = 3 gives 300.
        return ((int)((float)p * 100.0f + 0.5f));
    }

    public float GetUpgradeRatio(int lv)
    {
        // Levels are one-based, so level 2 reads all_upgrade_ratio[1]. Level 0, a level beyond the
        // table, or no upgrade config returns 0.
        if (null != DynaData && null != UpgradeConfig && lv > 0 && lv <= UpgradeConfig.all_upgrade_ratio.Length)
        {
            return UpgradeConfig.all_upgrade_ratio[lv - 1]; 
        }
        return 0;
    }

    /// <summary>
    /// Returns only the total after both bonuses; the split into reinforce and upgrade parts is
    /// discarded.
    /// </summary>
    public int GetCompareAttribute(int essenceNum)
    {
       
        int add1 = 0, add2 = 0;
        return GetAddAttribute(essenceNum, ref add1, ref add2);
    }

    /// <summary>
    /// The reinforce ratio counts only when reinforceLv &gt; 0, and it uses the advance-adjusted
    /// reinforceRatioChanged. The upgrade ratio comes from DynaData.upgrade_level. Both are passed
    /// as bonuses to the public overload.
    /// </summary>
    protected int GetAddAttribute(int essenceNum, ref int reinforceAdd, ref int upgradeAdd)
    {
        float updateRatio = 0.0f;
        float reinforceRatio = 0.0f;
        if (null != EquipProp)
        {
            if (EquipProp.reinforceLv > 0)
            {
                reinforceRatio = EquipProp.reinforceRatioChanged;
            }
        }
        if (null != UpgradeConfig)
        {
            updateRatio = GetUpgradeRatio(DynaData.upgrade_level);
        }
        return GetAddAttribute(essenceNum, reinforceRatio, updateRatio, ref reinforceAdd, ref upgradeAdd);
    }

    /// <summary>
    /// Turns both bonuses into multipliers and splits the result. Example: essenceNum 100,
    /// reinforce 0.5 and upgrade 0.25 give products 187.5 for the total and 125 for the upgrade
    /// part, each passed through Ceil. By construction, result always equals essenceNum +
    /// upgradeAdd + reinforceAdd, because reinforceAdd is computed as the remainder.
    /// </summary>
    public int GetAddAttribute(int essenceNum, float reinforceRatio, float upgradeRatio, ref int reinforceAdd, ref int upgradeAdd)
    {
        reinforceRatio = reinforceRatio + 1;
        upgradeRatio = upgradeRatio + 1;
        int result = BelraVex.UEMathUtil.Ceil(essenceNum * reinforceRatio * upgradeRatio);
        upgradeAdd = BelraVex.UEMathUtil.Ceil(essenceNum * upgradeRatio) - essenceNum;
        reinforceAdd = result - essenceNum - upgradeAdd;
        return result;
    }
    protected string GetAttackDesc(bool isRecast = false)
    {
        int dmgMin = 0;
        int dmgMax = 0;
        int dmgAvg = 0;
        if (isRecast)
        {
            if (null == DynaData.recast_prop_ratio)
            {
                return null;
            }
            if (null == RandomConfig)
            {
                return null;
            }
            // The recast path rebuilds damage from the essence and the recast ratios, with the
            // same indices and fields that CalEquipProp uses for current stats. The min variation
            // is added to both ends, and max then gets its own extra variation.
            int varDmgMin = (int)(RandomConfig.dmg_var_point[5] * DynaData.recast_prop_ratio.dmg);
            dmgMin = DBEssence.min_dmg + varDmgMin;
            dmgMax = DBEssence.max_dmg + varDmgMin;
            int varMax = (int)(RandomConfig.dmg_max_point[5] * DynaData.recast_prop_ratio.dmg_var);
            dmgMax += varMax;
            // Integer mean, truncated. Example: min 10 and max 15 give 12.
            dmgAvg = (dmgMax + dmgMin) / 2;
            if (dmgMin <= 0 || dmgMax <= 0)
            {
                return null;       // 攻击力一定为非负整数
            }
        }
        else
        {
            // Current-stat path: the values already computed by CalEquipProp are reused.
            if (!EquipProp.IsHasAtk())
            {
                return null;
            }
            dmgMin = EquipProp.damageMin;
            dmgMax = EquipProp.damageMax;
            dmgAvg = EquipProp.damageAvg;
        }
        string attack = string.Empty;
        string attackName = UEGlobal.GetString("ATTACK");
        // Weapons show a min–max range and other types show the average. In both, the shown base
        // already includes the upgrade bonus. The reinforcement bonus appears as a separate figure
        // only when reinforceLv > 0.
        if (IsWeapon())
        {
            int addDmgMin = 0;
            int upgradeMin = 0;
            // Recast values are also scaled by this item's current reinforce and upgrade ratios,
            // because GetAddAttribute reads EquipProp and DynaData.
            GetAddAttribute(dmgMin, ref addDmgMin, ref upgradeMin);
            int addDmgMax = 0;
            int upgradeMax = 0;
            GetAddAttribute(dmgMax, ref addDmgMax, ref upgradeMax);
            if (EquipProp.reinforceLv > 0)
            {
                attack += string.Format(UEGlobal.GetString("EQUIP_PROP_RANGE_INT_EXT_FORMAT"), attackName, dmgMin + upgradeMin, dmgMax + upgradeMax, addDmgMin, addDmgMax);
            }
            else
            {
                attack += string.Format(UEGlobal.GetString("EQUIP_PROP_RANGE_INT_FORMAT"), attackName, dmgMin + upgradeMin, dmgMax + upgradeMax);
            }
        }
        else
        {
            int addAvg = 0;
            int upgradeAvg = 0;
            GetAddAttribute(dmgAvg, ref addAvg, ref upgradeAvg);
            if (EquipProp.reinforceLv > 0)
            {
                attack += string.Format(UEGlobal.GetString("EQUIP_PROP_INT_EXT_FORMAT"), attackName, dmgAvg + upgradeAvg, addAvg);
            }
            else
            {
                attack += string.Format(UEGlobal.GetString("EQUIP_PROP_INT_FORMAT"), attackName, dmgAvg + upgradeAvg);
            }
        }

        return attack;
    }
    protected string GetDefenceDesc(bool isRecast = false)
    {
        int defVal = 0;
        if (isRecast)
        {
            if (null == DynaData.recast_prop_ratio)
            {
                 return null;
            }
            if (null == RandomConfig)
            {
                return null;
            }
            // Recast defence reads def_point[5] scaled by recast_prop_ratio.def, mirroring the
            // current-stat formula in CalEquipProp.
            int varDef = (int)(RandomConfig.def_point[5] * DynaData.recast_prop_ratio.def);
            defVal = DBEssence.defence + varDef;
            if (defVal <= 0)
            {
                return null;              // 防御力一定为非负整数
            }
        }
        else
        {
            if (!EquipProp.IsHasDef())
            {
                return null;
            }
            defVal = EquipProp.defence;
        }
        int addDef = 0;
        int upgradeAdd = 0;
        GetAddAttribute(defVal, ref addDef, ref upgradeAdd);
        string defence = string.Empty;
        string defenceName = UEGlobal.GetString("DEFENCE");
        if (EquipProp.reinforceLv > 0)
        {
            defence += string.Format(UEGlobal.GetString("EQUIP_PROP_INT_EXT_FORMAT"), defenceName, defVal + upgradeAdd, addDef);
        }
        else
        {
            defence += string.Format(UEGlobal.GetString("EQUIP_PROP_INT_FORMAT"), defenceName, defVal + upgradeAdd);
        }
        return defence;
    }
    protected string GetHpDesc(bool isRecast = false)
    {
        int hp = 0;
        if (isRecast)
        {
            if (null == DynaData.recast_prop_ratio)
            {
                return null;
            }
            if (null == RandomConfig)
            {
                return null;
            }
            // Recast HP reads hp_point[5] scaled by recast_prop_ratio.max_hp, mirroring
            // CalEquipProp.
            int varHp = (int)(RandomConfig.hp_point[5] * DynaData.recast_prop_ratio.max_hp);
            hp = DBEssence.hp + varHp;
            if (hp <= 0)
            {
                return null;////错误的生命冠值参数"              
            }
        }
        else
        {
            if (!EquipProp.IsHasHpAdded())
            {
                return null;
            }
            hp = EquipProp.hpAdded;
        }
        int upgradeAdd = 0;
        int addHp = 0;
        GetAddAttribute(hp, ref addHp, ref upgradeAdd);
        string hpDesc = string.Empty;
        string hpName = UEGlobal.GetString("HP");
        if (EquipProp.reinforceLv > 0)
        {
            hpDesc += string.Format(UEGlobal.GetString("EQUIP_PROP_INT_EXT_FORMAT"), hpName, hp + upgradeAdd, addHp);
        }
        else
        {
            hpDesc += string.Format(UEGlobal.GetString("EQUIP_PROP_INT_FORMAT"), hpName, hp + upgradeAdd);
        }
        return hpDesc;
    }
    protected string GetHitDesc(bool isRecast = false)
    {
        int hit = 0;
        if (isRecast)
        {
            if (null == DynaData.recast_prop_ratio)
            {
                return null;
            }
            if (null == RandomConfig)
            {
                return null;
            }
            // Recast hit reads hit_point[3] scaled by recast_prop_ratio.attack, the same index and
            // ratio field CalEquipProp uses for current hit.
            int varHit = (int)(RandomConfig.hit_point[3] * DynaData.recast_prop_ratio.attack);
            hit = DBEssence.hit + varHit;
            if (hit <= 0)
            {
                return null;////错误的准确度参数"              
            }
        }
        else
        {
            if (!EquipProp.IsHasHit())
            {
                return null;
            }
            hit = EquipProp.hit;
        }
        int upgradeAdd = 0;
        int addHit = 0;
        GetAddAttribute(hit, ref addHit, ref upgradeAdd);
        string strHit = string.Empty;
        string hitName = UEGlobal.GetString("HIT");
        if (EquipProp.reinforceLv > 0)
        {
            strHit += string.Format(UEGlobal.GetString("EQUIP_PROP_INT_EXT_FORMAT"), hitName, hit + upgradeAdd, addHit);
        }
        else
        {
            strHit += string.Format(UEGlobal.GetString("EQUIP_PROP_INT_FORMAT"), hitName, hit + upgradeAdd);
        }
        return strHit;
    }
    protected string GetDodgeDesc(bool isRecast = false)
    {
        int dodge = 0;
        if (isRecast)
        {
            if (null == DynaData.recast_prop_ratio)
            {
                return null;
            }
            if (null == RandomConfig)
            {
                return null;
            }
            // Recast dodge reads jouk_point[3] scaled by recast_prop_ratio.armor, matching
            // CalEquipProp.
            int varDodge = (int)(RandomConfig.jouk_point[3] * DynaData.recast_prop_ratio.armor);
            dodge = DBEssence.dodge + varDodge;
            if (dodge <= 0)
            {
                return null;////错误的闪避度参数"              
            }
        }
        else
        {
            if (!EquipProp.IsHasDodge())
            {
                return null;
            }
            dodge = EquipProp.dodge;
        }
        int upgradeAdd = 0;
        int addDodge = 0;
        GetAddAttribute(dodge, ref addDodge, ref upgradeAdd);
        string strDodge = string.Empty;
        // The dodge line is labelled with the "ARMOR" string.
        string dodgeName = UEGlobal.GetString("ARMOR");
        if (EquipProp.reinforceLv > 0)
        {
            strDodge += string.Format(UEGlobal.GetString("EQUIP_PROP_INT_EXT_FORMAT"), dodgeName, dodge + upgradeAdd, addDodge);
        }
        else
        {
            strDodge += string.Format(UEGlobal.GetString("EQUIP_PROP_INT_FORMAT"), dodgeName, dodge + upgradeAdd);
        }
        return strDodge;
    }

    public List<string> GetBasePropDesc(bool isRecast = false)
    {
        // Collects lines in a fixed order: attack, defence, HP, hit, dodge. A builder that returns
        // null or an empty string is left out, and MP gets no line here.
        List<string> list = new List<string>();          // list为没有引用计数的类
        string attack = null;
        //攻击力
        attack = GetAttackDesc(isRecast);
        if (!string.IsNullOrEmpty(attack))
        {
            list.Add(attack);
        }
        //防御力
        attack = GetDefenceDesc(isRecast);
        if (!string.IsNullOrEmpty(attack))
        {
            list.Add(attack);
        }
        // 生命冠值    
        attack = GetHpDesc(isRecast);
        if (!string.IsNullOrEmpty(attack))
        {
            list.Add(attack);
        }
        //准确度
        attack = GetHitDesc(isRecast);
        if (!string.IsNullOrEmpty(attack))
        {
            list.Add(attack);
        }
        //闪避度
        attack = GetDodgeDesc(isRecast);
        if (!string.IsNullOrEmpty(attack))
        {
            list.Add(attack);
        }
        return list;
    }

    protected virtual int GetSpecialLvl(string fmt)
    {
        // Returns the reinforce level when it is positive, otherwise -1; a null EquipProp counts
        // as level 0.
        int nFlag = (null == EquipProp) ? 0 : EquipProp.reinforceLv;
        if (nFlag > 0)
        {
            fmt = string.Format("+{0}", nFlag);
            return nFlag;
        }
        return -1;
    }

    public void GetSuiteEquipDesc(out string suitename, out string[] equipnames, out string[] addondescs)
    {
        // All three outputs are null when the template has no suit id or the suit config cannot be
        // resolved.
        if (DBEssence.id_suit_conf == 0)
        {
            suitename = null;
            equipnames = null;
            addondescs = null;
            return;
        }

        DATA_TYPE dataType;
        SUITE_CONFIG suite = UEGlobal.GetDataMan().GetData(DBEssence.id_suit_conf, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SUITE_CONFIG;
        if (null == suite || dataType != DATA_TYPE.DT_SUITE_CONFIG)
        {
            suitename = null;
            equipnames = null;
            addondescs = null;
            return;
        }

        //装备部分key DT_ITEM_ESSENCE ItemName
        bool[] arrEquiped;
        // Counts worn parts without assuming this item is put on, so the header shows the real
        // current count.
        int curQty = GetSuitCurEquipCount(false, out arrEquiped);
        int equipNum = 0;
        for (int i = 0; i < suite.equip_parts.Length; i++)
        {
            if (suite.equip_parts[i] > 0)
            {
                ++equipNum;
            }
        }
        // The header is formatted with the suit name, the number of parts currently worn, and the
        // number of nonzero part ids.
        suitename = string.Format(UEGlobal.GetString("EQUIP_PROP_SUIT_NAME"), suite.name, curQty, equipNum);
        equipnames = new string[suite.equip_parts.Length];
        // Part names are filled only when the worn-flag array matches the suit's part list;
        // otherwise equipnames keeps null entries. A worn part gets flag 2 and an unworn part flag
        // 0.
        if (null != arrEquiped && arrEquiped.Length == suite.equip_parts.Length)
        {
            for (int i = 0; i < equipNum; i++)
            {
                int nFlag = arrEquiped[i] ? 2 : 0;
                equipnames[i] = GetDescText(nFlag, false, UEDataUtil.GetItemName(suite.equip_parts[i]));
            }
        }

        //附加部分key 
        addondescs = new string[suite.active_addon_id.Length];
        // Tier i is active when i < worn count − 1. Example: three worn parts give num 2, so tiers
        // 0 and 1, shown as 2-piece and 3-piece, get flag 2.
        int num = curQty - 1;         //从2件套开始计算
        for (int i = 0; i < suite.active_addon_id.Length; i++)
        {
            if (0 == suite.active_addon_id[i])
            {
                continue;
            }

            ADDON_PACKAGE_CONFIG addon = (null != UEGlobal.GetDataMan() ? UEGlobal.GetDataMan().GetData(suite.active_addon_id[i], ID_SPACE.ID_SPACE_CONFIG, out dataType) : null) as ADDON_PACKAGE_CONFIG;
            if (null != addon && dataType == DATA_TYPE.DT_ADDON_PACKAGE_CONFIG)
            {
                int nFlag = i < num ? 2 : 0;
                //取到 addon的描述字符
                List<AddonProp> proplist = UEPropUtil.GetAddonPropsByAddonPackID(addon.id);
                string strAdd = null;
                if (null != proplist && proplist.Count > 0)
                {
                    // Only the first property of each addon package is shown; a package with no
                    // properties passes a null description.
                    strAdd = proplist[0].GetDesc();
                }
                // The shown piece count is i + 2, so the first tier reads as the two-piece bonus.
                addondescs[i] = GetDescText(nFlag, false, UEGlobal.GetString("EQUIP_PROP_SUIT_ADDON"), (i + 2), strAdd);
            }
        }
    }

    /// <summary>
    /// Counts suit parts present in the host's Equips list and marks each matching part index in
    /// arrEquiped. A missing suit config returns 0 with arrEquiped null. An empty or missing Equips
    /// list returns 0 even when assumePuton is set.
    /// </summary>
    private int GetSuitCurEquipCount(bool assumePuton, out bool[] arrEquiped)
    {
        DATA_TYPE dataType;
        SUITE_CONFIG suite = UEGlobal.GetDataMan().GetData(DBEssence.id_suit_conf, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SUITE_CONFIG;
        if (null == suite || dataType != DATA_TYPE.DT_SUITE_CONFIG)
        {
            arrEquiped = null;
            return 0;
        }

        arrEquiped = new bool[suite.equip_parts.Length];
        uint[] equips = UEGlobal.GetHostPlayer()!=null?UEGlobal.GetHostPlayer().Equips:null;
        //返回值为0的情况: 角色没有携带任何装备；假如穿戴当前装备的话，那么不管是何种情况下，必然有值的（C和C++的区别很大）
        if (null == equips || equips.Length <= 0)
        {
            return 0;
        }

        bool isFindTid = false;
        int cnt = 0;
        List<uint> eqList = new List<uint>(equips);
        for (int i = 0; i < suite.equip_parts.Length; i++)
        {
            if (suite.equip_parts[i] == 0)
            {
                continue;
            }
            // Each match is blanked in a working copy, so two suit parts with the same template id
            // need two worn items. Example: parts {A, A, B} with worn {A, B} count 2, not 3.
            int idx = eqList.IndexOf(suite.equip_parts[i]);
            if (idx != -1)
            {
                cnt++;
                arrEquiped[i] = true;
                eqList[idx] = 0;       // 防止同名套装导致的属性错误
                if (suite.equip_parts[i] == Tid)
                {
                    isFindTid = true;
                }
            }
        }
        // With assumePuton, this item's Tid is counted once more and marked on its first matching
        // part, unless it was already among the worn matches.
        if (assumePuton && !isFindTid)
        {
            for (int i = 0; i < suite.equip_parts.Length; i++)
            {
                if (suite.equip_parts[i] == Tid)
                {
                    ++cnt;
                    arrEquiped[i] = true;
                    break;
                }
            }
        }
        return cnt;
    }

    /// <summary>
    /// Sum of the essence, refine, special-addon, enhancement and advance parts, truncated to int.
    /// Suit fight power is not part of this sum. Returns -1 when EquipProp is null.
    /// </summary>
    public int GetFinalFightPower(bool assumePuton)
    {
        if (null != EquipProp)
        {
            float enhanceFightPower = GetEnhanceFightPower(assumePuton);
            int advanceFightPower = GetEquipAdvanceFightPower();
            return (int)(EquipProp.essFightPower + EquipProp.refineFightPower + EquipProp.specAddonFightPower + enhanceFightPower + advanceFightPower);
        }
        return -1;
    }


    /**
    @brief
    获取强化后的战力变化值
    返回值：
    @return float
    */
    private float GetEnhanceFightPower(bool assumePuton)
    {
        // Missing template data or a missing equipment inventory gives 0.
        if (null == DBEssence)
        {
            return 0;
        }
        UEInventory pack = (null != UEGlobal.GetHostPackSet()) ? UEGlobal.GetHostPackSet().GetPack(IVTR_TYPE.IVTR_EQUIPMENT) : null;
        if (null == pack)
        {
            return 0;
        }

        float reinforceRatio = 0;
        // FindItem searches by template id, so with two identical items equipped it may return the
        // other instance, and the reference check below then fails for this one.
        int slot = pack.FindItem(Tid);
        UEIvtrItem item = null;
        if (slot >= 0)
        {
            item = pack.GetItem(slot);
        }

        // The item's own reinforce ratio applies when this exact instance is the one found in the
        // equipment inventory.
        if (null != item && item == this && null != EquipProp)
        {
            reinforceRatio = EquipProp.reinforceRatioChanged; 
        }
        else
        {
            if (assumePuton)
            {
                // With assumePuton, an item that is not worn takes the reinforce ratio of whatever
                // occupies the slot GetEquipSlot picks. The comparison therefore uses the
                // reinforcement of the item it would replace; an empty slot leaves the ratio at 0.
                UEIvtrEquip vEquip = pack.GetItem((int)GetEquipSlot()) as UEIvtrEquip; // 替换
                if (null != vEquip && null != vEquip.EquipProp)
                {
                    reinforceRatio = vEquip.EquipProp.reinforceRatioChanged;
                }
            }
            else
            {
                reinforceRatio = EquipProp.reinforceRatioChanged;
            }
        }

        // The upgrade ratio always comes from this item's own upgrade level. Both ratios are
        // passed to CalEnhanceFightPower as multipliers (bonus + 1).
        float upgradeRatio = GetUpgradeRatio(DynaData.upgrade_level);
        return CalEnhanceFightPower(reinforceRatio + 1, upgradeRatio + 1);
    }

    /// <summary>
    /// Returns ids of the suit addon packages active for the worn count: package i counts when i
    /// &lt; count − 1. Example: three worn parts give packages 0 and 1, and a count of 0 or 1 gives
    /// an empty list.
    /// </summary>
    private List<uint> GetSuitAddonPacks(bool assumePuton)
    {
        List<uint> addonpacks = new List<uint>();
        bool[] arrEquipd;
        int curQty = GetSuitCurEquipCount(assumePuton, out arrEquipd);
        DATA_TYPE dataType;
        SUITE_CONFIG suite = UEGlobal.GetDataMan().GetData(DBEssence.id_suit_conf, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SUITE_CONFIG;
        if (null == suite || dataType != DATA_TYPE.DT_SUITE_CONFIG)
        {
            return addonpacks;
        }
        if (curQty > 0)
        {
            int startQty = curQty - 1;         //从2件套开始计算
            for (int i = 0; i < suite.active_addon_id.Length; i++)
            {
                if (0 == suite.active_addon_id[i])
                {
                    continue;
                }

                ADDON_PACKAGE_CONFIG addon = UEGlobal.GetDataMan().GetData(suite.active_addon_id[i], ID_SPACE.ID_SPACE_CONFIG, out dataType) as ADDON_PACKAGE_CONFIG;
                if (null != addon && dataType == DATA_TYPE.DT_ADDON_PACKAGE_CONFIG && i < startQty)
                {
                    addonpacks.Add(addon.id);
                }
            }
        }
        //在套装个数没有达到2套时返回的addonpacks 为空
        return addonpacks;
    }
    /// <summary>
    /// Expands each active package id into its properties; each id is resolved again through the
    /// data manager before expansion.
    /// </summary>
    private List<AddonProp> GetSuitAddonProps(bool assumePuton)
    {
        List<AddonProp> proplist = new List<AddonProp>();
        List<uint> ids = GetSuitAddonPacks(assumePuton);
        for (int i = 0; i < ids.Count; i++)
        {
            if (0 == ids[i])
            {
                continue;
            }
            DATA_TYPE dataType;
            ADDON_PACKAGE_CONFIG addon = UEGlobal.GetDataMan().GetData(ids[i], ID_SPACE.ID_SPACE_CONFIG, out dataType) as ADDON_PACKAGE_CONFIG;
            if (null != addon && dataType == DATA_TYPE.DT_ADDON_PACKAGE_CONFIG)
            {
                proplist.AddRange(UEPropUtil.GetAddonPropsByAddonPackID(addon.id));
            }
        }
        return proplist;
    }

    /// <summary>
    /// Adds up the positive fight_power of each active suit package; packages with zero or negative
    /// power add nothing.
    /// </summary>
    private int GetSuitFightPower(bool assumePuton)
    {
        int cnt = 0;
        List<uint> ids = GetSuitAddonPacks(assumePuton);
        for (int i = 0; i < ids.Count; i++)
        {
            if (0 == ids[i])
            {
                continue;
            }
            DATA_TYPE dataType;
            ADDON_PACKAGE_CONFIG addon = UEGlobal.GetDataMan().GetData(ids[i], ID_SPACE.ID_SPACE_CONFIG, out dataType) as ADDON_PACKAGE_CONFIG;
            if (null != addon && dataType == DATA_TYPE.DT_ADDON_PACKAGE_CONFIG && addon.fight_power > 0)
            {
                cnt += addon.fight_power;
            }
        }
        return cnt;
    }


    public string GetProfReqDesc()
    {
        bool isAll = true;
        // Bits 1 up to UEProf.SIZE − 1 are tested and bit 0 is ignored. When every one is set, the
        // all-professions string is returned.
        for (int i = 1; i < (int)UEProf.SIZE; i++)
        {
            if (((1 << i) & ProfReq) == 0)
            {
                isAll = false;
                break;
            }
        }
        if (isAll)
        {
            return UEGlobal.GetString("ALL_PROF");
        }

        string ret = string.Empty;
        int colorFlag;
        int prof = UEGlobal.GetHostPlayer().Profession;
        // The colour prefix depends on whether the host's own profession bit is set: flag 2 if it
        // is, flag 6 if not.
        if (((1 << prof) & ProfReq) != 0)
        {
            colorFlag = 2;
        }
        else
        {
            colorFlag = 6;
        }

        // Lists the names of all set bits in ascending order. Example: bits 1 and 2 set gives
        // "name1,name2" once the trailing comma is trimmed.
        for (int i = 1; i < (int)UEProf.SIZE; i++)
        {
            if (((1 << i) & ProfReq) != 0)
            {
                ret += UEPlayerUtil.GetProfessionName(i);
                ret += ",";
            }
        }
        ret = ret.TrimEnd(',');
        return UEUtility.GetColorStr(colorFlag) + ret;
    }

    /**
    @brief
    设定重算装备属性
    返回值：
    @param:none
    @return：none
    */
    private void CalEquipProp()
    {
        // Recomputes EquipProp in a fixed order: base stats with random bonuses, reinforcement
        // ratios and next-attempt costs, the gem type mask, then the fight-power parts. It exits
        // without changes when the essence, EquipProp or DynaData is null.
        if (null == DBEssence)
        {
            return;
        }
        if (null == EquipProp)
        {
            return;
        }
        if (null == DynaData)
        {
            return;
        }
        // Holds the weighted sum of the random bonuses. It stays 0 when there is no random config,
        // so essFightPower then equals the template fight power.
        float varFight = 0.0f;
        //取得各个属性的随机加成值
        if (null != RandomConfig)
        {
            // Each random bonus is a config entry times the instance ratio, truncated to int. The
            // min-damage bonus goes onto both ends of the range.
            int varDmgMin = (int)(RandomConfig.dmg_var_point[5] * DynaData.prop_ratio.dmg);
            EquipProp.damageMin = DBEssence.min_dmg + varDmgMin;
            EquipProp.damageMax = DBEssence.max_dmg + varDmgMin;
            // Weights per bonus point: min damage 5, extra max 2.5, defence 15, HP 0.3, hit and
            // dodge 12.5. Example: a min bonus of 4 and a defence bonus of 2 add 20 + 30 = 50.
            varFight += varDmgMin * 5.0f;
            int varMax = (int)(RandomConfig.dmg_max_point[5] * DynaData.prop_ratio.dmg_var);
            EquipProp.damageMax += varMax;
            varFight += varMax * 5.0f / 2.0f;
            EquipProp.damageAvg = (EquipProp.damageMin + EquipProp.damageMax) / 2;
            int varDef = (int)(RandomConfig.def_point[5] * DynaData.prop_ratio.def);
            EquipProp.defence = DBEssence.defence + varDef;
            varFight += varDef * 15;
            int varHp = (int)(RandomConfig.hp_point[5] * DynaData.prop_ratio.max_hp);
            EquipProp.hpAdded = DBEssence.hp + varHp;
            varFight += varHp * 0.3f;
            int varHit = (int)(RandomConfig.hit_point[3] * DynaData.prop_ratio.attack);
            EquipProp.hit = DBEssence.hit + varHit;
            varFight += varHit * 12.5f;
            int varDodge = (int)(RandomConfig.jouk_point[3] * DynaData.prop_ratio.armor);
            EquipProp.dodge = DBEssence.dodge + varDodge;
            varFight += varDodge * 12.5f;
        }
        else
        {
            // Without a random config EquipProp is replaced by a new object, so fields from
            // earlier runs, such as reinforcement values, start from defaults, and callers still
            // holding the old object keep its values. Only this branch sets mpAdded.
            EquipProp = new ENHANCE_PROPERTY();
            EquipProp.damageMin = DBEssence.min_dmg;
            EquipProp.damageMax = DBEssence.max_dmg;
            EquipProp.damageAvg = (EquipProp.damageMin + EquipProp.damageMax) / 2;
            EquipProp.defence = DBEssence.defence;
            EquipProp.hpAdded = DBEssence.hp;
            EquipProp.mpAdded = DBEssence.mp;
            EquipProp.hit = DBEssence.hit;
            EquipProp.dodge = DBEssence.dodge;
        }

        EquipProp.reinforceLv = DynaData.enhance_level;
        uint id_addon = DBEssence.ext_ID;
        // Reinforcement ratios and costs are refreshed only when ext_ID is nonzero and the enhance
        // addon config resolves. Otherwise the values already on EquipProp stay as they were.
        if (id_addon != 0)
        {
            bool isEquipAdvance = false;
            float reinforceRatio = 0.0f;

            DATA_TYPE dataType;
            UEIvtrEquipAdvance advanceInfo = DynaData.equip_advance;
            // Advance scaling applies only above advance level 1. The multiplier is 1 + the
            // advance reinforce ratio. Example: an advance ratio of 0.1 and a reinforce ratio of
            // 0.5 give a changed ratio of 0.55.
            if (null != advanceInfo && advanceInfo.CanEquipAdvance() && advanceInfo.GetCurrentEquipAdvanceLevel() > 1)
            {
                isEquipAdvance = true;
                reinforceRatio = 1.0f + advanceInfo.GetCurrentEquipReinforceRatio();
            }
      
            ENHANCE_ADDON_CONFIG addon = (ENHANCE_ADDON_CONFIG)UEGlobal.GetDataMan().GetData(id_addon, ID_SPACE.ID_SPACE_CONFIG, out dataType);
            if (null != addon && dataType == DATA_TYPE.DT_ENHANCE_ADDON_CONFIG)
            {
                ENHANCE_RATIO_CONFIG config = (ENHANCE_RATIO_CONFIG)UEGlobal.GetDataMan().GetData(DBEssence.id_enhance_data_conf, ID_SPACE.ID_SPACE_CONFIG, out dataType);
                // A level beyond the last table index shows the last ratio, with no next ratio and
                // zero costs. Example: a 40-entry table at level 41 reads index 39.
                if (EquipProp.reinforceLv > (addon.ratio_addon.Length - 1))
                {
                    // 大于最大等级:显示满等级数值
                    int maxOrd = addon.ratio_addon.Length - 1;
                    EquipProp.reinforceRatio = addon.ratio_addon[maxOrd];  
                    EquipProp.nextReinforceRatio = 0.0f;
                    EquipProp.reinforceNeedTid = 0u;
                    EquipProp.reinforceNeedCount = 0u;
                    EquipProp.reinforceNeedMoney = 0u;
                    EquipProp.reinforceSucRatio = 0;
                    if (isEquipAdvance)
                    {
                        EquipProp.reinforceRatioChanged = EquipProp.reinforceRatio * reinforceRatio;
                        EquipProp.nextRefinforceRatioChanged = 0.0f;
                    }
                    else
                    {
                        EquipProp.reinforceRatioChanged = EquipProp.reinforceRatio;
                        EquipProp.nextRefinforceRatioChanged = 0.0f;
                    }
                }
                else
                {
                    //  reinforceLv < 40;
                    if (EquipProp.reinforceLv > 0)  // >=1
                    {
                        // Level n reads index n − 1 for the current ratio and index n for the next
                        // one. Example: level 3 reads ratio_addon[2] and ratio_addon[3].
                        EquipProp.reinforceRatio = addon.ratio_addon[EquipProp.reinforceLv - 1];
                        EquipProp.nextReinforceRatio = addon.ratio_addon[EquipProp.reinforceLv];
                        if (isEquipAdvance)
                        {
                            EquipProp.reinforceRatioChanged = EquipProp.reinforceRatio * reinforceRatio;
                            EquipProp.nextRefinforceRatioChanged = EquipProp.nextReinforceRatio * reinforceRatio;
                        }
                        else
                        {
                            EquipProp.reinforceRatioChanged = EquipProp.reinforceRatio;
                            EquipProp.nextRefinforceRatioChanged = EquipProp.nextReinforceRatio;
                        }
                    }
                    else
                    {
                        // At level 0 there is no current bonus, and the next ratio is the first
                        // table entry.
                        EquipProp.reinforceRatio = 0.0f;
                        EquipProp.nextReinforceRatio = addon.ratio_addon[0];
                        if (isEquipAdvance)
                        {
                            EquipProp.reinforceRatioChanged = 0.0f * reinforceRatio;
                            EquipProp.nextRefinforceRatioChanged = EquipProp.nextReinforceRatio * reinforceRatio;
                        }
                        else
                        {
                            EquipProp.reinforceRatioChanged = 0.0f;
                            EquipProp.nextRefinforceRatioChanged = EquipProp.nextReinforceRatio;
                        }
                    }
                    if (null != config)
                    {
                        // Cost and success data are indexed by the current level, so level 0 reads
                        // entry 0. A missing ratio config leaves the previous cost values in
                        // place.
                        EquipProp.reinforceNeedTid = config.data_conf[EquipProp.reinforceLv].enhance_item_id1;
                        EquipProp.reinforceNeedCount = config.data_conf[EquipProp.reinforceLv].enhance_item_num;
                        EquipProp.reinforceNeedMoney = config.data_conf[EquipProp.reinforceLv].enhance_item_money;
                        EquipProp.reinforceSucRatio = config.data_conf[EquipProp.reinforceLv].enhance_ratio_by_level;
                    }
                }
            }
        }


        // 宝石类型计算
        GEM_ESSENCE dataGem = null;
        // Reset on every run, then each valid gem ORs in 1 << gem_type. Example: gems of types 1
        // and 3 give 0b1010 = 10; duplicate types add nothing more.
        GemTypeMask = 0;
        if (null != DynaData.inlay_id)
        {
            DATA_TYPE dataType;
            int ctr = DynaData.inlay_id.Length;
            for (int i = 0; i < ctr; i++)
            {
                if (DynaData.inlay_id[i] != 0)
                {
                    dataGem = UEGlobal.GetDataMan().GetData(DynaData.inlay_id[i], ID_SPACE.ID_SPACE_ESSENCE, out dataType) as GEM_ESSENCE;
                    if (null != dataGem && dataType == DATA_TYPE.DT_GEM_ESSENCE)
                    {
                        GemTypeMask |= (1 << dataGem.gem_type); // 宝石类型合计
                    }
                }
            }
        }

        // Template fight power plus the random-bonus weight, truncated to int.
        EquipProp.essFightPower = DBEssence.fight_power + (int)varFight;
        if (null != DynaData.refine_addon)
        {
            int ctr = DynaData.refine_addon.Length;
            REFINE_ADDON_CONFIG refine = null;
            // The refine total is reset only when a refine array exists; without one the previous
            // value stays.
            EquipProp.refineFightPower = 0;
            for (int i = 0; i < ctr; i++)
            {
                if (null == DynaData.refine_addon[i] || DynaData.refine_addon[i].id == 0)
                {
                    continue;
                }
                // Negative ids are logged and skipped; the remaining entries are still scored.
                if (DynaData.refine_addon[i].id < 0)
                {
                    BelraVex.UELogMan.LogError(Tid + ", DynaData.refine_addon[i].id == " + DynaData.refine_addon[i].id, BelraVex.LoggerFile.LF_DEFAULT);
                    continue;
                }
                DATA_TYPE dataType;
                refine = (UEGlobal.GetDataMan().GetData((uint)DynaData.refine_addon[i].id, ID_SPACE.ID_SPACE_CONFIG, out dataType)) as REFINE_ADDON_CONFIG;
                if (refine != null && dataType == DATA_TYPE.DT_REFINE_ADDON_CONFIG)
                {
                    float upgradeRatio = 1.0f;   // 不要多算一次暴击系数
                    // The multiplier is 1 plus the merge strengthen factor, which is 0 when the
                    // advance data does not allow advancing.
                    float updateFactor = 1.0f + GetEquipMergeStrengthenFactor();
                    DATA_TYPE type;
                    // The same id is resolved a second time to read high; a nonzero high replaces
                    // the default of 1.
                    REFINE_ADDON_CONFIG tmp = (UEGlobal.GetDataMan().GetData((uint)DynaData.refine_addon[i].id, ID_SPACE.ID_SPACE_CONFIG, out type)) as REFINE_ADDON_CONFIG;
                    if (tmp != null && type == DATA_TYPE.DT_REFINE_ADDON_CONFIG && tmp.high != 0)
                    {
                        upgradeRatio = tmp.high;
                    }
                    if (upgradeRatio >= 1.0f)
                    {
                        //升级以后的战力，减去基准战力，因为基准战力不乘暴击系数
                        int deltaPower = UEPropUtil.GetRefineAddonFightPower(refine, 1.0f, refine.combat, this);
                        // The ratio times the scaled high is truncated first, then multiplied by
                        // base power per unit of scaled high. Example: ratio 0.5, high 10, factor
                        // 1, base power 40 gives (int)5 × 4 = 20.
                        EquipProp.refineFightPower += (int)(((int)(DynaData.refine_addon[i].ratio * (upgradeRatio * updateFactor)) * (deltaPower * updateFactor / (upgradeRatio * updateFactor))));
                    }
                    else
                    {
                        // When high is below 1, the power is ratio × base power × factor, without
                        // the truncation step.
                        EquipProp.refineFightPower += (int)(DynaData.refine_addon[i].ratio * UEPropUtil.GetRefineAddonFightPower(refine, 1.0f, refine.combat, this) * updateFactor);
                    }
                }
            }
        }

        // Group 0 leaves the previous special-addon power unchanged. A negative group is logged
        // and also leaves it unchanged.
        if (DynaData.spec_addon_group != 0)
        {
            if (DynaData.spec_addon_group < 0)
            {
                BelraVex.UELogMan.LogError(Tid + ", DynaData.spec_addon_group == " + DynaData.spec_addon_group, BelraVex.LoggerFile.LF_DEFAULT);
            }
            else
            {
                EquipProp.specAddonFightPower = UEPropUtil.GetFightPowerByAddonPackID((uint)DynaData.spec_addon_group);
            }
        }
    }

    public List<string> GetAddonDesc(bool haveGemSlot = false, bool recast = false)
    {
        List<string> list = new List<string>();
        // One description per property, in the order GetAddon returns them.
        List<AddonProp> proplist = GetAddon(haveGemSlot, recast);
        for (int i = 0; i < proplist.Count; i++)
        {
            list.Add(proplist[i].GetDesc());
        }
        return list;
    }

    public List<AddonProp> GetAddon(bool haveGemSlot = false, bool recast = false)
    {
        // Special-addon properties come first, then refine properties. Null entries are skipped,
        // and gem-slot-count properties are dropped unless haveGemSlot is set.
        List<AddonProp> proplist = new List<AddonProp>();
        List<AddonProp> templist = GetSpecAddonProps(recast);
        for (int i = 0; i < templist.Count; i++)
        {
            if (null == templist[i])
            {
                continue;
            }

            if (templist[i].type == (uint)PropType.PROPERTY_GEM_MAX_NUM && !haveGemSlot)    // 宝石孔数改为由装备baseprop配置
            {
                continue;
            }
            proplist.Add(templist[i]);
        }
        templist = GetRefineAddonProps(recast);
        for (int i = 0; i < templist.Count; i++)
        {
            if (null == templist[i])
            {
                continue;
            }
            if (templist[i].type == (uint)PropType.PROPERTY_GEM_MAX_NUM && !haveGemSlot)
            {
                continue;
            }
            proplist.Add(templist[i]);
        }
        return proplist;
    }

    public int GetReinforceLevelAfterEquip()
    {
        UEIvtrEquip destEquip = UIUtility.GetDestEquip(this);
        // Reinforce level of the equipment UIUtility.GetDestEquip returns for this item, or 0 when
        // there is none or it has no stats.
        return (null == destEquip || null == destEquip.EquipProp) ? 0 : destEquip.EquipProp.reinforceLv;
    }

    /// <summary>
    /// Builds the base stats, including reinforce and upgrade bonuses, as AddonProps for
    /// comparison. A weapon gives separate min and max damage entries; other types give one
    /// PROPERTY_DMG_MIN entry holding the average. Hit is stored under PROPERTY_FAKE_DODGE and
    /// dodge under PROPERTY_ARMOR. Stats that are not positive are left out.
    /// </summary>
    public List<AddonProp> GetCompareBaseProps()
    {
        List<AddonProp> proplist = new List<AddonProp>();
        AddonProp addonProp;

        UEIvtrEquip destEquip = UIUtility.GetDestEquip(this);
        if (EquipProp.IsHasAtk())
        {
            if (IsWeapon())
            {
                addonProp = new AddonProp();
                addonProp.type = (uint)PropType.PROPERTY_DMG_MIN;
                addonProp.isInt = true;
                addonProp.intValue = GetCompareAttribute(EquipProp.damageMin);
                proplist.Add(addonProp);
                addonProp = new AddonProp();
                addonProp.type = (uint)PropType.PROPERTY_DMG_MAX;
                addonProp.isInt = true;
                addonProp.intValue = GetCompareAttribute(EquipProp.damageMax);
                proplist.Add(addonProp);
            }
            else
            {
                addonProp = new AddonProp();
                addonProp.type = (uint)PropType.PROPERTY_DMG_MIN;
                addonProp.isInt = true;
                addonProp.intValue = GetCompareAttribute(EquipProp.damageAvg);
                proplist.Add(addonProp);
            }
        }
        if (EquipProp.IsHasDef())
        {
            addonProp = new AddonProp();
            addonProp.type = (uint)PropType.PROPERTY_DEF;
            addonProp.isInt = true;
            addonProp.intValue = GetCompareAttribute(EquipProp.defence);
            proplist.Add(addonProp);
        }
        if (EquipProp.IsHasHpAdded())
        {
            addonProp = new AddonProp();
            addonProp.type = (uint)PropType.PROPERTY_MAXHP;
            addonProp.isInt = true;
            addonProp.intValue = GetCompareAttribute(EquipProp.hpAdded);
            proplist.Add(addonProp);
        }
        if (EquipProp.IsHasHit())
        {
            addonProp = new AddonProp();
            addonProp.type = (uint)PropType.PROPERTY_FAKE_DODGE;
            addonProp.isInt = true;
            addonProp.intValue = GetCompareAttribute(EquipProp.hit);
            proplist.Add(addonProp);
        }
        if (EquipProp.IsHasDodge())
        {
            addonProp = new AddonProp();
            addonProp.type = (uint)PropType.PROPERTY_ARMOR;
            addonProp.isInt = true;
            addonProp.intValue = GetCompareAttribute(EquipProp.dodge);
            proplist.Add(addonProp);
        }
        return proplist;
    }

    /**
    @brief
    取得附加属性的数量
    返回值：
    @return int
    */
    public int GetAddonPropsNum()
    {
        if (null != DBEssence)
        {
            // Never less than 1, even when the template lists zero addons or has no template data.
            return Math.Max(DBEssence.addon_num, 1);
        }
        return 1;
    }

    /// <summary>
    /// True when the refine addon config for this id resolves and its property is the gem-slot
    /// count.
    /// </summary>
    private bool isGEMType(uint id)
    {
        DATA_TYPE dataType;
        REFINE_ADDON_CONFIG w_conf = UEGlobal.GetDataMan().GetData(id, ID_SPACE.ID_SPACE_CONFIG, out dataType) as REFINE_ADDON_CONFIG;
        if (w_conf != null && dataType == DATA_TYPE.DT_REFINE_ADDON_CONFIG)
        {
            if ((uint)my_const.PROPERTY_GEM_MAX_NUM == w_conf.prop_type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first index whose bit is set in DynaData.flags, whose addon id is positive, and
    /// which is not a gem-slot property, or -1. Example: flags 0b100 lets only index 2 qualify.
    /// </summary>
    public int GetHavePolish()
    {
        for (int i = 0; i < DynaData.refine_addon.Length; i++)
        {
            if (((1 << i) & DynaData.flags) != 0 && DynaData.refine_addon[i].id > 0 && !isGEMType((uint)DynaData.refine_addon[i].id))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Reads the current or the recast refine array. A negative id is logged and ends the scan, so
    /// entries after it are not returned.
    /// </summary>
    public List<AddonProp> GetRefineAddonProps(bool isReCast = false)
    {
        List<AddonProp> proplist = new List<AddonProp>();
        UEIvtrEquipDynaData.RefineAddOn[] datalist;
        if (!isReCast)
        {
            datalist = DynaData.refine_addon;
        }
        else
        {
            datalist = DynaData.recast_refine_addon;
        }
        if (null == datalist)
        {
            return proplist;
        }
        int ctr = datalist.Length;
        REFINE_ADDON_CONFIG dataRefine = null;
        for (int i = 0; i < ctr; i++)
        {
            if (null == datalist[i] || datalist[i].id == 0)
            {
                continue;
            }
            if (datalist[i].id < 0)
            {
                BelraVex.UELogMan.LogError(Tid + ", refine_addon[i].id == " + datalist[i].id, BelraVex.LoggerFile.LF_DEFAULT);
                break;
            }
            DATA_TYPE dataType;
            dataRefine = UEGlobal.GetDataMan().GetData((uint)datalist[i].id, ID_SPACE.ID_SPACE_CONFIG, out dataType) as REFINE_ADDON_CONFIG;
            if (dataRefine!=null && dataType == DATA_TYPE.DT_REFINE_ADDON_CONFIG)
            {
                AddonProp addonProp = new AddonProp();
                addonProp.refineAddonConf = dataRefine;
                addonProp.type = dataRefine.prop_type;
                // diff 0 selects an integer value; any other diff selects a float value.
                addonProp.isInt = (dataRefine.diff == 0) ? true : false;
                addonProp.ratio = datalist[i].ratio;
                if (dataRefine.diff == 0)
                {
                    // Value = high × ratio × (1 + merge factor), read directly from
                    // DynaData.equip_advance without the CanEquipAdvance check that
                    // GetEquipMergeStrengthenFactor applies. Example: high 100, ratio 0.5 and
                    // factor 0.2 give 60 before conversion.
                    float ratio = dataRefine.high * datalist[i].ratio * (1.0f + DynaData.equip_advance.GetEquipMergeStrengthenFactor());
                        addonProp.intValue = BelraVex.UEMathUtil.FloatToInt(ratio, 0.001f); 
                }
                else
                {
                    addonProp.floatValue = dataRefine.high * datalist[i].ratio * (1.0f + DynaData.equip_advance.GetEquipMergeStrengthenFactor());
                }
                proplist.Add(addonProp);
            }
        }
        return proplist;
    }

    public List<AddonProp> GetSpecAddonProps(bool recast = false)
    {
        // The recast flag selects which special-addon group id from DynaData is expanded.
        if (recast)
        {
            return UEPropUtil.GetAddonPropsByAddonPackID((uint)DynaData.recast_spec_addon_group);
        }
        else
        {
            return UEPropUtil.GetAddonPropsByAddonPackID((uint)DynaData.spec_addon_group);
        }
    }

    public List<REFINE_ADDON_CONFIG> GetEquipAllBaseRefineAddonConfigs()
    {
        // Gathers the distinct refine addon configs reachable from this template's refine
        // storages. It returns null when there are no storages, and an empty list when none of
        // their packages resolve.
        List<REFINE_STORAGE_CONFIG> storagelist = GetEquipRefineStorage();
        if (null == storagelist || storagelist.Count <= 0)
        {
            return null;
        }
        List<REFINE_ADDON_CONFIG> addonlist = new List<REFINE_ADDON_CONFIG>();
        List<int> idlist = new List<int>();
        DATA_TYPE dataType;
        REFINE_ADDON_CONFIG config;
        for (int i = 0; i < storagelist.Count; i++)
        {
            // A storage is skipped when it is null, its count is not positive, or its count
            // exceeds its package array.
            if (null == storagelist[i] ||
                storagelist[i].num <= 0 ||
                null == storagelist[i].packages ||
                storagelist[i].num > storagelist[i].packages.Length)
            {
                continue;

            }
            for (int j = 0; j < storagelist[i].num; j++)
            {
                // Ids are remembered even when their lookup fails, so each template id is tried
                // only once across all storages.
                int id = storagelist[i].packages[j].id_tmpl;
                if (id <= 0 || idlist.Contains(id))
                {
                    continue;
                }
                config = null;
                config = UEGlobal.GetDataMan().GetData((uint)id, ID_SPACE.ID_SPACE_CONFIG, out dataType) as REFINE_ADDON_CONFIG;
                idlist.Add(id);
                if (null != config)
                {
                    addonlist.Add(config);
                }
            }
        }
        return addonlist;
    }

    /// <summary>
    /// Resolves each distinct positive storage id once, checking only earlier positions for
    /// duplicates. Example: ids {4, 9, 4} resolve 4 and 9. Returns null rather than an empty list
    /// when nothing resolves.
    /// </summary>
    private List<REFINE_STORAGE_CONFIG> GetEquipRefineStorage()
    {
        if (null == DBEssence || null == DBEssence.id_prop_storage)
        {
            return null;
        }
        List<REFINE_STORAGE_CONFIG> storagelist = new List<REFINE_STORAGE_CONFIG>();
        for (int i = 0; i < DBEssence.id_prop_storage.Length; i++)
        {
            DATA_TYPE dataType;
            REFINE_STORAGE_CONFIG storageconfig = null;
            if (DBEssence.id_prop_storage[i] > 0)
            {
                bool isExist = false;
                for (int j = 0; j < i; j++)
                {
                    if (DBEssence.id_prop_storage[j] == DBEssence.id_prop_storage[i])
                    {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                {
                    storageconfig = UEGlobal.GetDataMan().GetData(DBEssence.id_prop_storage[i], ID_SPACE.ID_SPACE_CONFIG, out dataType) as REFINE_STORAGE_CONFIG;
                    if (null != storageconfig)
                    {
                        storagelist.Add(storageconfig);
                    }
                }
            }
            else
            {
                continue;
            }
        }
        if (storagelist.Count > 0)
        {
            return storagelist;
        }
        return null;
    }

    /**
    @brief
    将装备的属性全部还原出来
    返回值：
    @param 
        bool:是否考虑换上的情况
    @return Dictionary/* <type, AddonProp> * /：用Addonprop封装属性类型
    */
    public Dictionary<uint, AddonProp> GetAllPropDic(bool assumePuton)
    {
        // Merges properties by type in the order base, refine, special, suit. The first property
        // of a type becomes the dictionary value, and later ones of the same type are passed to
        // that object's Add. The stored object is the list's own AddonProp, not a copy. Only suit
        // properties depend on assumePuton.
        Dictionary<uint, AddonProp> dic = new Dictionary<uint, AddonProp>();
        List<AddonProp> listAdd = GetCompareBaseProps();
        List<AddonProp> listRefine = GetRefineAddonProps();
        List<AddonProp> listSpec = GetSpecAddonProps();
        List<AddonProp> listSuit = GetSuitAddonProps(assumePuton);
        for (int i = 0; i < listAdd.Count; i++)
        {
            AddonProp addProp;
            if (dic.TryGetValue(listAdd[i].type, out addProp))
            {
                addProp.Add(listAdd[i]);
            }
            else
            {
                dic.Add(listAdd[i].type, listAdd[i]);
            }
        }
        for (int i = 0; i < listRefine.Count; i++)
        {
            AddonProp addProp;
            if (dic.TryGetValue(listRefine[i].type, out addProp))
            {
                addProp.Add(listRefine[i]);
            }
            else
            {
                dic.Add(listRefine[i].type, listRefine[i]);
            }
        }
        for (int i = 0; i < listSpec.Count; i++)
        {
            AddonProp addProp;
            if (dic.TryGetValue(listSpec[i].type, out addProp))
            {
                addProp.Add(listSpec[i]);
            }
            else
            {
                dic.Add(listSpec[i].type, listSpec[i]);
            }
        }
        for (int i = 0; i < listSuit.Count; i++)
        {
            AddonProp addProp;
            if (dic.TryGetValue(listSuit[i].type, out addProp))
            {
                addProp.Add(listSuit[i]);
            }
            else
            {
                dic.Add(listSuit[i].type, listSuit[i]);
            }
        }
        return dic;
    }

    /**
    @brief
    判断当前装备是否可以分骨
    返回值：
    @return bool
    */
    public bool CanDecompose()
    {
        if (ClassID != IVTR_ITEMCLASS.ICID_EQUIP)
        {
            return false;
        }
        // Requires an item with the same template id somewhere in the host's equip pack; it need
        // not be this instance.
        UEInventory equip_pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        if (null == equip_pack || equip_pack.FindItem(Tid) < 0)
        {
            return false;
        }
        // A zero decompose config id makes the item non-decomposable.
        if (DBEssence.decompose_conf_id == 0)
        {
            return false;
        }
        return true;
    }

    public bool IsReCastComplete()
    {
        if (null != DynaData)
        {
            return DynaData.recast_flags_complete;
        }
        return false;
    }

    public UEIvtrEquipSoul GetInlayEquipSoul()
    {
        if (null != DynaData)
        {
            return DynaData.equip_soul;
        }
        return null;
    }

    public uint GetInlaySoulStar()
    {
        if (null == GetInlayEquipSoul())
        {
            return 0;
        }
        // Star of the inlaid soul, or 0 when no soul is inlaid.
        return GetInlayEquipSoul().Star;
    }

    public bool HaveGemSlotProp()
    {
        // True when any refine addon slot carries the gem-slot-count property.
        int index = GetRefineIndex((int)my_const.PROPERTY_GEM_MAX_NUM);
        return index >= 0;
    }

    public UEIvtrEquipAdvance GetEquipAdvanceInfo()
    {
        // Advance data is exposed only when it allows advancing. The three helpers below then fall
        // back to false, 0 and 0.
        if (null != DynaData && null != DynaData.equip_advance && DynaData.equip_advance.CanEquipAdvance())
        {
            return DynaData.equip_advance;
        }
        return null;
    }

    public bool CanEquipAdvance()
    {
        UEIvtrEquipAdvance info = GetEquipAdvanceInfo();
        if (null != info)
        {
            return info.CanEquipAdvance();
        }
        return false;
    }
    public float GetEquipMergeStrengthenFactor()
    {
        UEIvtrEquipAdvance info = GetEquipAdvanceInfo();
        if (null != info)
        {
            return info.GetEquipMergeStrengthenFactor();
        }
        return 0.0f;
    }
    public int GetEquipAdvanceFightPower()
    {
        UEIvtrEquipAdvance info = GetEquipAdvanceInfo();
        if (null != info)
        {
            return info.GetEquipAdvancePower();
        }
        return 0;
    }

    public override int GetReinforceLv()
    {
        // Reads the level CalEquipProp copied from DynaData.enhance_level.
        return EquipProp.reinforceLv;
    }
    /**
      @brief
      计算强化后的装备精华属性战力
      
      返回值：
      @return 精华属性战力
      */
    public int CalEnhanceFightPower(float enhanceRatio, float updateRatio)
    {
        // Returns only the extra power from upgrade and enhancement, with both ratios as
        // multipliers. For each stat, the upgrade delta is Ceil(base × updateRatio − base),
        // weighted as in CalEquipProp, except that min and max damage both weigh 2.5 here. The
        // deltas are added to essFightPower, the sum is scaled by enhanceRatio, and essFightPower
        // is subtracted. Example: essFightPower 100, updateRatio 1 (all deltas 0) and enhanceRatio
        // 1.5 give 50.
        if (null == DBEssence)
        {
            return 0;
        }
        float varFight = 0.0f;
        int varDmgMin = BelraVex.UEMathUtil.Ceil(DBEssence.min_dmg * updateRatio - DBEssence.min_dmg);
        int varMax = BelraVex.UEMathUtil.Ceil(DBEssence.max_dmg * updateRatio - DBEssence.max_dmg);
        varFight += (varMax + varDmgMin) * 5.0f / 2.0f;
        int varDef = BelraVex.UEMathUtil.Ceil(DBEssence.defence * updateRatio - DBEssence.defence);
        varFight += varDef * 15;
        int varHp = BelraVex.UEMathUtil.Ceil(DBEssence.hp * updateRatio - DBEssence.hp);
        varFight += varHp * 0.3f;
        int varHit = BelraVex.UEMathUtil.Ceil(DBEssence.hit * updateRatio - DBEssence.hit);
        varFight += varHit * 12.5f;
        int varDodge = BelraVex.UEMathUtil.Ceil(DBEssence.dodge * updateRatio - DBEssence.dodge);
        varFight += varDodge * 12.5f;
        return BelraVex.UEMathUtil.FloatToInt((EquipProp.essFightPower + (int)varFight) * enhanceRatio - EquipProp.essFightPower, 0f);
    }
}
