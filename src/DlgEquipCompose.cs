/*
 * Drives the equipment forging panel. It lists equipment types from the forge manager, shows the
 * equipment of the current type, and when an item is picked shows its money cost, required
 * materials and matching items already in the equip pack. RefreshMaterial asks
 * CheckComposeCondition for the material list and flags, and ComposeHandler later sends those same
 * materials with the compose command. ComposeResult plays a finishing tween that ends in
 * ComposeTweenResult's effect. Every 500 ms of Tick, red points are recomputed for equipment cells
 * and type cells. OperateCall can jump straight to one equipment id.
 */
using System;
using UnityEngine;
using UE = UnityEngine;

using System.Collections.Generic;

/**
* DlgEquipCompose.cs
* Description:装备打造界面
*/

public class DlgEquipCompose : DlgPanel
{
    public DlgScrollView _typeView;

    public DlgScrollView _equipView;

    public UILabel _equipName;

    public DlgScrollView _bagView;

    public DlgSimpleGridView _materialView;

    public DlgButton _composeEquipBtn;

    public DlgButton _composeBtn;

    public DlgCheckBox _typeCheck;

    public UILabel _moneyLabel;

    public GameObject _effectNode;

    public string _effectPath = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";

    public UIPlayTween _playTween;

    public DlgCheckBox MaterialCheckbox;

    /// <summary>
    /// Equipment type whose items fill _equipView. It starts as the forge manager's default and
    /// changes through type selection or OperateCall.
    /// </summary>
    private UEEqiupForgeMan.EQUIP_LEVEL_ID mCurrentData;

    private List<UEEqiupForgeMan.EQUIP_LEVEL_ID> mEquipTypeList = null;

    /// <summary>
    /// Equipment of the current type, indexed the same as _equipView cells. Cell creation and
    /// red-point checks both read it by index.
    /// </summary>
    private List<EQUIPMENT_ESSENCE> tempEssenceList = null;

    /// <summary>
    /// Materials for the selected equipment, rebuilt by each RefreshMaterial. Its order fixes the
    /// cell order and the Tid order sent by ComposeHandler.
    /// </summary>
    private List<UEEqiupForgeMan.COMPOSE_MATERIAL> mMatrialList = new List<UEEqiupForgeMan.COMPOSE_MATERIAL>();

    private UEHostPlayer hostplayer;

    private DlgGridCell mSelectCell;

    /// <summary>
    /// Equipment chosen in _equipView. While it is null, the material area shows empty and compose
    /// does nothing.
    /// </summary>
    private EQUIPMENT_ESSENCE mSelectEssence;

    private UEInventory mBagInventory;

    private DlgInventoryItem mDlgItem;

    /// <summary>
    /// Set by RefreshMaterial and read by ComposeHandler to block compose with a notice.
    /// </summary>
    private bool isEnoughMatrial = true;
    private UECounter counter;
    /// <summary>
    /// Raised only by the material checkbox so onCreateMaterialCell animates icons that change.
    /// RefreshMaterial lowers it after filling cells.
    /// </summary>
    private bool mCheckMaterial = false;
    public override void OnInit()
    {
        base.OnInit();
        // Red-point checks run off this counter from Tick. Its period of 500 is in the same
        // millisecond unit Tick converts deltaTime to.
        counter = new UECounter { period = 500 };

        mEquipTypeList = UEEqiupForgeMan.GetInstance().GetMatchEquip();
        hostplayer = UEGlobal.GetHostPlayer();
        _composeBtn.SetOnClickCallback(ComposeHandler);
        _composeEquipBtn.SetOnClickCallback(ComposeEquipClick);

        // Material cells are not driven by a count. RefreshMaterial fills and shows or hides them,
        // and a click only shows the hover.
        _materialView.Init(null, OnSelectCell);
        _materialView.UpdateView();

        _typeCheck.SetOnCheckCallback(OnCheck);


        // Inventory item on the compose button. RefreshMaterial sets it to the selected equipment
        // so ComposeEquipClick can show its hover.
        mDlgItem = _composeEquipBtn.GetComponent<DlgInventoryItem>();

        MaterialCheckbox.SetOnCheckCallback(OnMaterialCheck);

        mCurrentData = UEEqiupForgeMan.GetInstance().GetComposeDefaultType();
        // RefreshData builds the type list, equipment list, material area and bag list with the
        // default type in place.
        RefreshData();
    }

    /// <summary>
    /// The equip pack is re-read before the lists are rebuilt, so RefreshBagEquip sees current
    /// contents. The panel ends showing the equipment list with the type toggle unchecked.
    /// </summary>
    public void RefreshData()
    {
        mBagInventory = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);

        _typeView.Init(mEquipTypeList.Count, OnCreateTypeCell, OnSelectTypeCell);
        _typeView.UpdateView();

        RefreshEquip();
        RefreshMaterial();
        RefreshBagEquip();

        _typeView.Show(false);
        _equipView.Show(true);
        _typeCheck.SetChecked(false);
    }

    /// <summary>
    /// The type toggle swaps between the type list and the equipment list, so only one is visible.
    /// </summary>
    private void OnCheck(bool b)
    {
        _typeView.Show(b);
        _equipView.Show(!b);
    }

    private void OnMaterialCheck(bool b)
    {
        // Marks this refresh as caused by the checkbox so changed material icons get a tween.
        mCheckMaterial = true;
        RefreshMaterial();
    }

    private void OnCreateTypeCell(DlgGridCell item, int index)
    {
        UILabel label = item.GetCellComponent<UILabel>((int)DlgEquipComposeTypeCell.DlgComponentType.Label);
        label.text = mEquipTypeList[index].name;
    }

    private void OnSelectTypeCell(DlgGridCell item, int index)
    {
        // Switching type reloads the equipment list and unchecks the toggle to leave the type
        // view. The selected equipment and materials are not cleared here.
        mCurrentData = mEquipTypeList[index];
        RefreshEquip();
        _typeCheck.SetChecked(false, true);
    }

    private void RefreshEquip()
    {
        // When the manager returns null, the view keeps its previous cells while tempEssenceList
        // becomes null, which turns off the red-point checks.
        tempEssenceList = UEEqiupForgeMan.GetInstance().GetProfessionEquip(mCurrentData);
        if (tempEssenceList == null)
        {
            return;
        }

        _equipView.Init(tempEssenceList.Count, OnCreateEquipCell, OnSelectEquipCell);
        _equipView.UpdateView(0);
    }

    private void OnCreateEquipCell(DlgGridCell item, int index)
    {
        // Guards against cells requested past the current list.
        if (tempEssenceList == null || tempEssenceList.Count == 0 || tempEssenceList.Count <= index)
        {
            return;
        }

        DlgEquipComposeItem equipItem = item.gameObject.GetComponent<DlgEquipComposeItem>();
        if (equipItem == null)
        {
            return;
        }

        equipItem._nameLabel.text = tempEssenceList[index].name;
        equipItem._nameLabel.color = UEUtility.GetQualityColor32(tempEssenceList[index].item_prop.item_quality);

        // The essence is stored on the cell component so OnSelectEquipCell can read it back
        // without the index.
        equipItem.Essence = tempEssenceList[index];


        UEUITools.SetSpriteName(equipItem.EquipMaskSprite, UIUtility.GetEquipDefaultIcon(tempEssenceList[index].equip_mask));
    }

    private void OnSelectEquipCell(DlgGridCell item, int index)
    {
        if (mSelectCell != null && mSelectCell != item)
        {
            mSelectCell.Selected = false;
            mSelectCell = item;
        }

        DlgEquipComposeItem equipItem = item.gameObject.GetComponent<DlgEquipComposeItem>();
        // The selection is read from the DlgEquipComposeItem filled in OnCreateEquipCell. The
        // material and bag views are then rebuilt for it.
        mSelectEssence = equipItem.Essence;

        RefreshMaterial();
        RefreshBagEquip();
    }


    /// <summary>
    /// With no selection it blanks every material cell and shows a cost of "0". Otherwise it shows
    /// the name, cost and button, fetches the compose config, and lets CheckComposeCondition fill
    /// mMatrialList. It then shows one cell per material and tweens the layout when the count
    /// changes. A missing config returns before the material list is touched.
    /// </summary>
    public void RefreshMaterial()
    {
        List<DlgGridCell> tempList = _materialView.GetCellList();

        if (mSelectEssence == null)
        {
            _equipName.gameObject.SetActive(false);
            _composeEquipBtn.Show(false);
            for (int i = 0; i < tempList.Count; i++)
            {
                UISprite sp = tempList[i].GetCellComponent<UISprite>((int)DlgSimpleGridView.DlgComponentType.IconSprite);
                if (sp != null)
                {
                    sp.gameObject.SetActive(false);
                }

                UISprite sp1 = tempList[i].GetCellComponent<UISprite>((int)DlgSimpleGridView.DlgComponentType.IconSprite1);
                if (sp1 != null)
                {
                    sp1.gameObject.SetActive(false);
                }
                UILabel label = tempList[i].GetCellComponent<UILabel>((int)DlgSimpleGridView.DlgComponentType.NumberLabel);
                if (label != null)
                {
                    label.text = string.Empty;
                }

                UISprite spp = tempList[i].GetCellComponent<UISprite>((int)DlgSimpleGridView.DlgComponentType.QualitySprite);
                if (spp != null)
                {
                    spp.gameObject.SetActive(false);
                }
            }

            _moneyLabel.text = "0";
            
            return;
        }


        _moneyLabel.text = mSelectEssence.money_compose.ToString();
        _equipName.gameObject.SetActive(true);
        _composeEquipBtn.Show(true);

        _equipName.text = mSelectEssence.name;
        _equipName.color = UEUtility.GetQualityColor32(mSelectEssence.item_prop.item_quality);

        UEIvtrEquip equip = new UEIvtrEquip(mSelectEssence.id, 0);
        if (mDlgItem != null)
        {
            mDlgItem.SetItem(equip);
        }

        DATA_TYPE dt;
        EQUIPMENT_COMPOSE_CONFIG config = UEGlobal.GetGame().DataMan.GetData(mSelectEssence.compose_conf_id, ID_SPACE.ID_SPACE_CONFIG, out dt) as EQUIPMENT_COMPOSE_CONFIG;
        if (config == null)
        {
            return;
        }

        // The previous count is kept to decide below whether the two- or three-slot layout tween
        // must play.
        int oldcount = mMatrialList.Count;
        mMatrialList.Clear();
        bool hasMaterial = false;
        bool materialEnough = false;
        bool lockEnought = false;
        UEEqiupForgeMan.GetInstance().CheckComposeCondition(mSelectEssence, MaterialCheckbox.IsChecked(), true, ref mMatrialList, ref hasMaterial, ref materialEnough, ref lockEnought);

        // The checkbox appears only when materials are lacking. With hasMaterial true compose is
        // allowed; otherwise it is allowed only if the box is checked and materialEnough is true.
        MaterialCheckbox.Show(!hasMaterial);
        isEnoughMatrial = hasMaterial;
        if (!hasMaterial && MaterialCheckbox.IsChecked())
        {
            isEnoughMatrial = materialEnough;
        }

        // Cells beyond the material count are hidden, so a two-material recipe uses cells 0–1
        // only.
        for (int i = 0; i < tempList.Count; i++)
        {
            if (i < mMatrialList.Count)
            {
                onCreateMaterialCell(tempList[i], i);
                tempList[i].gameObject.SetActive(true);
            }
            else
            {
                tempList[i].gameObject.SetActive(false);
            }
        }

        mCheckMaterial = false;
        // Tween group 2 plays when leaving two materials or going from none to three. Group 1
        // plays when leaving three or going from none to two. For example, switching from a
        // 2-material item to a 3-material item plays group 2.
        if (mMatrialList.Count != oldcount)
        {
            _playTween.StopAll();
            _playTween.onFinished.Clear();
            if (oldcount == 2 || (oldcount == 0 && mMatrialList.Count == 3))
            {
                _playTween.tweenGroup = 2;
                _playTween.ResetTween(true);
                _playTween.Play(true);
            }
            if (oldcount == 3 || (oldcount == 0 && mMatrialList.Count == 2))
            {
                _playTween.tweenGroup = 1;
                _playTween.ResetTween(true);
                _playTween.Play(true);
            }
        }
    }

    /// <summary>
    /// Collects every equip-pack slot holding the selected equipment's template id, keeping each
    /// slot index for the hover. With nothing selected the bag view is rebuilt with zero cells.
    /// </summary>
    public void RefreshBagEquip()
    {
        PackEquipList.Clear();
        if (mSelectEssence != null && mBagInventory != null)
        {
            for (int i = 0; i < mBagInventory.GetSize(); i++)
            {
                UEIvtrItem it = mBagInventory.GetItem(i);
                if (it == null)
                    continue;

                if (it.Tid == mSelectEssence.id)
                {
                    BAG_EQUIP_ITEM item = new BAG_EQUIP_ITEM();
                    item.packIndex = i;
                    item.ivtrEquip = it;
                    PackEquipList.Add(item);
                }
            }
        }

        _bagView.Init(PackEquipList.Count, OnCreateBagItemCell, OnSelectBagItemCell);
        _bagView.UpdateView();
    }

    private void ComposeEquipClick()
    {
        if (mSelectEssence != null)
        {
            UIUtility.ShowIvtrItemHover(mDlgItem.IvtrItem, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID, -1);
        }
    }

    private List<BAG_EQUIP_ITEM> PackEquipList = new List<BAG_EQUIP_ITEM>();

    /// <summary>
    /// Pairs a pack item with its slot index so OnSelectBagItemCell can pass the index to the
    /// hover.
    /// </summary>
    public struct BAG_EQUIP_ITEM
    {
        public int packIndex;
        public UEIvtrItem ivtrEquip;
    }

    private void OnCreateBagItemCell(DlgGridCell item, int index)
    {
        DlgInventoryItem it = item.GetComponent<DlgInventoryItem>();
        if (it == null)
        {
            return;
        }
        it.SetItem(PackEquipList[index].ivtrEquip);
    }

    private void OnSelectBagItemCell(DlgGridCell item, int index)
    {
        UIUtility.ShowIvtrItemHover(PackEquipList[index].ivtrEquip, DlgEquipHover.From.OtherOwnEquip, EQUIPMENT_SLOT.INVALID, PackEquipList[index].packIndex);
    }

    private void onCreateMaterialCell(DlgGridCell item, int index)
    {
        UISprite sp = item.GetCellComponent<UISprite>((int)DlgSimpleGridView.DlgComponentType.IconSprite);
        UILabel label = item.GetCellComponent<UILabel>((int)DlgSimpleGridView.DlgComponentType.NumberLabel);
        UISprite sp1 = item.GetCellComponent<UISprite>((int)DlgSimpleGridView.DlgComponentType.IconSprite1);
        UISprite spp = item.GetCellComponent<UISprite>((int)DlgSimpleGridView.DlgComponentType.QualitySprite);

        if (sp != null)
        {
            sp.gameObject.SetActive(true);
            UEUITools.SetSpriteName(sp, mMatrialList[index].requireItem.GetIconName());
        }
        if (sp1 != null)
        {
            // During a checkbox-driven refresh, a cell whose overlay icon differs from the new
            // material icon plays tween 10 before the overlay is updated.
            if (mCheckMaterial)
            {
                if (sp1.spriteName != mMatrialList[index].requireItem.GetIconName())
                {
                    UEUITools.PlayTween(item.gameObject, 10, true);
                }
            }
           
            UEUITools.SetSpriteName(sp1, mMatrialList[index].requireItem.GetIconName());
        }

        if (label != null)
        {
            label.gameObject.SetActive(true);
            // Shown as bag/need, for example "3/5", and coloured red when the bag count is below
            // the need. Otherwise the item's name colour is used.
            label.text = string.Format("{0}/{1}", mMatrialList[index].bagCount, mMatrialList[index].needCount);

            if (mMatrialList[index].bagCount < mMatrialList[index].needCount)
            {
                label.color = Color.red;
            }
            else
            {
                label.color = mMatrialList[index].requireItem.GetNameColor();
            }
        }
        if (spp != null)
        {
            uint id = mMatrialList[index].requireItem.GetLevelPathId();
            // A level path id of 0 hides the quality frame.
            if (id == 0)
            {
                spp.gameObject.SetActive(false);
            }
            else
            {
                spp.gameObject.SetActive(true);
                UEUITools.SetSpriteName(spp, UIUtility.GetSpNameById(id));
            }
        }
    }

    /// <summary>
    /// Returns early when nothing is selected or CheckMoney fails. The money check runs before the
    /// material check, so a lack of money stops compose before the material notice.
    /// </summary>
    private void ComposeHandler()
    {
        if (mSelectEssence == null)
            return;

        var treasure = UEGlobal.GetHostTreasure();
        if (treasure == null || !treasure.CheckMoney(mSelectEssence.money_compose, true))
            return;

        if (isEnoughMatrial == false)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("COMPOSE_NOTENOUGH_MATRIAL"), DlgTipMan.MessageType.ERROR, false);
            return;
        }

        // Sends the materials' Tids in the same order as mMatrialList together with the equipment
        // id.
        uint[] materialTid = new uint[mMatrialList.Count];
        for (int i = 0; i < mMatrialList.Count; i++)
        {
            materialTid[i] = mMatrialList[i].requireItem.Tid;
        }

        UEC2SCmd.CmdEquipCompose(mSelectEssence.id, materialTid);
    }

    /// <summary>
    /// Reacts only when the result is for the selected equipment. It picks tween group 4 for two
    /// materials or 3 for three, shows every overlay icon and plays the tween with
    /// ComposeTweenResult as its finish callback. It then refreshes the materials so the counts
    /// reflect what was used.
    /// </summary>
    public void ComposeResult(uint tid)
    {
        if (tid == mSelectEssence.id)
        {
            _playTween.StopAll();
            if (mMatrialList.Count == 2)
            {
                _playTween.tweenGroup = 4;
            }
            else if (mMatrialList.Count == 3)
            {
                _playTween.tweenGroup = 3;
            }

            for (int i = 0; i < _materialView.GetCellCount(); i++)
            {
                UISprite sp1 = _materialView.GetCell(i).GetCellComponent<UISprite>((int)DlgSimpleGridView.DlgComponentType.IconSprite1);
                if (sp1 != null)
                {
                    sp1.gameObject.SetActive(true);
                }
            }
            _playTween.ResetTween(true);
            _playTween.onFinished.Clear();
            _playTween.onFinished.Add(new EventDelegate(ComposeTweenResult));
            _playTween.Play(true);
            RefreshMaterial();
        }
    }

    /// <summary>
    /// Runs when the compose tween finishes. It resets the tween, hides the overlay icons and plays
    /// the effect at _effectNode.
    /// </summary>
    private void ComposeTweenResult()
    {
        _playTween.ResetTween(true);
        for (int i = 0; i < _materialView.GetCellCount(); i++)
        {
            UISprite sp1 = _materialView.GetCell(i).GetCellComponent<UISprite>((int)DlgSimpleGridView.DlgComponentType.IconSprite1);
            if (sp1 != null)
            {
                sp1.gameObject.SetActive(false);
            }
        }
        UEGlobal.AddUIEffect(_effectPath, _effectNode.transform);
    }

    public void OnSelectCell(DlgGridCell cell, int index)
    {
        // Only indexes within the current material list open a hover, because empty cells have no
        // material.
        if (index >= 0 && mMatrialList.Count > 0 && index < mMatrialList.Count)
        {
            UIUtility.ShowIvtrItemHover(mMatrialList[index].requireItem, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID, -1);
        }
    }


    protected override void Tick()
    {
        base.Tick();
        // deltaTime is converted to whole milliseconds to match the counter period.
        uint dt = (uint)(Time.deltaTime * 1000);

        if (counter != null && counter.IncCounter(dt))
        {
            CheckEquipList();
            CheckOther();
        }
        
    }

    /// <summary>
    /// Marks each equipment cell of the current type. A cell gets a red point only when materials
    /// are present or enough, lockEnought is true and UERedPointEquipCompose reports a better item.
    /// Types whose level exceeds the default equipment level are skipped.
    /// </summary>
    void CheckEquipList()
    {
        if (this.tempEssenceList == null || mCurrentData == null)
        {
            return;
        }

        int DefaultLv = UEEqiupForgeMan.GetInstance().GetDefaultEquipLv();

        if (mCurrentData.level > DefaultLv)
        {
            return;
        }

        List<UEEqiupForgeMan.COMPOSE_MATERIAL> matrialList = null;
        bool hasMaterial = false;
        bool materialEnough = false;
        bool lockEnought = false;

        for (int i = 0; i < tempEssenceList.Count; i++)
        {
            // The true argument sits where RefreshMaterial passes the checkbox state, so red
            // points assume that option is on.
            UEEqiupForgeMan.GetInstance().CheckComposeCondition(tempEssenceList[i], true, false, ref matrialList, ref hasMaterial, ref materialEnough, ref lockEnought);

            DlgGridCell item = _equipView.GetCell(i);
            if (item == null)
            {
                continue;
            }

            if (hasMaterial || materialEnough)
            {
                if (lockEnought)
                {
                    if (UERedPointEquipCompose.IsBetterEquipment(tempEssenceList[i]))
                    {
                        item.ShowRedPoint(true, DlgButton.RedPointType.Red);
                    }
                    else
                    {
                        item.ShowRedPoint(false, DlgButton.RedPointType.Red);
                    }
                }
                else
                {
                    item.ShowRedPoint(false, DlgButton.RedPointType.Red);
                }
            }
            else
            {
                item.ShowRedPoint(false, DlgButton.RedPointType.Red);
            }
        }
    }

    /// <summary>
    /// Repeats the red-point rule per equipment type. A type cell lights as soon as one of its
    /// items qualifies, and then stops scanning that type. Types above the default level are
    /// cleared. The type toggle's red point lights only when a qualifying type differs from the
    /// current one.
    /// </summary>
    void CheckOther()
    {
        int DefaultLv = UEEqiupForgeMan.GetInstance().GetDefaultEquipLv();

        List<UEEqiupForgeMan.EQUIP_LEVEL_ID> equiplist = UEEqiupForgeMan.GetInstance().EquipList;
        if (equiplist == null)
        {
            return;
        }
        bool parentRedpointShow = false;

        for (int i = 0; i < equiplist.Count; i++)
        {

            if (equiplist[i].level > DefaultLv)
            {
                TypeViewCellRedPoint(i, false);
                continue;
            }
            List<EQUIPMENT_ESSENCE> tempList = UEEqiupForgeMan.GetInstance().GetProfessionEquip(equiplist[i]);
            if (tempList == null)
            {
                continue;
            }
            List<UEEqiupForgeMan.COMPOSE_MATERIAL> matrialList = null;
            bool hasMaterial = false;
            bool materialEnough = false;
            bool lockEnought = false;
            for (int j = 0; j < tempList.Count; j++)
            {
                UEEqiupForgeMan.GetInstance().CheckComposeCondition(tempList[j], true, false, ref matrialList, ref hasMaterial, ref materialEnough, ref lockEnought);

                if (hasMaterial || materialEnough)
                {
                    if (lockEnought)
                    {
                        if (UERedPointEquipCompose.IsBetterEquipment(tempList[j]))
                        {
                            TypeViewCellRedPoint(i, true);
                            if (mCurrentData != null && equiplist[i].id != mCurrentData.id)
                            {
                                parentRedpointShow = true;
                            }
                            break;

                        }
                        else
                        {
                            TypeViewCellRedPoint(i, false);
                        }


                    }
                    else
                    {
                        TypeViewCellRedPoint(i, false);
                    }


                }
                else
                {
                    TypeViewCellRedPoint(i, false);
                }
            }
        }

        if (_typeCheck != null)
        {
            _typeCheck.ShowRedPoint(parentRedpointShow, DlgButton.RedPointType.Red);
        }
    }

    void TypeViewCellRedPoint(int index, bool isShow)
    {
        if (_typeView != null)
        {
            DlgGridCell typeCell = _typeView.GetCell(index);
            if (typeCell != null)
            {
                typeCell.ShowRedPoint(isShow, DlgButton.RedPointType.Red);
            }
        }

    }
   
    /// <summary>
    /// Treats the string as an equipment id. It finds the first type whose list contains that id,
    /// makes it current and selects and scrolls to the item. Text that does not parse or an id that
    /// is not found changes nothing.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        int tid;
        if (int.TryParse(str, out tid) == true)
        {

            if (this.mEquipTypeList != null)
            {
                int innerindex=-1;
                int parentcellindex=-1;
                for (int i = 0; i < this.mEquipTypeList.Count; i++)
                {
                    List<EQUIPMENT_ESSENCE> equipesslist = UEEqiupForgeMan.GetInstance().GetProfessionEquip(this.mEquipTypeList[i]);
                    if (equipesslist == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < equipesslist.Count; j++)
                    {
                        if (equipesslist[j].id == tid)
                        {
                            innerindex = j;
                            break;
                        }
                    }

                    if (innerindex != -1)
                    {
                        parentcellindex = i;
                        break;
                    }
                }

                if (innerindex != -1 && parentcellindex != -1)
                {

                    this.mCurrentData = mEquipTypeList[parentcellindex];
                    this.RefreshEquip();
                    if (this._equipView != null)
                    {
                        this._equipView.SelectCell(innerindex, true);
                        this._equipView.ScrollToCell(innerindex, false);
                    }

                }
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        mEquipTypeList = null;
        tempEssenceList = null;
        mMatrialList = null;
    }

}
