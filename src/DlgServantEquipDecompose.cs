/*
 * Lets the player pick servant equipment to break down into pieces and sends the chosen slots to
 * the server. OnInit loads the host servant's equipment list once. The four quality checkboxes,
 * the automatic piece preselection and taps on cells all write the shared isCheck flag stored on
 * each list entry. Every change rebuilds the piece preview, which sums the pieces each checked
 * entry would yield. The decompose button reads the checked entries again and asks for
 * confirmation first if any of them is reinforced at quality 6 or above.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DlgServantEquipDecompose : DlgPanel
{
    public DlgScrollView EquipView;
    public DlgScrollView PieceView;
    public DlgCheckBox PurpleCheckBox;
    public DlgCheckBox OrangeCheckBox;
    public DlgCheckBox RedCheckBox;
    public DlgCheckBox PinkCheckBox;
    public DlgButton DecomposeBtn;

    private UEHostServant mHostServant;    
    private List<UEHostServant.ServantEquipSelectInfo> mEquipList;
    /// <summary>
    /// Caps how many entries are shown and touched by the color and piece checks. GetCheckList
    /// scans the whole list, so entries beyond the cap are still included whenever their isCheck
    /// flag is set.
    /// </summary>
    public int EquipMaxLimit = 150;
    /// <summary>
    /// Maps a piece template id to its total count for the current selection. mPieceItemLst holds
    /// the same ids in ascending order so the scroll view can index them by position.
    /// </summary>
    private Dictionary<uint, int> mPieceItemDic = new Dictionary<uint, int>();
    private List<uint> mPieceItemLst = new List<uint>();  

    private bool isOrangeCheck = false;
    private bool isPurpleCheck = false;
    private bool isRedCheck = false;
    private bool isPinkCheck = false;
    public override void OnInit()
    {
        base.OnInit();
        if (null != PurpleCheckBox)
        {
            PurpleCheckBox.SetOnCheckCallback(OnCheckPurpleBox);
            PurpleCheckBox.SetChecked(false, false);
        }
        if (null != OrangeCheckBox)
        {
            OrangeCheckBox.SetOnCheckCallback(OnCheckOrangeBox);
            OrangeCheckBox.SetChecked(false, false);
        }
        if (null != RedCheckBox)
        {
            RedCheckBox.SetOnCheckCallback(OnCheckRedBox);
            RedCheckBox.SetChecked(false, false);
        }
        if (null != PinkCheckBox)
        {
            PinkCheckBox.SetOnCheckCallback(OnCheckPinkBox);
            PinkCheckBox.SetChecked(false, false);
        }
        if (null != DecomposeBtn)
        {
            DecomposeBtn.SetOnClickCallback(OnClickDecomposeBtn);
        }
        // Without a host servant the method returns before mEquipList is loaded, and the view
        // methods then do nothing because they return on a null list.
        mHostServant = UEGlobal.GetHostServant();
        if (mHostServant == null)
        {
            return;
        }

        // All four flags are false here, so RefreshEquipInfos clears isCheck on every
        // purple-to-pink entry within the cap. CheckPiece then marks every piece entry, so the
        // panel opens with piece entries selected.
        isOrangeCheck = false;
        isPurpleCheck = false;
        isRedCheck = false;
        isPinkCheck = false;
        mEquipList = mHostServant.GetHostServantEquip(true);        
       
        RefreshEquipInfos();
        RefreshEquipView();

     
    }

    /// <summary>
    /// These values are compared directly against ServantEquip.Quality in CheckByColor. The value
    /// of RED is also the quality threshold used by CheckDecomposeRedEquip.
    /// </summary>
    public enum SelectColor
    {
        Purple = 4,
        ORANGE = 5,
        RED = 6,
        PINK = 7,
    }

    /// <summary>
    /// Toggling a color box sets or clears isCheck on every entry of that quality within the cap,
    /// which overrides any manual taps on those cells. Both views are then rebuilt.
    /// </summary>
    private void OnCheckPurpleBox(bool isCheck)
    {
        isPurpleCheck = isCheck;
        CheckByColor(DlgServantEquipDecompose.SelectColor.Purple, isPurpleCheck);        
        RefreshEquipView();
    }

    private void OnCheckOrangeBox(bool isCheck)
    {
        isOrangeCheck = isCheck;
        CheckByColor(DlgServantEquipDecompose.SelectColor.ORANGE, isOrangeCheck);        
        RefreshEquipView();
    }

    private void OnCheckRedBox(bool isCheck)
    {
        isRedCheck = isCheck;
        CheckByColor(DlgServantEquipDecompose.SelectColor.RED, isRedCheck);
        RefreshEquipView();
    }

    private void OnCheckPinkBox(bool isCheck)
    {
        isPinkCheck = isCheck;
        CheckByColor(DlgServantEquipDecompose.SelectColor.PINK, isPinkCheck);
        RefreshEquipView();
    }
    /// <summary>
    /// 分解按钮处理
    /// </summary>
    private void OnClickDecomposeBtn()
    {
        // An empty selection still reaches Decompose, which sends nothing when it finds no slots.
        List<UEHostServant.ServantEquipSelectInfo> list = GetCheckList();
        if (list == null)
        {
            return;
        }
        // Example: a selection holding a quality 7 item at reinforce level 2 opens the OK/Cancel
        // box, and only OK reaches Decompose through DecomposeConfirm.
        if (CheckDecomposeRedEquip(list))
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("SERVANT_EQUIP_CAN_NOT_DECOMPOSE"), string.Empty, DecomposeConfirm);
        }
        else
        {
            Decompose();
        }
    }
    /// <summary>
    /// 检查是否有强化过的红装及以上装备
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    private bool CheckDecomposeRedEquip(List<UEHostServant.ServantEquipSelectInfo> list)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Quality 6 equals SelectColor.RED, so this test covers red and pink items;
                // unreinforced items of those qualities go through without confirmation.
                if (list[i].ServantEquip.Quality >= 6 &&
                    list[i].ServantEquip.ReinforceLv>0)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public void DecomposeConfirm(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            Decompose();
        }
    }
    private void Decompose()
    {
        // The selection is rebuilt here rather than passed in, so after a confirmation box it
        // reflects the flags as they stand when OK is pressed.
        List<UEHostServant.ServantEquipSelectInfo> list = GetCheckList();
        ushort[] slots = GetSlotsInList(list);
        if (slots.Length > 0)
        {
            UEC2SCmd.ServantEquipDecompose(slots.Length, slots);
        }
    }

    private ushort[] GetSlotsInList(List<UEHostServant.ServantEquipSelectInfo> list)
    {
        List<ushort> slotLst = new List<ushort>();
        if(list!=null)
        {
            for(int i=0; i<list.Count ; i++)
            {
                // Each entry's Index is sent as its slot, in the same order as mEquipList.
                slotLst.Add((ushort)list[i].Index);
            }
        }
        return slotLst.ToArray();
    }
        
    #region 展示界面

    private void RefreshEquipView()
    {
        if (mEquipList == null)
        {
            return;
        }
        if (null != EquipView)
        {
            // Only the first EquipMaxLimit entries get cells; for example, 200 entries with the
            // default of 150 show 150 cells.
            int num = (mEquipList.Count < EquipMaxLimit) ? mEquipList.Count : EquipMaxLimit;            
            EquipView.Init(num, OnCreateEquipCell,OnSelectEquipCell);
			EquipView.UpdateView();            
            EquipView.SetOnLongPressCallback(OnLongPressCell);
        }
        // The piece preview is rebuilt after every equipment refresh so it matches the current
        // flags.
        RefreshEquipPieceNum();
    }
    private void OnCreateEquipCell(DlgGridCell cell, int index)
    {
		DlgServantBagCell equipCell = cell as DlgServantBagCell;
        if (null != equipCell)
        {
			equipCell.SetItem(mEquipList[index]);
            equipCell.ShowSelectBg(mEquipList[index].isCheck);
        }

    }

   /// <summary>
   /// 选中/取消选中
   /// </summary>
   /// <param name="cell"></param>
   /// <param name="index"></param>
    private void OnSelectEquipCell(DlgGridCell cell, int index)
    {
        // The flag lives on the list entry rather than the cell, so OnCreateEquipCell redraws the
        // selection whenever cells are recreated.
        bool newCheck = !mEquipList[index].isCheck;        
        mEquipList[index].isCheck = newCheck;

        DlgServantBagCell equipCell = cell as DlgServantBagCell;
        if (null != equipCell)
        {
            equipCell.ShowSelectBg(newCheck);
        }
        RefreshEquipPieceNum();
    }
    /// <summary>
    /// 显示tips
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="index"></param>
    public void OnLongPressCell(DlgGridCell cell, int index)
    {
        // The index check guards long presses on cells that outlive a shorter list.
        if (index < mEquipList.Count && mEquipList[index].ServantEquip != null)
        {
            UIUtility.ShowIvtrItemHover(mEquipList[index].ServantEquip,DlgEquipHover.From.Other);
        }
    }

    /// <summary>
    /// 刷新武将装备的信息
    /// </summary>
    private void RefreshEquipInfos()
    {
        if (mEquipList == null)
        {
            return;
        }
        
        // Color checks run before CheckPiece, so a piece entry stays checked even when its color
        // box is off.
        CheckByColor(DlgServantEquipDecompose.SelectColor.Purple,isPurpleCheck);
        CheckByColor(DlgServantEquipDecompose.SelectColor.ORANGE,isOrangeCheck);
        CheckByColor(DlgServantEquipDecompose.SelectColor.RED,isRedCheck);
        CheckByColor(DlgServantEquipDecompose.SelectColor.PINK,isPinkCheck);
        CheckPiece();
    }

    public void CheckByColor(DlgServantEquipDecompose.SelectColor color,bool Check)
    {
        if (mEquipList == null)
        {
            return;
        }
        // Uses the same cap as the view, so only entries that have visible cells are switched.
        int num = (mEquipList.Count < EquipMaxLimit) ? mEquipList.Count : EquipMaxLimit;
        for (int i = 0; i < num; ++i)
        {
            if (mEquipList[i].ServantEquip != null && mEquipList[i].ServantEquip.Quality == (int)color)
            {
                mEquipList[i].isCheck = Check;
            }
        }        
    }

    private void CheckPiece()
    {
        if (mEquipList == null)
        {
            return;
        }
        int num = (mEquipList.Count < EquipMaxLimit) ? mEquipList.Count : EquipMaxLimit;
        for (int i=0; i<num; ++i)
        {
            // Piece entries are only ever set to checked here; this method never clears a flag.
            if (mEquipList[i].ServantEquip != null && (bool)(mEquipList[i].ServantEquip.IsPiece))
            {
                mEquipList[i].isCheck = true;
            }        
        }        
    }
    #region 碎片区域
    private void RefreshEquipPieceNum()
    {
        // The piece list is rebuilt before Init so the cell count matches the new data.
        RefreshEquipPieceItem();
        if (null != PieceView)
        {
            PieceView.Init(mPieceItemLst.Count,OnPieceCellCreate,OnPieceCellSelect );
			PieceView.UpdateView();
        }
    }

    private void OnPieceCellCreate(DlgGridCell cell, int index)
    {
		DlgInventoryItem inventoryItem = cell.GetCellComponent<DlgInventoryItem>(0);
        if (null != inventoryItem)
        {
            uint tid = mPieceItemLst[index];
            // Falls back to a count of 0 if the id is not in the dictionary.
            int num = mPieceItemDic.ContainsKey(tid) ? mPieceItemDic[tid] : 0;
            inventoryItem.SetItem(UEDataUtil.GetIvrtInfo(tid),  num);
        }
    }

    private void OnPieceCellSelect(DlgGridCell cell, int index)
    {
        UIUtility.ShowIvtrItemHover(mPieceItemLst[index],DlgEquipHover.From.Other);
    }

    private void RefreshEquipPieceItem()
    {
        mPieceItemDic.Clear();
        mPieceItemLst.Clear();
        List<UEHostServant.ServantEquipSelectInfo> list = GetCheckList();
        if (list != null)
        {
            // Each checked entry reports its yield through the ref outputs, and only a positive id
            // with a positive count is added. Example: two checked items yielding 3 and 5 of the
            // same piece id give one cell showing 8.
            uint pid = 0;
            int num = 0;
            for (int i = 0; i < list.Count;++i)
            {
                list[i].ServantEquip.GetCurrentDecomposePieces(ref pid, ref num);
                if (pid > 0 && num > 0)//可分解出碎片 
                {
                    if (mPieceItemDic.ContainsKey(pid))
                    {
                        mPieceItemDic[pid] += num;
                    }
                    else
                    {
                        mPieceItemDic[pid] = num;
                        mPieceItemLst.Add(pid);
                    }
                }
            }
            // Sorting by id keeps the cell order independent of the order in which entries were
            // selected.
            mPieceItemLst.Sort();
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Returns a non-null list in every case, empty when nothing is loaded, and scans past
    /// EquipMaxLimit.
    /// </summary>
    private List<UEHostServant.ServantEquipSelectInfo> GetCheckList()
    {
        List<UEHostServant.ServantEquipSelectInfo> list = new List<UEHostServant.ServantEquipSelectInfo>();
        if (mEquipList == null)
        {            
            return list;
        }
        for (int i=0; i<mEquipList.Count ;++i)
        {
            if(mEquipList[i]!= null && mEquipList[i].isCheck)
            {
                list.Add(mEquipList[i]);
            }
        }
        return list;
    }

    public void DecomposeRe()
    {
        Close();
    }
}
