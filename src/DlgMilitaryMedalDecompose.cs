/*
 * Lets the player pick medals to break down and sends the chosen slots to the server. OnInit loads
 * the host's medals into mMedalList, pre-selects experience medals and any colour whose box is
 * ticked, then builds the scroll view. The isCheck flags on mMedalList entries are the one
 * selection state: checkboxes, cell taps and the pre-selection all write them, and GetCheckList
 * reads them for both the merit total and the decompose request. Decomposing asks for confirmation
 * first when an orange-or-higher medal with reinforce level above one is selected.
 */
using System.Text;
using System.Collections.Generic;

public class DlgMilitaryMedalDecompose : DlgPanel
{
    public DlgScrollView MedalView;
    public UILabel PowerLabel;
    public DlgCheckBox BlueCheckBox;
    public DlgCheckBox PurpleCheckBox;
    public DlgButton DecomposeBtn;

    /// <summary>
    /// Caps how many cells the view shows and how many medals the colour and experience
    /// pre-selection touch; GetCheckList still scans the whole list.
    /// </summary>
    public int MedalMaxLimit = 150;

    private UEMilitaryTitleMan mMilitaryTitleMan;
    private List<MedalSelectInfo> mMedalList;

    private bool isBlueCheck;
    private bool isPurpleCheck;

    /// <summary>
    /// Quality at or above this counts as orange for the confirmation check.
    /// </summary>
    private const int OrangeQuality = 5;

    /// <summary>
    /// Values equal medal Quality numbers, so CheckByColor compares them directly after a cast.
    /// </summary>
    public enum SelectColor
    {
        Blue = 3,
        Purple = 4,
    };

    public override void  OnInit ()
    {
        base.OnInit();

        if (this.BlueCheckBox != null)
        {
            BlueCheckBox.SetOnCheckCallback(OnCheckBlueBox);
            // Starts unticked, matching isBlueCheck being reset to false further down.
            BlueCheckBox.SetChecked(false, false);
        }

        if (this.PurpleCheckBox != null)
        {
            PurpleCheckBox.SetOnCheckCallback(OnCheckPurpleBox);
            PurpleCheckBox.SetChecked(false, false);
        }

        if (this.DecomposeBtn != null)
        {
            this.DecomposeBtn.SetOnClickCallback(OnClickDecomposeBtn);
        }


        mMilitaryTitleMan = UEGlobal.GetMilitaryTitleMan();
        if (mMilitaryTitleMan == null)
        {
            // Without the manager mMedalList stays null, so the view is never built and the
            // refresh methods return early.
            return;
        }
        
        this.isBlueCheck = false;
        this.isPurpleCheck = false;
        mMedalList = mMilitaryTitleMan.GetHostMedals(false, true);
       
        // Selection flags are set before the view is built so each cell draws with the right
        // highlight.
        RefreshMedalInfos();
        RefreshMedalView();
	}


    void OnCheckBlueBox(bool isCheck)
    {
        this.isBlueCheck = isCheck;
        // Ticking a colour selects all its medals within the limit; unticking clears them,
        // including ones picked by hand.
        this.CheckByColor(SelectColor.Blue, isBlueCheck);
        RefreshMedalView();
    }

    void OnCheckPurpleBox(bool isCheck)
    {
        this.isPurpleCheck = isCheck;
        this.CheckByColor(SelectColor.Purple, isPurpleCheck);
        RefreshMedalView();
    }

    void OnClickDecomposeBtn()
    {
       List<MedalSelectInfo> check_list = GetCheckList();
        if (check_list == null)
        {
            return;
        }

        // Example: an orange medal (quality 5) at reinforceLv 2 brings up the prompt; the same
        // medal at level 1 decomposes at once.
        if (CheckDecomposeOrangeMedal(check_list))
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("MEDAL_CAN_NOT_DECOMPOSE"), string.Empty,
                                   DecomposeConfirm, null, null, null,
                                   false, false, false);
        else
            Decompose();
    }

    bool CheckDecomposeOrangeMedal(List<MedalSelectInfo> list)
    {
        if(list!=null)
        {
            for(int i =0 ;i<list.Count;i++)
            {
                if (list[i].medal.Quality >= OrangeQuality &&
                    list[i].medal.reinforceLv > 1)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Message box callback; any button other than OK leaves the selection untouched and sends
    /// nothing.
    /// </summary>
    public void DecomposeConfirm(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
            Decompose();
    }

    void Decompose()
    {
        // Re-reads the selection rather than taking a list, because the confirm path arrives later
        // from the message box.
        List<MedalSelectInfo> check_list = GetCheckList();
        ushort[] slots = GetSlotsInList(check_list);
        // Sends nothing when no medal is selected.
        if(slots.Length>0)
            UEC2SCmd.MilitaryMedalDecompose(slots);
    }

    ushort[] GetSlotsInList(List<MedalSelectInfo> list)
    {
        List<ushort> temp = new List<ushort>();
        if(list!=null)
        {
            for(int i =0;i<list.Count;i++)
            {
                // Index is cast to ushort, the slot type the server command takes.
                temp.Add((ushort)list[i].Index);
            }
        }

        return temp.ToArray();
    }

    void RefreshMedalView()
    {      
        if (mMedalList == null)
            return;

        if(MedalView!=null)
        {
            // Example: 200 medals with the limit at 150 gives 150 cells.
            int count = mMedalList.Count < MedalMaxLimit ? mMedalList.Count : MedalMaxLimit;
            MedalView.Init(count, OnCreateMedalCell,OnSelectMedalCell);
            MedalView.UpdateView();
            MedalView.SetOnLongPressCallback(OnLongPressCell);
        }

        RefreshEmpowerNum();
    }

    void OnCreateMedalCell(DlgGridCell cell, int index)
    {
        DlgMedalItem sItem = cell.GetCellComponent<DlgMedalItem>(0);
        if (sItem != null)
        {
            sItem.Init(mMedalList[index].medal, mMedalList[index].stackNum);
            sItem.ShowSelectBg(mMedalList[index].isCheck);
        }
    }

    void OnSelectMedalCell(DlgGridCell cell, int index)
    {
        // Tapping toggles the flag, then only this cell's highlight is repainted and the total
        // recomputed, without rebuilding the view.
        bool temp = !mMedalList[index].isCheck;
        mMedalList[index].isCheck = temp;

        DlgMedalItem sItem = cell.GetCellComponent<DlgMedalItem>(0);
        if (sItem != null)
        {
            sItem.ShowSelectBg(temp);
        }

        RefreshEmpowerNum();
    }

    public new void OnLongPressCell(DlgGridCell cell, int index)
    {
        // Guards the index before reading the list for the hover.
        if (index < mMedalList.Count && mMedalList[index].medal != null)
        {
            UIUtility.ShowIvtrItemHover(
                    (UEIvtrItem)mMedalList[index].medal,
                    DlgEquipHover.From.Other,
                    EQUIPMENT_SLOT.INVALID);
        }
    }
 

    void RefreshMedalInfos()
    {
        if (mMedalList == null)
            return;

        CheckByColor(SelectColor.Blue, this.isBlueCheck);
        CheckByColor(SelectColor.Purple, this.isPurpleCheck);
        // Runs after the colour passes, so on open experience medals stay selected even though
        // both colour boxes start unticked.
        CheckExperience();
    }

    public void CheckByColor(SelectColor color, bool Check)
    {
        if (mMedalList == null)
            return;

        int max = mMedalList.Count < MedalMaxLimit ? mMedalList.Count : MedalMaxLimit;

        for (int i = 0; i < max; i++)
        {
            if (mMedalList[i].medal != null && mMedalList[i].medal.Quality == (int)color)
            {
                mMedalList[i].isCheck = Check;
            }
        }
    }

    void CheckExperience()
    {
        if (mMedalList == null)
            return;

        int max = mMedalList.Count < MedalMaxLimit ? mMedalList.Count : MedalMaxLimit;
        
        for (int i = 0; i < max; i++)
        {
            if (mMedalList[i].medal != null && mMedalList[i].medal.isExperience)
            {
                mMedalList[i].isCheck = true;
            }
        }
    }

    void RefreshEmpowerNum()
    {
        int empowerNum = GetEmpowerNum();
        if (this.PowerLabel != null)
        {
            PowerLabel.text = empowerNum.ToString();
        }     
    }

    /// <summary>
    /// Sums each selected medal's decompose merit times its stack count; e.g. a stack of 3 worth 10
    /// each plus a single worth 25 gives 55.
    /// </summary>
    int GetEmpowerNum()
    {
        int TotalMeritorious = 0;
        List<MedalSelectInfo> checkList = GetCheckList();
        if(checkList!=null)
        {
            for(int i =0 ;i < checkList.Count;i ++)
            TotalMeritorious += checkList[i].medal.GetCurrentDecomposeMeritorious() * checkList[i].stackNum;
            
        }

        return TotalMeritorious;
    }

    /// <summary>
    /// Scans the whole list, not only the first MedalMaxLimit, so flagged medals beyond the shown
    /// cells still count.
    /// </summary>
    List<MedalSelectInfo> GetCheckList()
    {
        List<MedalSelectInfo> check_list = new List<MedalSelectInfo>();
        if (mMedalList == null)
            return check_list;

        for (int i = 0; i < mMedalList.Count; i++)
        {
            if (mMedalList[i].isCheck)
                check_list.Add(mMedalList[i]);
        }

        return check_list;
    }

    public void DecomposeMedalRe()
    {
        Close();
    }
}
