/*
 * Drives the equipment polish panel, where the player picks an item from the worn equipment grid
 * or from a filtered, sorted bag list and polishes one of its refine addons. Picking an item
 * records its inventory type, slot and object. It then rebuilds polishAddonpros from the item's
 * refine addons, leaving out the EQUIP_MAGIC_ATTR_REFINE type, and redraws the material panel and
 * the addon tabs. A refine click checks the material count and may ask for confirmation. It then
 * sends the refine command with the addon's position in the unfiltered list. RefineResult redraws
 * the affected cell and replays the panel with an effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgEquipPolish : DlgPanel
{

    /// <summary>
    /// Pairs a polishable addon with OriginalIndex, its position in the item's full
    /// GetRefineAddonProps(false) list, because the filtered list's positions differ from the ones
    /// the refine command and the item's existing polish index use.
    /// </summary>
    public class PolishAddonProps
    {
        public AddonProp addprop =null;
        public int OriginalIndex = 0;
    }
    public DlgSimpleGridView EquipView;
    public DlgGemEquipItem SelectEquipItem;
    public DlgButton SelectEquipBtn;
    public UILabel NameLabel;
    public GameObject BaptizeRoot;

    public DlgButton ChangeBtn;
    public UILabel NotRefineTip;
    public DlgSimpleTabView tabview;
    public GameObject MaterialRoot;
    public DlgInventoryItem MaterialItem;
    public DlgButton MaterialBtn;
    public UILabel HaveLabel;
    public UILabel NeedLabel;
    public DlgButton AddBtn;
    public DlgButton BaptizeBtn;
    
    public GameObject PackRoot;
    public DlgScrollView PackView;
    public GameObject NoPackEquipFlag;
    public DlgButton PackBtn;
    public GameObject NoEquipRoot;
    public string SucessEffect = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";
    /// <summary>
    /// IvtrEquip is an equippable bag item with at least one polishable addon, and index is its
    /// position in the bag's slot list, used as the slot when sending commands.
    /// </summary>
    public struct PackEquipType
    {
        public UEIvtrEquip IvtrEquip;
        public int index;
    }

    /// <summary>
    /// Bag candidates in display order after sorting, so a pack view cell position maps to this
    /// list, not to a bag slot.
    /// </summary>
    List<PackEquipType> mPackEquip;
    /// <summary>
    /// Polishable addons of the selected item, indexed the same way as the addon tab cells.
    /// </summary>
    List<PolishAddonProps> polishAddonpros = new List<PolishAddonProps>();

    int mEquipSelectIndex = 1;

    /// <summary>
    /// Together with mEquipSelectIndex, names the inventory and slot of mSelectIvtrEquip, which is
    /// how the item is re-fetched and checked before refining.
    /// </summary>
    IVTR_TYPE mSelectPackType;
    UEIvtrEquip mSelectIvtrEquip;
    /// <summary>
    /// True while the bag list replaces the polish area; RefreshUI uses it to choose which of the
    /// two roots is shown.
    /// </summary>
    bool isShowPackView = false;

    public DlgButton PreviewLinkBtn;


    private int AniGroupId = 3;
    public override void OnInit()
    {
        base.OnInit();
        if (ChangeBtn != null)
        {
            ChangeBtn.SetOnClickCallback(ShowPackEquip);
        }

        if (PackBtn != null)
        {
            PackBtn.SetOnClickCallback(ShowRefineRoot);
        }

        if (BaptizeBtn != null)
        {
            BaptizeBtn.SetOnClickCallback(RefineClickHandler);
        }

        if (SelectEquipBtn != null)
        {
            SelectEquipBtn.SetOnClickCallback(SelectEquipHover);
        }

        if (MaterialBtn != null)
        {
            MaterialBtn.SetOnClickCallback(MaterialHover);
        }

        if (PreviewLinkBtn != null)
        {
            PreviewLinkBtn.SetOnClickCallback(PreviewOnClick);
        }

        UpDateAllItem();
    }

    /// <summary>
    /// Rebuilds both item sources; bag items are filtered by GetMatchEquips and sorted before the
    /// view is sized to the list count, and an empty list hides the view and shows the empty-bag
    /// marker instead.
    /// </summary>
    void UpDateAllItem()
    {
        if (EquipView != null)
        {
            EquipView.Init(EquipmentCellCreate, EquipmentCellSelect);
            EquipView.UpdateView(0);
        }

        UEInventory inv = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);

        if (inv != null && PackView != null)
        {
            mPackEquip = GetMatchEquips(inv.GetAllSlotItems());
            if (mPackEquip.Count == 0)
            {
                if (NoPackEquipFlag != null) NoPackEquipFlag.SetActive(true);
                PackView.Show(false);
            }
            else
            {
                if (NoPackEquipFlag != null) NoPackEquipFlag.SetActive(false);
                PackView.Show(true);
                mPackEquip.Sort(Compare);
                PackView.Init(mPackEquip.Count, PackCellCreate, PackCellSelect);
                PackView.UpdateView(-1);
            }
        }
    }

    /// <summary>
    /// The grid cell index is used directly as the slot in the worn equipment inventory.
    /// </summary>
    void EquipmentCellCreate(DlgGridCell cell, int index)
    {
        UEInventory inv = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
        DlgGemEquipItem equip = cell.GetComponent<DlgGemEquipItem>();
        if (equip != null && inv != null)
        {
            UEIvtrItem item = inv.GetItem(index);
            equip.SetItem(item);
        }
    }

    /// <summary>
    /// Records the worn-equipment selection and clears any bag selection so only one source appears
    /// selected. It returns to the polish area, then rebuilds the addon list before redrawing,
    /// because both redraws read polishAddonpros.
    /// </summary>
    void EquipmentCellSelect(DlgGridCell cell, int index)
    {
        UEInventory inv = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
        mSelectPackType = IVTR_TYPE.IVTR_EQUIPMENT;
        mEquipSelectIndex = index;
        mSelectIvtrEquip = inv.GetItem(index) as UEIvtrEquip;
        if (PackView != null)
        {
            PackView.UnSelectCell();
        }
        isShowPackView = false;

        SetPolishAddonprops();

        RefreshUI();
        RefreshSlotUI(false);
    }

    void PackCellCreate(DlgGridCell cell, int index)
    {
        DlgGemEquipItem equip = cell.GetComponent<DlgGemEquipItem>();
        if (equip != null && mPackEquip != null && mPackEquip.Count > index && index >= 0)
        {
            equip.SetItem(mPackEquip[index].IvtrEquip);
        }
    }

    /// <summary>
    /// Translates the bag list position into the real bag slot; for example list position 0 may
    /// hold the item from slot 7, and 7 is what commands receive.
    /// </summary>
    void PackCellSelect(DlgGridCell cell, int index)
    {
        if (mPackEquip == null || mPackEquip.Count <= index)
        {
            return;
        }
        mSelectPackType = IVTR_TYPE.IVTR_EQUIP_PACK;
        mEquipSelectIndex = mPackEquip[index].index;
        mSelectIvtrEquip = mPackEquip[index].IvtrEquip;
        if (EquipView != null)
        {
            EquipView.UnSelectCell();
        }

        SetPolishAddonprops();

        isShowPackView = false;
        RefreshUI();
        RefreshSlotUI(false);
    }

    /// <summary>
    /// When no item is selected, the previous list is left as it was. Example: addons [A,
    /// refine-type, B] give entries A with OriginalIndex 0 and B with OriginalIndex 2.
    /// </summary>
    void SetPolishAddonprops()
    {
        if (mSelectIvtrEquip != null)
        {
            polishAddonpros.Clear();

            for (int j = 0; j < mSelectIvtrEquip.GetRefineAddonProps(false).Count; j++)
            {
                if (mSelectIvtrEquip.GetRefineAddonProps(false)[j].type != (uint)EQUIP_ATTR_TYPE.EQUIP_MAGIC_ATTR_REFINE)
                {
                    PolishAddonProps addonpro = new PolishAddonProps();
                    addonpro.addprop = mSelectIvtrEquip.GetRefineAddonProps(false)[j];
                    addonpro.OriginalIndex = j;
                    polishAddonpros.Add(addonpro);
                }
            }
        }
    }

    int GetEquipCanPolishNum()
    {
        return polishAddonpros.Count;
    }

    /// <summary>
    /// Maps the selected tab position to the addon's original position, e.g. tab 1 in the example
    /// above gives 2. It returns -1 when nothing is selected or the tab lies past the filtered
    /// list.
    /// </summary>
    public int GetPolishAddonpropsIndex()
    {
        if (tabview.GetSelectedCell() != null)
        {
            int polishIndex = tabview.GetSelectedCell().Index;
            if (polishIndex < polishAddonpros.Count)
            {
                return polishAddonpros[polishIndex].OriginalIndex;
            }
        }
        return -1;
    }

    /// <summary>
    /// Shows the selected item's name and icon and toggles between the bag list and the polish
    /// area. With an item selected, it shows either the cannot-refine tip or the material panel,
    /// depending on whether any addon can be polished.
    /// </summary>
    void RefreshUI()
    {
        if (NameLabel != null)
        {
            NameLabel.text = mSelectIvtrEquip == null ? string.Empty : mSelectIvtrEquip.Name;
        }

        if (SelectEquipItem != null)
        {
            SelectEquipItem.SetItem(mSelectIvtrEquip);
        }

        if (PackRoot != null)
        {
            PackRoot.SetActive(isShowPackView);
        }
        if (ChangeBtn != null)
        {
            ChangeBtn.Show(!isShowPackView);
        }

        if (BaptizeRoot != null)
        {
            BaptizeRoot.SetActive(!isShowPackView);
        }

        if (mSelectIvtrEquip != null)
        {

            if (NoEquipRoot != null)
            {
                NoEquipRoot.SetActive(false);
            }
            if (GetEquipCanPolishNum() == 0)
            {
                if (NotRefineTip != null)
                {
                    NotRefineTip.gameObject.SetActive(true);
                }


                if (MaterialRoot != null)
                {
                    MaterialRoot.SetActive(false);
                }
                
            }
            else
            {
                if (NotRefineTip != null)
                {
                    NotRefineTip.gameObject.SetActive(false);
                }


                if (MaterialRoot != null)
                {
                    MaterialRoot.SetActive(true);
                }

                // The material item and its required count come from the item's static data;
                // ownNum counts every copy the host holds across the pack set, treating a missing
                // pack set as 0.
                if (mSelectIvtrEquip.DBEssence != null)
                {
                    uint itemid = mSelectIvtrEquip.DBEssence.random_all_id;
                    int ownNum = UEGlobal.GetHostPackSet() == null ? 0 : UEGlobal.GetHostPackSet().GetItemNum(itemid);
                    if (MaterialItem != null)
                    {
                        MaterialItem.SetItem(itemid);
                    }
                    if (HaveLabel != null)
                    {
                        HaveLabel.text = ownNum.ToString();
                    }
                    if (NeedLabel != null)
                    {
                        NeedLabel.text = mSelectIvtrEquip.DBEssence.random_all_num.ToString();
                        // The needed count turns green when the host holds enough, e.g. own 5 need
                        // 5, and red otherwise, e.g. own 3 need 5.
                        if (ownNum >= mSelectIvtrEquip.DBEssence.random_all_num)
                        {
                            NeedLabel.color = Color.green;
                        }
                        else
                        {
                            NeedLabel.color = Color.red;
                        }
                    }
                }
                
            }
        }
        else
        {
            if (NoEquipRoot != null)
            {
                NoEquipRoot.SetActive(true);
            }
            if (BaptizeRoot != null) BaptizeRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Cells past the filtered list are initialised with a null addon; every cell receives the
    /// item's current polish index.
    /// </summary>
    void OnCreateTab(DlgGridCell item, int index)
    {
        DlgEquipPolishCell cell = item as DlgEquipPolishCell;
        if (cell != null && tabview != null && mSelectIvtrEquip != null && mSelectIvtrEquip.DynaData != null)
        {
            if (index < polishAddonpros.Count)
            {
                cell.Init(polishAddonpros[index], tabview, mSelectIvtrEquip.GetHavePolish());
            }
            else
            {
                cell.Init(null, tabview, mSelectIvtrEquip.GetHavePolish());
            }
        }
    }

    /// <summary>
    /// Re-initialises each addon cell on every selection change so cells can redraw against the new
    /// selection, then enables the polish button only while a tab is selected.
    /// </summary>
    void OnSelectTab(DlgGridCell item, int index)
    {
        if (tabview != null && mSelectIvtrEquip != null && mSelectIvtrEquip.DynaData != null)
        {
            for (int i = 0; i < polishAddonpros.Count; i++)
            {
                DlgEquipPolishCell cell = tabview.GetCell(i) as DlgEquipPolishCell;
                if (cell != null)
                {
                    cell.Init(polishAddonpros[i], tabview, mSelectIvtrEquip.GetHavePolish());
                }
            }
        }
        if (BaptizeBtn != null)
        {
            BaptizeBtn.SetEnable(tabview.GetSelectedCell() != null);
        }
    }

    /// <summary>
    /// Rebuilds the addon tabs for the selected item. It hides them when nothing can be polished,
    /// and with playTween it replays the item animation and success effect after a refine.
    /// </summary>
    void RefreshSlotUI(bool playTween = false)
    {
        if (mSelectIvtrEquip == null || tabview == null)
        {
            return;
        }

        tabview.Show(!(GetEquipCanPolishNum() == 0));

        tabview.Init(OnCreateTab, OnSelectTab);
        // An item that is already polished reopens on the tab whose OriginalIndex equals its
        // polish index, e.g. polish index 2 selects tab 1 in the example list; if no entry
        // matches, no tab is selected.
        if (mSelectIvtrEquip.GetHavePolish() >= 0 && polishAddonpros != null)
        {
            for (int i = 0; i < polishAddonpros.Count; i++)
            {
                if (polishAddonpros[i] != null)
                {
                    if (polishAddonpros[i].OriginalIndex == mSelectIvtrEquip.GetHavePolish())
                    {
                        tabview.UpdateView(i);
                    }
                }
            }

        }
        else
        {
            tabview.UpdateView(0);
        }
        if (BaptizeBtn != null)
        {
            BaptizeBtn.SetEnable(tabview.GetSelectedCell() != null);
        }

        if (playTween)
        {
            UEUITools.ResetTween(SelectEquipItem, AniGroupId, true);
            UEUITools.PlayTween(SelectEquipItem, AniGroupId, true);

            if (null != SelectEquipItem)
                UEGlobal.AddUIEffect(SucessEffect, SelectEquipItem.transform);

            int polishIndex = 1;
            DlgEquipPolishCell cell = tabview.GetCell(polishIndex) as DlgEquipPolishCell;
            if (cell != null)
            {
                cell.PlayAni();
            }
        }
    }


    /// <summary>
    /// Swaps the polish area and the empty-item root for the bag list; only the flag and visibility
    /// change, not the selection.
    /// </summary>
    void ShowPackEquip()
    {
        isShowPackView = true;
        if (BaptizeRoot != null)
        {
            BaptizeRoot.SetActive(false);
        }
        if (PackRoot != null)
        {
            PackRoot.SetActive(true);
        }
        if (ChangeBtn != null)
        {
            ChangeBtn.Show(false);
        }
        if (NoEquipRoot != null)
        {
            NoEquipRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Returns from the bag list and shows the polish area or the empty-item root depending on
    /// whether an item is selected.
    /// </summary>
    void ShowRefineRoot()
    {
        isShowPackView = false;
        if (PackRoot != null)
        {
            PackRoot.SetActive(false);
        }

        if (ChangeBtn != null)
        {
            ChangeBtn.Show(true);
        }

        if (NoEquipRoot != null)
        {
            NoEquipRoot.SetActive(mSelectIvtrEquip == null);
        }

        if (BaptizeRoot != null)
        {
            BaptizeRoot.SetActive(mSelectIvtrEquip != null);
        }
    }

    /// <summary>
    /// Keeps each equipment item the host can equip that has at least one refine addon not of
    /// EQUIP_MAGIC_ATTR_REFINE type. This is the same rule SetPolishAddonprops applies, so every
    /// listed item yields at least one addon tab.
    /// </summary>
    List<PackEquipType> GetMatchEquips(List<UEIvtrItem> items)
    {
        List<PackEquipType> equips = new List<PackEquipType>();
        if (items == null) return equips;

        for (int i = 0; i < items.Count; ++i)
        {
            if (items[i] != null &&
                items[i] as UEIvtrEquip != null)
            {
                UEIvtrEquip equip = items[i] as UEIvtrEquip;
                if (!equip.CanEquippedToHost())
                {
                    continue;
                }
                int polishNum = equip.GetRefineAddonProps(false).Count;
                for (int j = 0; j < equip.GetRefineAddonProps(false).Count; j++)
                {
                    if (equip.GetRefineAddonProps(false)[j].type == (uint)EQUIP_ATTR_TYPE.EQUIP_MAGIC_ATTR_REFINE)
                    {
                        polishNum--;
                    }

                }
                if (polishNum > 0)
		        {
			        PackEquipType pack;
                    pack.IvtrEquip = equip;
			        // i is the position in the bag's slot list passed in, stored as the slot for
			        // later commands.
			        pack.index = i;
			        equips.Add(pack);
		        }
            }
        }
        return equips;
    }

    /// <summary>
    /// Sorts higher level first, then higher quality first; for example level 40 quality 2 comes
    /// before level 40 quality 1, which comes before level 30 of any quality.
    /// </summary>
    private int Compare(PackEquipType equipType1, PackEquipType equipType2)
    {
        UEIvtrEquip equip1 = equipType1.IvtrEquip;
        UEIvtrEquip equip2 = equipType2.IvtrEquip;
        // Pairs with a null item compare as equal and keep no defined order.
        if (equip1 == null || equip2 == null) return 0;

        //先比等级
        if (equip1.GetEquipmentLevel() > equip2.GetEquipmentLevel())
        {
            return -1;
        }
        else if (equip1.GetEquipmentLevel() < equip2.GetEquipmentLevel())
        {
            return 1;
        }

        //等级相等再比品质
        if (equip1.Quality > equip2.Quality)
        {
            return -1;
        }
        else if (equip1.Quality < equip2.Quality)
        {
            return 1;
        }

        return 0;
       
    }

    /// <summary>
    /// Material is checked before anything else. An item with no polish yet (negative polish index)
    /// first needs confirmation, and the box carries the pack type and slot so the answer can be
    /// matched later.
    /// </summary>
    void RefineClickHandler()
    {
        if (mSelectIvtrEquip != null)
        {
            if (!this.CanRefine()) return;

            if (mSelectIvtrEquip.GetHavePolish() < 0)
            {

                UEGlobal.PopupMsgBox(
                    DlgMsgBox.MB_STYLE.OK_CANCEL,
                    UEGlobal.GetString("EQUIP_POLISH_TIP"),
                    string.Empty, RefineConfirm,
                    mSelectPackType,
                    mEquipSelectIndex);
            }
            else
            {
                DoRefineConfirm();
            }
        }
    }

    /// <summary>
    /// Refines only on OK and only if the selection still points at the same inventory and slot, so
    /// a box answered after switching items does nothing.
    /// </summary>
    void RefineConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            IVTR_TYPE packType = (IVTR_TYPE)info1;
            int slot = (int)info2;
            if (packType == mSelectPackType &&
                slot == mEquipSelectIndex)
            {
                DoRefineConfirm();
            }
        }
    }

    /// <summary>
    /// Material is checked again here because this also runs after the confirmation box. The item
    /// at the recorded slot must still have the selected item's Tid; otherwise an error is shown
    /// and the lists are rebuilt from the inventories.
    /// </summary>
    void DoRefineConfirm()
    {
        if (!this.CanRefine()) return;

        if (GetEquipCanPolishNum() > 0)
        {
            UEInventory inv = UEGlobal.GetHostPack(mSelectPackType);

            UEIvtrEquip equip = inv != null ? inv.GetItem(mEquipSelectIndex) as UEIvtrEquip : null;
            if (equip == null || mSelectIvtrEquip == null || equip.Tid != mSelectIvtrEquip.Tid)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_POLISH_ERRO_DIRTY"), DlgTipMan.MessageType.ERROR);
                this.UpDateAllItem();
                return;
            }
            // An unpolished item sends the selected tab's original addon index; an already
            // polished item always sends its existing polish index, whichever tab is selected.
            if (mSelectIvtrEquip.GetHavePolish() < 0)
            {
                if (GetPolishAddonpropsIndex() >= 0)
                {
                    UEC2SCmd.RefineEquip(mSelectPackType, mEquipSelectIndex, GetPolishAddonpropsIndex(), 1);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_POLISH_ERR_UNSELECT"), DlgTipMan.MessageType.ERROR);
                }

            }
            else
            {
                UEC2SCmd.RefineEquip(mSelectPackType, mEquipSelectIndex, mSelectIvtrEquip.GetHavePolish(), 1);
            }
        }
    }

    /// <summary>
    /// Fails without a selected item or its static data. Otherwise it compares held against
    /// required material, e.g. need 5 own 3 shows the not-enough notice and returns false.
    /// </summary>
    bool CanRefine()
    {
        if (mSelectIvtrEquip == null) return false;

        if (mSelectIvtrEquip.DBEssence == null) return false;

        uint itemid = mSelectIvtrEquip.DBEssence.random_all_id;
        int ownNum = UEGlobal.GetHostPackSet() == null ? 0 : UEGlobal.GetHostPackSet().GetItemNum(itemid);

        int needNum = (int)mSelectIvtrEquip.DBEssence.random_all_num;

        if (needNum > ownNum)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_POLISH_NOTENOUGH_MATERIAL"), DlgTipMan.MessageType.ERROR); 
            return false;
        }

        return true;
    }

    /// <summary>
    /// Redraws the cell for the refined slot in whichever view the pack type names. It then
    /// rebuilds the addon list from the held mSelectIvtrEquip object and redraws the panel with the
    /// tween and effect.
    /// </summary>
    public void RefineResult(UEGSS2CRefineResult cmd)
    {
        if (cmd.packType == (uint)IVTR_TYPE.IVTR_EQUIP_PACK)
        {
            if (mPackEquip != null && PackView != null)
            {
                // The bag view is indexed by sorted list position, so the slot from the result is
                // searched for rather than used as a cell index.
                for (int i = 0; i < mPackEquip.Count; i++)
                {
                    if (mPackEquip[i].index == cmd.index)
                    {
                        DlgGridCell cell = PackView.GetCell(i);
                        if (cell != null)
                        {
                            DlgGemEquipItem equip = cell.GetComponent<DlgGemEquipItem>();
                            if (equip != null)
                            {
                                equip.SetItem( mPackEquip[i].IvtrEquip);
                            }
                        }
                    }
                }
            }
        }
        if (cmd.packType == (uint)IVTR_TYPE.IVTR_EQUIPMENT)
        {
            UEInventory inv = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
            UEIvtrItem equip = inv != null ? inv.GetItem((int)cmd.index) : null;

            if (EquipView != null)
            {
                // In the worn equipment grid, cell index and slot are the same, so the result's
                // slot is used directly.
                DlgGridCell cell = EquipView.GetCell((int)cmd.index);
                if (cell != null)
                {
					DlgGemEquipItem item = cell.GetComponent<DlgGemEquipItem>();
					if (item != null)
					{
						item.SetItem(equip);
					}
                }
            }
        }
        SetPolishAddonprops();

        RefreshUI();
        RefreshSlotUI(true);
    }

    void SelectEquipHover()
    {
        if (mSelectIvtrEquip == null)
        {
            return;
        }

        UIUtility.ShowIvtrItemHover(mSelectIvtrEquip, DlgEquipHover.From.Other);
    }

    /// <summary>
    /// Shows the hover for the refine material named by the item's static data, the same item
    /// RefreshUI displays.
    /// </summary>
    void MaterialHover()
    {
        if (mSelectIvtrEquip == null)
        {
            return;
        }

        if (mSelectIvtrEquip.DBEssence == null) return;

        uint itemid = mSelectIvtrEquip.DBEssence.random_all_id;

        UIUtility.ShowIvtrItemHover(itemid, DlgEquipHover.From.Other);

    }

    /// <summary>
    /// Nulls both lists together, so calls that read them must not run after this.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        mPackEquip = null;
        polishAddonpros = null;
    }

    /// <summary>
    /// Opens the property preview for the selected item, showing one polished addon when one can be
    /// matched and the plain view otherwise.
    /// </summary>
    void PreviewOnClick()
    {
        if (null == mSelectIvtrEquip)
            return;

        if (null == tabview)
            return;

        int userPolishIdx = mSelectIvtrEquip.GetHavePolish();
        DlgGridCell cell = tabview.GetSelectedCell();

        int selctedUIIdex = -1;
        if (cell != null) selctedUIIdex = tabview.GetSelectedCell().Index;


        PolishAddonProps curShowProp = null;
        AddonProp prop = null;
        UEIvtrEquipDynaData.RefineAddOn addon = null;

        int userPolishProp = -1;

        // Works only when the selected tab or the item's polish index is within the filtered
        // list's count.
        if (polishAddonpros != null)
        {
            if ((selctedUIIdex >= 0 && selctedUIIdex < polishAddonpros.Count) ||
                (userPolishIdx >= 0 && userPolishIdx < polishAddonpros.Count))
            {

                // The selected tab is taken first, but an item that already has a polish index
                // switches to the entry whose OriginalIndex equals it, even if another tab is
                // selected.
                curShowProp = (selctedUIIdex >= 0 && selctedUIIdex < polishAddonpros.Count) ? polishAddonpros[selctedUIIdex] : null;

                // user prop.
                if (userPolishIdx >= 0)
                {
                    if (curShowProp == null || curShowProp.OriginalIndex != userPolishIdx)
                    {
                        curShowProp = null;
                        for (int i = 0; i < polishAddonpros.Count; i++)
                        {
                            if (polishAddonpros[i] != null && polishAddonpros[i].OriginalIndex == userPolishIdx)
                            {
                                curShowProp = polishAddonpros[i];
                                break;
                            }
                        }
                    }
                }


                if (curShowProp != null)
                {
                    prop = curShowProp.addprop;
                    userPolishProp = curShowProp.OriginalIndex;

                    // The addon's dynamic data is read at the original position, bounds-checked
                    // against refine_addon, since OriginalIndex counts positions in the unfiltered
                    // list.
                    if (mSelectIvtrEquip.DynaData != null
                         && mSelectIvtrEquip.DynaData.refine_addon != null
                         && userPolishProp >= 0 && userPolishProp < mSelectIvtrEquip.DynaData.refine_addon.Length)
                    {
                        addon = mSelectIvtrEquip.DynaData.refine_addon[userPolishProp];
                    }

                    if (addon != null && prop != null && userPolishProp >= 0)
                    {
                        // The dynamic addon must carry the same id as the prop's refine config,
                        // otherwise all three values are cleared and the plain view is shown.
                        if (prop.refineAddonConf == null || addon.id != prop.refineAddonConf.id)
                        {
                            prop = null;
                            addon = null;
                            userPolishProp = -1;
                        }
                    }
                    else
                    {
                        prop = null;
                        addon = null;
                        userPolishProp = -1;
                    }
                }
                else
                {
                    // basic prop.
                    prop = null;
                    addon = null;
                    userPolishProp = -1;
                }
            }
        }


        DlgEquipHoverPropPreview dlg = UEGlobal.GetUIMan().OpenDialog<DlgEquipHoverPropPreview>();
        if (dlg != null)
        {
            // Any missing piece (prop, addon or a negative index) falls back to ShowEquipProp with
            // true and no addon; otherwise the matched prop and addon are passed with false.
            if (prop == null || addon == null || userPolishProp < 0)
            {
                dlg.ShowEquipProp(mSelectIvtrEquip, true);

            }
            else
            {
                dlg.ShowEquipProp(mSelectIvtrEquip, false, prop, addon);
            }
        }
    }
}
