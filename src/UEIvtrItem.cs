/*
 * Base inventory item for the item classes. It stores identity, stack count, bind and processing
 * flags, and the common data loaded from a template's ITEM_PROP. CreateItem is the factory: it
 * asks the data manager for the template's data type and constructs the matching subclass, whose
 * constructor sets ClassID and loads its essence. It then sets the count and passes any detail
 * bytes to the virtual SetItemInfo. GetDetailDataFromSev marks a detail request as in flight, and
 * SetEmptyInfo clears that mark. Stacking is limited by PileLimit through the merge methods, and
 * the ProcType and BindState bits gate mailing, selling, auctioning and destroying.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

//物品基类
public class UEIvtrItem
{
    /// <summary>
    /// The base constructor sets this to ICID_INVALID, and subclass constructors overwrite it. Pack
    /// sorting compares its integer value first.
    /// </summary>
    public IVTR_ITEMCLASS ClassID { get; protected set; }

    public uint Tid { get; set; }

    public uint ExpireDate { get; set; }

    public int Count { get; set; }

    /// <summary>
    /// Bit 1 marks the item as bound (IsBind, SetBind), and bit 4 marks pick-up binding
    /// (IsPickBind).
    /// </summary>
    public uint BindState { get; set; }

    public string Name { get; set; }

    public int Quality { get; set; }

    public int SellPrice { get; set; }

    /// <summary>
    /// Maximum stack size. At 1 or below the item is not stackable, so the merge methods add
    /// nothing.
    /// </summary>
    public int PileLimit { get; set; }

    public int MaxHoldNum { get; set; }

    /// <summary>
    /// Restriction bits: 1 blocks selling, 2 blocks mailing, 32 blocks destruction and 512 blocks
    /// auction.
    /// </summary>
    public uint ProcType { get; set; }

    public int AuctionClass0 { get; set; }

    public int AuctionClass1 { get; set; }

    public int AuctionClass2 { get; set; }

    public bool NeedDetail { get; set; }

    public bool DetailDataReady { get; set; }

    public bool Frozen { get; set; }

    public bool ShowNewTag { get; set; }

    /// <summary>
    /// Resource IDs, resolved through the data manager (drop model) and UIUtility (icon).
    /// </summary>
    protected uint mDropModel;
    protected uint mIconFile;
    /// <summary>
    /// mUpdateSendTime is the millisecond time of the last detail request, and mUpdating says a
    /// request is outstanding; together they throttle GetDetailDataFromSev.
    /// </summary>
    protected uint mUpdateSendTime;
    protected bool mUpdating;

    public UEIvtrItem(uint tid, uint expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_INVALID;
        Tid = tid;
        ExpireDate = expire;

        NeedDetail = false;
        mUpdating = false;
        mUpdateSendTime = 0;
    }

    // 复制构造函数
    public UEIvtrItem(UEIvtrItem srcitem)
    {
        // Copies every field, protected request state included, so a clone also carries any
        // outstanding request flag and timestamp. Subclass copy constructors chain here and then
        // copy their own fields.
        ClassID = srcitem.ClassID;
        Tid = srcitem.Tid;
        ExpireDate = srcitem.ExpireDate;
        Count = srcitem.Count;
        BindState = srcitem.BindState;
        Name = srcitem.Name;
        Quality = srcitem.Quality;
        SellPrice = srcitem.SellPrice;
        PileLimit = srcitem.PileLimit;
        MaxHoldNum = srcitem.MaxHoldNum;
        ProcType = srcitem.ProcType;
        AuctionClass0 = srcitem.AuctionClass0;
        AuctionClass1 = srcitem.AuctionClass1;
        AuctionClass2 = srcitem.AuctionClass2;
        NeedDetail = srcitem.NeedDetail;
        DetailDataReady = srcitem.DetailDataReady;
        Frozen = srcitem.Frozen;
        ShowNewTag = srcitem.ShowNewTag;
        mDropModel = srcitem.mDropModel;
        mIconFile = srcitem.mIconFile;
        mUpdateSendTime = srcitem.mUpdateSendTime;
        mUpdating = srcitem.mUpdating;
    }

    // 克隆
    public virtual UEIvtrItem Clone()
    {
        // Subclasses with extra state override this to call their own copy constructor; this base
        // version builds a plain UEIvtrItem.
        return new UEIvtrItem(this);
    }

    // 创建物品
    static public UEIvtrItem CreateItem(uint tid, uint expire = 0, int count = 1, byte[] content = null)
    {
        if (UEGlobal.GetDataMan() == null)
        {
            return null;
        }

        // tid is unsigned, so this test rejects only zero.
        if (tid <= 0)
        {
            return null;
        }

        UEIvtrItem newItem = null;

        // 创建物品
        DATA_TYPE dataType = UEGlobal.GetDataMan().GetDataType(tid, ID_SPACE.ID_SPACE_ESSENCE);
        // An unknown type is only logged here. It then falls to the default case, and the null
        // result is logged again below.
        if (dataType == DATA_TYPE.DT_INVALID)
        {
            BelraVex.UELogMan.LogError("UEGlobal.GetDataMn().GetDataType Error, tid == " + tid);
        }
        // Gift bag, lucky stone, skill matter and mount transformation card types break without
        // constructing anything, so they also end up null and logged.
        switch (dataType)
        {
            case DATA_TYPE.DT_EQUIPMENT_ESSENCE:
                newItem = new UEIvtrEquip(tid, expire);
                break;
            case DATA_TYPE.DT_MOUNT_TRANS_CARD_ESSENCE:
                break;
            case DATA_TYPE.DT_GIFT_BAG_ESSENCE:
                break;
            case DATA_TYPE.DT_SKILLMATTER_ESSENCE:
                break;
            case DATA_TYPE.DT_TASKDICE_ESSENCE:
                newItem = new UEIvtrItemTaskTrigger(tid, expire);
                break;
            case DATA_TYPE.DT_ENHANCE_ITEM_ESSENCE:
                newItem = new UEIvtrEnhanceMaterial(tid, expire);
                break;
            case DATA_TYPE.DT_LUCKY_STONE_ESSENCE:
                break;
            case DATA_TYPE.DT_COMMON_MATERIAL_ESSENCE:
                newItem = new UEIvtrCommonMaterial(tid, expire);
                break;
            case DATA_TYPE.DT_GEM_ESSENCE:
                newItem = new UEIvtrGem(tid, expire);
                break;
            case DATA_TYPE.DT_SERVANT_STONE_ESSENCE:
                newItem = new UEIvtrServantStone(tid, expire);
                break;
            case DATA_TYPE.DT_EQUIP_MATERIAL_ESSENCE:
                newItem = new UEIvtrEquipMaterial(tid, expire);
                break;
            case DATA_TYPE.DT_MINION_MATERIAL_ESSENCE:
                newItem = new UEIvtrMinionMaterial(tid, expire);
                break;
            case DATA_TYPE.DT_MOUNT_EQUIP_ESSENCE:
                newItem = new UEIvtrMountEquip(tid, expire);
                break;
            case DATA_TYPE.DT_EQUIPSOUL_ESSENCE:
                newItem = new UEIvtrEquipSoul(tid, expire);
                break;
            case DATA_TYPE.DT_RANDOM_ESSENCE:
                newItem = new UEIvtrRandomEquipSoul(tid, expire);
                break;
            case DATA_TYPE.DT_MILITARY_MEDAL_ESSENCE:
                newItem = new UEIvtrMedal(tid, expire);
                break;
            case DATA_TYPE.DT_SERVANT_EQUIP_ESSENCE:
                newItem = new UEIvtrServantEquip(tid, expire);
                break;
            default:
                break;
        }
        if (newItem != null)
        {
            // The count is set after construction because the subclass constructors take only tid
            // and expiry.
            newItem.Count = count;

            // 设置详细信息
            if (content != null)
            {
                // Detail bytes are optional; without them DetailDataReady keeps its constructed
                // value.
                newItem.SetItemInfo(content);
            }

            newItem.UpdateInfoMD5();
        }
        else
        {
            BelraVex.UELogMan.LogError("CreateItem Error, DataType == " + dataType);
        }
        return newItem;
    }

    // 装载详细信息
    public virtual bool SetItemInfo(byte[] info)
    {
        // Records only whether any bytes were supplied and always reports false. Overrides call
        // this first and then check DetailDataReady before parsing, as UEIvtrMedal does.
        DetailDataReady = (null != info && info.Length > 0);
        return false;
    }

    // 装载空信息
    public virtual bool SetEmptyInfo()
    {
        // Clears both the need for details and the in-flight flag, which lets GetDetailDataFromSev
        // send again without waiting.
        NeedDetail = false;
        mUpdating = false;
        return true;
    }

    // 从服务器获取详细信息
    public void GetDetailDataFromSev(IVTR_TYPE ivtr, int slot)
    {
        if (!NeedDetail)
        {
            return;
        }

        // 如果正在更新中，就先不要更新
        if (mUpdating && UETimeUtil.GetMilliSecond() < (mUpdateSendTime + 5000u))
        {
            return;
        }

        // The check above allows one request per 5000 ms while a reply is outstanding. A request
        // sent at 10000 blocks calls until 15000, and after that another is sent even if mUpdating
        // is still set.
        mUpdateSendTime = UETimeUtil.GetMilliSecond();
        mUpdating = true;
        UEC2SCmd.CmdGetItemInfo(ivtr, slot);
    }

    // 从本地获取详细信息
    public void GetDetailDataFromLocal()
    {
        // Local items need no server data, so this just closes the request through the virtual
        // SetEmptyInfo.
        SetEmptyInfo();
    }

    // 心跳
    public virtual void Tick()
    {

    }

    // 使用
    public virtual bool Use(IVTR_TYPE ivtr, int slot)
    {
        return false;
    }

    // 取消使用
    public virtual void CancelUse()
    {

    }

    // 检查物品是否可用
    public virtual int CheckCanUse(IVTR_TYPE ivtr, int slot)
    {
        // Base defaults: CheckCanUse gives -1, CheckUseCondition gives 0 and CanUse gives true.
        // Usable subclasses override these.
        return -1;
    }

    // 检查物品是否可用
    public virtual int CheckUseCondition()
    {
        return 0;
    }

    // 物品是否可用
    public virtual bool CanUse(IVTR_TYPE ivtr, int slot, bool notifyerr = true)
    {
        return true;
    }

    // 背包物品是否需要排在比较项前边
    public virtual bool SortCompareItem(UEIvtrItem item)
    {
        // Returns true when this item should come first in the pack. The keys are ClassID
        // ascending, then Tid ascending, then the larger Count first, so two stacks of one Tid
        // with counts 5 and 3 put the 5 first. Equal items and a null argument return false.
        if (item == null)
        {
            return false;
        }

        if ((int)ClassID < (int)item.ClassID)
        {
            return true;
        }
        if ((int)ClassID > (int)item.ClassID)
        {
            return false;
        }

        if (this.Tid < item.Tid)
        {
            return true;
        }
        if (this.Tid > item.Tid)
        {
            return false;
        }

        if (this.Count > item.Count)
        {
            return true;
        }
        if (this.Count < item.Count)
        {
            return false;
        }

        return false;
    }

    public Color32 GetNameColor()
    {
        return UEUtility.GetQualityColor32(Quality);
    }

    public string GetNameColorStr()
    {
        return UEUtility.GetQualityColorStr(Quality);
    }

    // 增减数量
    public int AddCount(int amount)
    {
        // The sum goes to Clamp with bounds 0 and PileLimit before it is stored; the result is the
        // new Count.
        int num = Count + amount;
        BelraVex.UEMathUtil.Clamp<int>(ref num, 0, PileLimit);
        Count = num;
        return Count;
    }

    // 获取物品图标名称
    public virtual string GetIconName()
    {
        return UIUtility.GetIconName(mIconFile);
    }

    public virtual string GetDropModel()
    {
        if (mDropModel > 0)
        {
            return UEGlobal.GetDataMan().GetPathByID(mDropModel);
        }
        return null;
    }

    /// <summary>
    /// Only bit 1 is tested; the pick-up bit 4 does not count as bound here.
    /// </summary>
    public bool IsBind()
    {
        return (BindState & 1u) != 0;
    }

    public bool IsPickBind()
    {
        return (BindState & 4u) != 0;
    }

    public void SetBind(bool bind)
    {
        if (bind)
        {
            BindState |= 1u;
        }
        else
        {
            BindState &= (~1u);
        }
    }

    // 是否可以邮寄
    public bool CanBeMailed()
    {
        // Mailing needs ProcType bit 2 clear and the item unbound. Selling (bit 1) and destroying
        // (bit 32) ignore binding.
        return ((ProcType & 2u) == 0 && !IsBind());
    }

    // 是否可以卖给NPC
    public bool CanBeSold()
    {
        return ((ProcType & 1) == 0);
    }

    // 是否可以拍卖
    public bool CanBeAuctioned()
    {
        // Auction needs bit 512 clear and the item unbound.
        return !((ProcType & 512u) != 0u || IsBind());
    }

    // 是否可以销毁
    public bool CanBeDestroyed()
    {
        return ((ProcType & 32u) == 0);
    }

    // 是否堆叠物品
    public bool IsPileLimit()
    {
        return (PileLimit > 1 ? true : false);
    }

    // 是否装备
    public bool IsEquipment()
    {
        return (ClassID == IVTR_ITEMCLASS.ICID_EQUIP);
    }

    // 能否堆叠
    public bool CanMergePile(uint tid, uint expire, bool bound)
    {
        // All five conditions must hold: stackable, not yet full, same template, same expiry and
        // same bind state. IsMergeable tests the same conditions.
        return (IsPileLimit() && Count < PileLimit && Tid == tid && expire == ExpireDate && IsBind() == bound ? true : false);
    }

    // 堆叠物品
    public int MergePile(uint tid, uint expire, bool bound, int amount)
    {
        if (!CanMergePile(tid, expire, bound))
        {
            return 0;
        }

        // Adds only what fits. With Count 7, PileLimit 10 and amount 5, it adds 3, the stack ends
        // at 10, and the return of 3 tells the caller that 2 remain.
        int num = amount;
        if (Count + num > PileLimit)
        {
            num = PileLimit - Count;
        }
        Count = Count + num;
        return num;
    }

    // 获取Name+描述
    public virtual string GetNameDesc()
    {
        return Name;
    }

    // 获取描述
    public virtual string GetDesc(int iType=0)
    {
        return null;
    }

    // 初始化物品基本信息
    protected void InitItemCommonData(ITEM_PROP prop)
    {
        // Copies the template's common fields. Subclass constructors call this after fetching
        // their essence; until then PileLimit and ProcType stay 0.
        Quality = prop.item_quality;
        ProcType = prop.proc_type;
        mDropModel = prop.drop_model;
        mIconFile = prop.icon_path;
        SellPrice = prop.sell_price;
        PileLimit = prop.pile_num_max;
        MaxHoldNum = prop.max_hold;
        AuctionClass0 = prop.auction_type0;
        AuctionClass1 = prop.auction_type1;
        AuctionClass2 = prop.auction_type2;
    }

    protected void CalculateInfoMD5(byte[] md5)
    {
    }

    // 获取描述文本
    protected string GetDescText(int colidx, bool newline, string format, params object[] args)
    {
        // A null format yields an empty string instead of reaching string.Format.
        if (format == null)
        {
            return string.Empty;
        }

        string desc = null;
        if (newline)
        {
            // Puts the formatted text between the color prefix for colidx and the "[-]" closing
            // tag, with a newline after the tag when requested.
            desc = string.Format("{0}{1}{2}", UEUtility.GetColorStr(colidx), string.Format(format, args), "[-]\n");
        }
        else
        {
            desc = string.Format("{0}{1}{2}", UEUtility.GetColorStr(colidx), string.Format(format, args), "[-]");
        }
        return desc;
    }

    // 检查物品使用状态并返回对应错误信息
    public virtual ItemUseError CheckItemIconState()
    {
        // The base check needs only a host player; the override can add item-specific states.
        UEHostPlayer Hostplayer = UEGlobal.GetHostPlayer();

        if (Hostplayer == null)
        {
            return ItemUseError.ERR_COMMON;
        }

        return ItemUseError.ERR_SUCCESS;
    }

    public void UpdateInfoMD5()
    {
    }

    /// <summary>
    /// Uses the same keys and results as SortCompareItem. The two are separate virtuals, so
    /// overriding one does not change the other.
    /// </summary>
    public virtual bool CompareItemSequence(UEIvtrItem item)
    {
        if (item == null)
        {
            return false;
        }

        if ((int)ClassID < (int)item.ClassID)
        {
            return true;
        }
        if ((int)ClassID > (int)item.ClassID)
        {
            return false;
        }

        if (this.Tid < item.Tid)
        {
            return true;
        }
        if (this.Tid > item.Tid)
        {
            return false;
        }

        if (this.Count > item.Count)
        {
            return true;
        }
        if (this.Count < item.Count)
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// Same stacking arithmetic as MergePile, gated by IsMergeable; returns the amount actually
    /// added.
    /// </summary>
    public int MergeItem(uint tid, uint expireDate, bool bind, int amount)
    {
        if (!IsMergeable(tid, expireDate, bind))
        {
            return 0;
        }

        // 计算能增加的数量
        int num = amount;
        if (PileLimit < 1)
        {
            BelraVex.UELogMan.LogError("MergeItem Error : PileLimit < 1, tid == " + tid);
        }
        if (Count + num > PileLimit)
        {
            num = PileLimit - Count;
        }

        // 添加数量
        Count += num;
        return num;
    }

    public void InitNewItemState()
    {
    }

    public bool IsMergeable(uint tid, uint expireDate, bool isBind)
    {
        return (!IsPileLimit() || Count >= PileLimit || Tid != tid || ExpireDate != expireDate || IsBind() != isBind) ? false : true;
    }

    public bool IsMergeable(UEIvtrItem itemSrc)
    {
        if (itemSrc == null)
        {
            return false;
        }
        // Matches on the source's template, expiry and bind state, ignoring its count.
        return IsMergeable(itemSrc.Tid, itemSrc.ExpireDate, itemSrc.IsBind());
    }

    public void Freeze(bool isLock)
    {
        Frozen = isLock;
    }

    public string GetLinkName()
    {
        // The ITEM_LINK_NAME string is a format with the name in slot {0}.
        return string.Format(UEGlobal.GetString("ITEM_LINK_NAME"), this.Name);
    }

    public string GetLinkNameWithColor()
    {
        // The quality color prefix opens the coloring and "[-]" closes it.
        return (GetNameColorStr() + GetLinkName() + "[-]");
    }

    public string GetNameWithColor()
    {
        return (GetNameColorStr() + Name + "[-]");
    }

    /// <summary>
    /// Base items report no level icon, star icon or reinforce level. UEIvtrServantStone and
    /// UEIvtrMedal override some of these.
    /// </summary>
    public virtual uint GetLevelPathId()
    {
        return 0;
    }

    public virtual uint GetStarPathId()
    {
        return 0;
    }

    public virtual int GetReinforceLv()
    {
        return 0;
    }
}
