/*
 * Shows one of three host packs at a time as pages of 32 cells, and keeps a separate page,
 * capacity and selection record per pack so each tab keeps its own position. OnInit wires the
 * buttons, item grid, tab view and page view; picking a tab changes CurPackType, and picking a
 * page clamps it and calls UpdateShow. UpdateShow marks each cell as occupied, empty or locked
 * from the pack's current size. OnShow and OnHide add and remove the pack change handler, which
 * redraws the current pack and the tab counts. What selecting a cell does depends on SelectFrom,
 * and the chosen tab index is read from config on init and saved on close.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DlgInventory : DlgPanel
{
    /// <summary>
    /// Per-pack view state. A new record starts on page 0 with no selection (-1) and capacity 0
    /// until UpdateShow writes the pack size.
    /// </summary>
    public class CurPackInfo
    {
        public int currentPage;
        public int maxStorage;
        public int currentSelectItemIndex;
        public CurPackInfo()
        {
            this.currentPage = 0;
            this.maxStorage = 0;
            this.currentSelectItemIndex = -1;
        }
    }

    public enum SelectItemFrom
    {
        Normal = 0,
        Chatting = 1,
        SendMail = 2,
    }

    /// <summary>
    /// Tab count given to the tab view; it matches the three indices GetIvtrTypeByIndex maps.
    /// </summary>
    public const int PACK_NUM = 3;
    /// <summary>
    /// Cells per page, which is also the length of mItemCells and the grid size, so absolute slot =
    /// cell index + page * 32.
    /// </summary>
    public const int PAGE_ITEM_NUM = 32;

    /// <summary>
    /// Set in OnInit by integer division of the configured maximum pack size, e.g. 100 / 32 = 3. It
    /// stays 0 if the config is missing.
    /// </summary>
    public int PACK_PAGE_NUM;
    /// <summary>
    /// Reads and writes the record for CurPackType. The getter returns -1 and the setter does
    /// nothing when no record exists, e.g. for IVTR_INVALID or after OnDestroy.
    /// </summary>
    public int CurPage
    {
        get 
        {
            DlgInventory.CurPackInfo curPackInfo = GetCurPackInfo(CurPackType);
            if (curPackInfo != null)
            {
                return curPackInfo.currentPage;
            }

            return -1;
        }
        set 
        {
            DlgInventory.CurPackInfo curPackInfo = GetCurPackInfo(CurPackType);
            if (curPackInfo != null)
            {
                curPackInfo.currentPage = value;
            }
        }
    }

    /// <summary>
    /// Same per-pack pattern as CurPage. UpdateShow overwrites it with the pack's current size on
    /// every redraw.
    /// </summary>
    public int MaxStorage
    {
        get
        {
            DlgInventory.CurPackInfo curPackInfo = GetCurPackInfo(CurPackType);
            if (curPackInfo != null)
            {
                return curPackInfo.maxStorage;
            }

            return -1;
        }
        set
        {
            DlgInventory.CurPackInfo curPackInfo = GetCurPackInfo(CurPackType);
            if (curPackInfo != null)
            {
                curPackInfo.maxStorage = value;
            }
        }
    }

    /// <summary>
    /// Holds the cell index within the current page (0..31), not the absolute slot.
    /// </summary>
    public int CurSelectIndex
    {
        get
        {
            DlgInventory.CurPackInfo curPackInfo = GetCurPackInfo(CurPackType);
            if (curPackInfo != null)
            {
                return curPackInfo.currentSelectItemIndex;
            }

            return -1;
        }
        set
        {
            DlgInventory.CurPackInfo curPackInfo = GetCurPackInfo(CurPackType);
            if (curPackInfo != null)
            {
                curPackInfo.currentSelectItemIndex = value;
            }
        }
    }

    public DlgButton _arrangeBtn;
    public DlgButton _useBtn;

    public DlgGridView _girdView;
    public DlgSimpleTabView _curPageView;
    public DlgGridView _tabView;
    
    public UIDragRelease _dragRelease;
    public DlgButton _decompseBtn;
    public DlgButton _mountdecompseBtn;

    /// <summary>
    /// Filled by OnCellCreate as the grid builds its cells, indexed by position within a page.
    /// </summary>
    private DlgInventoryItem[] mItemCells = new DlgInventoryItem[PAGE_ITEM_NUM];
    /// <summary>
    /// Chooses what selecting an occupied cell does, and whether the back button uses base handling
    /// or just closes.
    /// </summary>
    public DlgInventory.SelectItemFrom SelectFrom;

    public IVTR_TYPE CurPackType;

    private Dictionary<IVTR_TYPE, DlgInventory.CurPackInfo> mCurPackInfos;

    /// <summary>
    /// Restored from config in OnInit, updated on tab selection, and saved in OnClose.
    /// </summary>
    private int mShowTabIndex;

    public override void OnInit()
    {
        base.OnInit();

        SPECIAL_ID_CONFIG specialIDConfig = UEDataUtil.GetSpecialIDConfig();
        if (specialIDConfig != null)
        {
            // The page count must be set before the page view and the clamping in
            // OnSelectPageCallback use it.
            PACK_PAGE_NUM = specialIDConfig.max_pack_size / PAGE_ITEM_NUM;
        }

        // The records must exist before CurPackType is read through the properties below.
        InitCurPackInfo();

        CurPackType = IVTR_TYPE.IVTR_EQUIP_PACK;

        if (_arrangeBtn != null)
        {
            _arrangeBtn.SetOnClickCallback(OnArrangeBtnClick);
        }

        if (_useBtn != null)
        {
            _useBtn.SetOnClickCallback(OnUseBtnClick);
        }

        if (_decompseBtn != null)
        {
            _decompseBtn.SetOnClickCallback(OnDecomposeClick);
        }

        if (_mountdecompseBtn != null)
        {
            _mountdecompseBtn.SetOnClickCallback(OnMountSealDecomposeClick);
        }

        if (_dragRelease != null)
        {
            // Added with += so handlers already on the drag component stay attached.
            _dragRelease._callback += DragReleaseCallback;
        }

        if (_girdView != null)
        {
            _girdView.Init(PAGE_ITEM_NUM, OnCellCreate, OnCellSelect);
            _girdView.UpdateView(-1);
        }

        if (UEGlobal.GetConfig() != null)
        {
            // Picks up the tab the player left open last time.
            mShowTabIndex = UEGlobal.GetConfig().GetDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGINVENTORY);
        }

        if(_tabView != null)
        {
            _tabView.Init(PACK_NUM, OnCreatedTabCell, OnSelectedTabCell);
            // Shows the tab restored from config.
            _tabView.UpdateView(mShowTabIndex);
        }

        if (_curPageView != null)
        {
            _curPageView.Init(OnSelectPageCallback);
            _curPageView.UpdateView(0);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // Refreshes the tab counts first so they are current on each show, even if no pack changes
        // later.
        RefreshItemNum();
        foreach (IVTR_TYPE type in mCurPackInfos.Keys)
        {
            UEInventory pack = UEGlobal.GetHostPack(type);
            if (pack != null)
            {
                // Removing before adding keeps a single subscription if OnShow runs again without
                // OnHide in between.
                pack.OnItemChange -= OnPackChange;
                pack.OnItemChange += OnPackChange;
            }
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        foreach (IVTR_TYPE type in mCurPackInfos.Keys)
        {
            UEInventory pack = UEGlobal.GetHostPack(type);
            if (pack != null)
            {
                // While hidden, pack changes no longer trigger redraws.
                pack.OnItemChange -= OnPackChange;
            }
        }
    }

    // a pack changed while the bag is shown: the pack on show is redrawn, and the tab counts
    private void OnPackChange(UEInventory pack)
    {
        // Only the pack on show is redrawn, because the cells always display CurPackType.
        if (pack.mIvtrType == CurPackType)
        {
            UpdateShow();
        }
        RefreshItemNum();
    }

    #region Page Logic
    /// <summary>
    /// Clamps the page into range, e.g. with 3 pages an index of 5 becomes page 2 and -1 becomes
    /// page 0, then redraws.
    /// </summary>
    private void OnSelectPageCallback(DlgGridCell cell, int index)
    {
        if (index >= PACK_PAGE_NUM)
        {
            CurPage = PACK_PAGE_NUM - 1;
        }
        else if (index < 0)
        {
            CurPage = 0;
        }
        else
        {
            CurPage = index;
        }

        UpdateShow();
    }
    #endregion

    #region Tab Logic
    private void OnCreatedTabCell(DlgGridCell cell, int index)
    {
        UILabel label = cell.GetCellComponent<UILabel>(0);
        if (label != null)
        {
            // String keys run PACK_TAB1 to PACK_TAB3 because the index is zero-based.
            label.text = UEGlobal.GetString("PACK_TAB" + (index + 1));
        }
    }

    private void OnSelectedTabCell(DlgGridCell cell, int index)
    {
        // Changing the type switches which record CurPage and the selection read from, and the
        // page view is then told to select page 0.
        CurPackType = GetIvtrTypeByIndex(index);
        _curPageView.ForceSelectCell(0, true);

        mShowTabIndex = index;
    }

    /// <summary>
    /// Tab order is equip, minion, normal. Any other index gives IVTR_INVALID, which has no record.
    /// </summary>
    private IVTR_TYPE GetIvtrTypeByIndex(int index)
    {
        if (index == 0)
        {
            return IVTR_TYPE.IVTR_EQUIP_PACK;
        }
        else if (index == 1)
        {
            return IVTR_TYPE.IVTR_MINION_PACK;
        }
        else if (index == 2)
        {
            return IVTR_TYPE.IVTR_NORMAL_PACK;
        }

        return IVTR_TYPE.IVTR_INVALID;
    }

    /// <summary>
    /// Inverse of GetIvtrTypeByIndex; returns -1 for any other type.
    /// </summary>
    public int GetIndexByIvtrType(IVTR_TYPE type)
    {
        if (type == IVTR_TYPE.IVTR_EQUIP_PACK)
        {
            return 0;
        }
        else if (type == IVTR_TYPE.IVTR_MINION_PACK)
        {
            return 1;
        }
        else if (type == IVTR_TYPE.IVTR_NORMAL_PACK)
        {
            return 2;
        }

        return -1;
    }
    #endregion

    private void DragReleaseCallback(UIDragRelease.Direction dir)
    {
        if (dir == UIDragRelease.Direction.Left)
        {
            // Pages wrap. Adding PACK_PAGE_NUM before the modulo keeps the result non-negative,
            // e.g. with 3 pages a left drag from page 2 gives (2+3+1)%3 = 0, and a right drag from
            // 0 gives (0+3-1)%3 = 2.
            CurPage = (CurPage + PACK_PAGE_NUM + 1) % PACK_PAGE_NUM;
            UpdateShow();
        }
        else if (dir == UIDragRelease.Direction.Right)
        {
            CurPage = (CurPage + PACK_PAGE_NUM - 1) % PACK_PAGE_NUM;
            UpdateShow();
        }
    }

    private void OnArrangeBtnClick()
    {
        if (UEGlobal.GetHostPackSet() != null)
        {
            UEGlobal.GetHostPackSet().ArrangeInventory(CurPackType);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        if (_arrangeBtn != null && UEGlobal.GetHostPackSet() != null)
        {
            // Despite its name, the local is true when arrange is not cooling down, so the button
            // is enabled exactly while arranging is allowed.
            bool isCoolingDown = !UEGlobal.GetHostPackSet().IsArrangeCoolingdown();
            
            // SetEnable is called only when the state actually changes, not on every tick.
            if (_arrangeBtn.IsEnable() != isCoolingDown)
            {
                _arrangeBtn.SetEnable(isCoolingDown, true);
            }
        }
    }

    private void OnUseBtnClick()
    {
        var item = UEGlobal.GetPackItem(CurPackType, CurSelectIndex);
        if (item != null) item.Use(CurPackType, CurSelectIndex);
    }

    private void OnDecomposeClick()
    {
        // The inventory closes first. The decompose view opens on the forge child only if the
        // equipment dialog actually shows.
        Close();
        var equipDlg = UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>(false);
        if (equipDlg != null && equipDlg.IsShow())
        {
            var forgeDlg = equipDlg.OpenChild(DlgEquipMain.ChildPanelEnum.forge) as DlgEquipForge;
            if (forgeDlg != null)
            {
                forgeDlg.ShowDecompose(null);
            }
        }
    }

    private void OnMountSealDecomposeClick()
    {
        Close();
        // The inventory closes either way, but the mount seal dialog opens only when the manager
        // reports an equippable mount id (>= 0).
        if (UEGlobal.GetMountSealMan() != null && UEGlobal.GetMountSealMan().GetFirstCanEquipMountId(MountDisPlayType.All) >= 0)
        {
            var equipDlg = UEGlobal.GetUIMan().OpenDialog<DlgMountSealCompose>(false);
        }
    }

    #region Cell Logic
    private void OnCellCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem item = cell.GetComponent<DlgInventoryItem>();
        // Stored by cell position so later lookups use the page-relative index.
        mItemCells[index] = item;
    }

    private void OnCellSelect(DlgGridCell cell, int index)
    {
        // The selection is stored and the page redrawn before any of the early returns below.
        CurSelectIndex = index;
        UpdateShow();

        // Absolute slot, e.g. page 1, cell 5 gives 37. Slots at or past max_pack_size do nothing
        // further.
        int cur_index = index + CurPage * PAGE_ITEM_NUM;
        SPECIAL_ID_CONFIG cfg = UEDataUtil.GetSpecialIDConfig();
        if (cfg == null)
        {
            return;
        }

        if (cur_index >= cfg.max_pack_size)
        {
            return;
        }

        if (mItemCells[index] != null)
        {
            if (mItemCells[index].IvtrItem != null)
            {
                if (SelectFrom == DlgInventory.SelectItemFrom.Normal)
                {
                    // 装备格子选中后，一定会打开Tip或者弹出Dlg，即等于用户浏览了此物品，则NewFlag消失
                    mItemCells[index].IvtrItem.ShowNewTag = false;
                    mItemCells[index].ReFreshFlag();

                    int absoluteIndex = index + CurPage * PAGE_ITEM_NUM;
                    // The hover tip receives the absolute slot, not the cell index.
                    UIUtility.ShowIvtrItemHover(mItemCells[index].IvtrItem, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, absoluteIndex);
                }
                else if (SelectFrom == DlgInventory.SelectItemFrom.Chatting)
                {
                    Close();
                    // add tempsys item infomation
                    if (UEGlobal.GetChatMan() != null)
                    {
                        int absoluteIndex = index + CurPage * PAGE_ITEM_NUM;
                        UEGlobal.GetChatMan().AddIvtrItemInfo(mItemCells[index].IvtrItem, absoluteIndex, CurPackType);
                    }
                }
                else if (SelectFrom == DlgInventory.SelectItemFrom.SendMail)
                {
                    // Only when the district supports mail attachments. The inventory closes only
                    // if the mail dialog accepts the item.
                    if (UEDistrictConf.IsMailSupportAddonAndMoney())
                    {
                        DlgMailEdit mailDlg = UEGlobal.GetUIMan().GetDialog<DlgMailEdit>();

                        if (mailDlg != null)
                        {
                            int newIndex = index + CurPage * PAGE_ITEM_NUM;
                            if (mailDlg.AddIvtrItemInfo(mItemCells[index].IvtrItem, newIndex, CurPackType))
                            {
                                Close();
                            }
                        }
                    }
                }
            }
            else if (mItemCells[index].IvtrSlotState == DlgInventoryItem.State.Locked)
            {
                // Locked cells lie at or beyond the pack's current size, so the unlock offer is
                // based on how far the size can still grow.
                UEInventory inventory = UEGlobal.GetHostPack(CurPackType);
                int packNum = 0;
                if (inventory != null)
                {
                    packNum = inventory.GetSize();
                }

                int extend_size = cfg.max_pack_size - packNum;
                if (extend_size > 0)
                {
                    DlgInventoryUnlock dlg = UEGlobal.GetUIMan().OpenDialog<DlgInventoryUnlock>(false);
                    if (dlg != null)
                    {
                        // Counts the slots from the current size up to and including the clicked
                        // one, e.g. size 40, page 1, cell 10: 10+1+32-40 = 3. InitData gets the
                        // remaining extendable count, e.g. a max of 96 gives 56.
                        int unlockNum = index + 1 + PAGE_ITEM_NUM * CurPage - packNum;
                        dlg.InitData(cfg.max_pack_size - packNum);
                        dlg.CurPackType = CurPackType;
                        dlg.setBuyCount(unlockNum);
                    }
                }
                else
                {
                    // The pack is already at the configured maximum.
                    UEGlobal.ShowNotify(UEGlobal.GetString("PACK_EXTEND_MAX_LIMIT"), DlgTipMan.MessageType.ERROR, false);
                }
            }
        }
    }
    #endregion

    private void InitCurPackInfo()
    {
        // Exactly three records, one per tab pack type; any other type has none.
        mCurPackInfos = new Dictionary<IVTR_TYPE, DlgInventory.CurPackInfo>();
        mCurPackInfos.Add(IVTR_TYPE.IVTR_EQUIP_PACK, new DlgInventory.CurPackInfo());
        mCurPackInfos.Add(IVTR_TYPE.IVTR_NORMAL_PACK, new DlgInventory.CurPackInfo());
        mCurPackInfos.Add(IVTR_TYPE.IVTR_MINION_PACK, new DlgInventory.CurPackInfo());
    }

    private DlgInventory.CurPackInfo GetCurPackInfo(IVTR_TYPE packType)
    {
        DlgInventory.CurPackInfo retPackInfo = null;
        if (mCurPackInfos != null)
        {
            // TryGetValue leaves retPackInfo null when the type has no record.
            mCurPackInfos.TryGetValue(packType, out retPackInfo);
        }

        return retPackInfo;
    }

    public void UpdateShow()
    {
        UEIvtrItem item = null;
        var packet = UEGlobal.GetHostPack(CurPackType);
        int packNum = packet != null ? packet.GetSize() : 0;

        if(_mountdecompseBtn != null && _decompseBtn != null)
        {
            // In the normal pack, the mount decompose button is shown only when a mount can be
            // equipped, and the decompose button is hidden. The other packs show the decompose
            // button and hide the mount one.
            if(CurPackType == IVTR_TYPE.IVTR_NORMAL_PACK)
            {
                if(UEGlobal.GetMountSealMan() != null && UEGlobal.GetMountSealMan().GetFirstCanEquipMountId(MountDisPlayType.All) >= 0)
                {
                    _mountdecompseBtn.Show(true);
                }

                _decompseBtn.Show(false);
            }
            else
            {
                _mountdecompseBtn.Show(false);
                _decompseBtn.Show(true);
            }
        }

        MaxStorage = packNum;

        int startIndex = CurPage * PAGE_ITEM_NUM;
        // e.g. size 40 on page 1: start 32, end min(64, 40) = 40, so cells 0..7 show slots 32..39
        // and cells 8..31 are locked.
        int endIndex = Mathf.Min((CurPage + 1) * PAGE_ITEM_NUM, packNum);

        int itemIndex = startIndex;
        for (int i = 0; i < PAGE_ITEM_NUM; ++i)
        {
            if (itemIndex < endIndex)
            {
                item = UEGlobal.GetPackItem(CurPackType, itemIndex);
                // A slot inside the pack with no item is Empty; one with an item is Occupied.
                if (item == null)
                {
                    mItemCells[i].SetItem(itemIndex, DlgInventoryItem.State.Empty);
                }
                else
                {
                    mItemCells[i].SetItem(itemIndex, DlgInventoryItem.State.Occupied, item);
                }
            }
            else
            {
                mItemCells[i].SetItem(itemIndex, DlgInventoryItem.State.Locked);
            }

            itemIndex++;
        }

        if (_curPageView != null)
        {
            // Keeps the page indicator on CurPage after a redraw.
            _curPageView.SelectCell(CurPage, false);
        }
    }

    public void ChangeToPage(int nextPage)
    {
        // Ignores out-of-range pages and the page already shown.
        if (nextPage < 0 || nextPage >= PACK_PAGE_NUM || CurPage == nextPage)
        {
            return;
        }

        CurPage = nextPage;

        UpdateShow();
    }

    public void ChangePack(IVTR_TYPE packType)
    {
        // Only the three tab pack types are accepted. The tab view and mShowTabIndex are not
        // changed here.
        if (packType != IVTR_TYPE.IVTR_EQUIP_PACK && packType != IVTR_TYPE.IVTR_NORMAL_PACK && packType != IVTR_TYPE.IVTR_MINION_PACK)
        {
            return;
        }

        CurPackType = packType;
        UpdateShow();
    }

    // 快速刷新tab栏上的数量
    public void RefreshItemNum()
    {
        // Cell i maps to a pack through GetIvtrTypeByIndex. The label reads used/size, e.g.
        // "30/40", and the full sign shows when the two are equal.
        List<DlgGridCell> listCell = _tabView.GetCellList();
        if (listCell == null)
        {
            return;
        }

        UILabel label;
        Transform fullSign;
        IVTR_TYPE type;
        UEInventory packSet;
        StringBuilder sb;
        for (int i = 0; i < listCell.Count; i++)
        {
            label = listCell[i].GetCellComponent<UILabel>(1);
            fullSign = listCell[i].GetCellComponent<Transform>(2);

            if (label != null && fullSign != null)
            {
                type = GetIvtrTypeByIndex(i);
                packSet = UEGlobal.GetHostPack(type);
                if (packSet != null)
                {
                    sb = new StringBuilder(packSet.GetNonEmptySlotNum().ToString());
                    sb.Append("/");
                    sb.Append(packSet.GetSize().ToString());
                    label.text = sb.ToString();
                    fullSign.gameObject.SetActive(packSet.GetNonEmptySlotNum() == packSet.GetSize());
                }
            }
        }
    }

    protected override void BackButtonOnClick()
    {
        UEInventory inventory;
        inventory = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        // Clears the new-item tags in all three packs before leaving.
        inventory.RemoveAllitemNewTag();
        inventory = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_MINION_PACK);
        inventory.RemoveAllitemNewTag();
        inventory = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        inventory.RemoveAllitemNewTag();

        // In normal mode the base back handling runs; when opened for chat or mail, the dialog
        // just closes.
        if (SelectFrom == DlgInventory.SelectItemFrom.Normal)
        {
            base.BackButtonOnClick();
        }
        else
        {
            Close();
        }
    }

    public void OnGoldBtnClick()
    {
        Close();
        UEGlobal.GetUIMan().OpenDialog<DlgMidas>(false);
    }  

    public override DlgCellBase GetCellByID(uint id)
    {
        IVTR_TYPE type = IVTR_TYPE.IVTR_INVALID;
        int index = -1;
        if (UEGlobal.GetHostPackSet() == null)
        {
            return null;
        }

        // FindItem reports the pack type and absolute slot; a type of IVTR_INVALID means the item
        // was not found.
        UEGlobal.GetHostPackSet().FindItem(id, out type, out index);

        if (type == IVTR_TYPE.IVTR_INVALID)
        {
            return null;
        }
        // The pack is switched even while hidden, but the page changes only while the dialog is
        // shown.
        ChangePack(type);

        if (index >= 0)
        {
            // e.g. slot 70 gives page 2, cell 6.
            int curShowPage = index / PAGE_ITEM_NUM;
            int cellIndex = index % PAGE_ITEM_NUM;
            if (this.IsShow())
            {
                ChangeToPage(curShowPage);
            }
            return _girdView.GetCell(cellIndex);
        }

        return null;
    }
    
    public override void OnClose()
    {
        base.OnClose();

        if (UEGlobal.GetConfig() != null)
        {
            UEGlobal.GetConfig().SaveDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGINVENTORY, mShowTabIndex);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Dropping the records makes the properties above return -1 afterwards.
        mItemCells = null;

        mCurPackInfos = null;
    }
}
