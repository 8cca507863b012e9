/*
 * Shows the gem inlay point when a worn piece has a free gem slot, some bag gem passes
 * DlgGemInlay.CheckInlayCondition, and there is enough copper for the inlay fee. The scan loops
 * over equipment and gems, so CanShow runs it only when the counter reports its interval has
 * passed and returns the cached GEM_INLAY_RED otherwise. SetRedPointBtns adds nothing while the
 * gem inlay dialog is showing.
 */
using System.Collections.Generic;

public class UERedPointGemInlay : UERedPointBase
{
    /// <summary>
    /// Holds the last scan result and is shared by every instance because it is static. It is false
    /// until a scan sets it, and each scan path assigns it before returning.
    /// </summary>
    public static bool GEM_INLAY_RED = false;

    /// <summary>
    /// Reused buffers, cleared at the start of each scan instead of reallocated.
    /// </summary>
    private List<UEIvtrEquip> equipmentList = new List<UEIvtrEquip>();
    private List<UEIvtrGem> gemList = new List<UEIvtrGem>();

    //装备数据改变几率高，这边算显示时会循环，做一下优化
    private UECounter counter = new UECounter();

    public UERedPointGemInlay()
        : base()
    {
        counter.period = 10000;   //因为拖装备打开宝石镶嵌时增加了时间缓冲，所以这里时间应调小
        counter.pause = false;
    }

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> red_data = UIDataUtil.GetLstRedPointLevel();
        int level = UEGlobal.GetHostPlayerLevel();

        // This early return leaves GEM_INLAY_RED untouched.
        if (red_data != null && red_data.Count > 0 &&
            UEGlobal.IsLimited(red_data[0].gem_inlay))
        {
            return false;
        }

        // When IncCounter returns true the counter is reset and a full scan follows; every other
        // call returns the cached result.
        if (counter.IncCounter(800))   //宝石镶嵌红点的时间缓冲
        {
            counter.Reset(false);
        }
        else
        {
            return GEM_INLAY_RED;
        }

        SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
        UEHostTreasure host_treasurn = UEGlobal.GetHostTreasure();
        // If the config or treasure object is missing, the money check is skipped rather than
        // failing.
        if (config != null && host_treasurn != null &&
            !host_treasurn.CheckMoney(config.gem_inlay_money, false))      //镶嵌宝石需要的铜币
        {
            GEM_INLAY_RED = false;
            return GEM_INLAY_RED;
        }

        equipmentList.Clear();
        UEInventory equipment_pack = UEGlobal.GetHostEquipment();
        if (equipment_pack != null)
        {
            UEIvtrEquip tmpEquipment = null;
            for (int i = 0; i < equipment_pack.GetSize(); ++i)
            {
                tmpEquipment = equipment_pack.GetItem(i, false) as UEIvtrEquip;

                // Only pieces with an open slot qualify: 3 slots with 2 gems is kept, 3 slots with
                // 3 gems is skipped.
                if (tmpEquipment != null &&
                    tmpEquipment.GetSlotNum() > tmpEquipment.GetNowGemNum())
                {
                    equipmentList.Add(tmpEquipment);
                }
            }
        }

        if (equipmentList.Count == 0)
        {
            GEM_INLAY_RED = false;
            return GEM_INLAY_RED;
        }

        gemList.Clear();
        UEInventory gem_pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        if (gem_pack != null)
        {
            UEIvtrItem tmp_item = null;
            for (int i = 0; i < gem_pack.GetSize(); ++i)
            {
                tmp_item = gem_pack.GetItem(i, false);
                if (tmp_item != null && tmp_item is UEIvtrGem)
                {
                    gemList.Add(tmp_item as UEIvtrGem);
                }
            }
        }

        if (gemList.Count == 0)
        {
            GEM_INLAY_RED = false;
            return GEM_INLAY_RED;
        }

        // Every equipment-gem pair is tried until the first one that fits.
        for (int i = 0; i < equipmentList.Count; ++i)
        {
            for (int j = 0; j < gemList.Count; ++j)
            {
                if (DlgGemInlay.CheckInlayCondition(equipmentList[i], gemList[j], false))
                {
                    GEM_INLAY_RED = true;
                    return GEM_INLAY_RED;
                }
            }
        }

        GEM_INLAY_RED = false;
        return GEM_INLAY_RED;
    }

    protected override void SetRedPointBtns()
    {
        DlgGemInlay dlg = UEGlobal.GetUIMan().GetDialog<DlgGemInlay>();
        // 防止界面对象多次重复创建
        if (dlg != null && dlg.IsShow())     // 避免界面初始化时耗时1s时间
        {
            return;
        }

        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            AddBtn(menu._equipButton);
        }

        DlgEquipMain equip = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
        if (equip != null)
        {
            AddBtn(equip.GetTabCell(DlgEquipMain.ChildPanelEnum.gem));
        }
    }
}
