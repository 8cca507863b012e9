/*
 * Shows the awakening panel for one servant shape. It reads the player's awakening record for
 * mShapeCell.AwakeConf, picks a stage, and shows the matching button group. SetInfo is the entry
 * point and must get a cell with AwakeConf before anything else runs; OnInit and UpdateView both
 * go through it. Before awakening, it lists the required servants in a scroll view and the item or
 * task conditions as locked check boxes, and any unmet one clears CanAwake. In the later stages
 * ProcessLuckyInfo shows the level, stars, bonus ratio and scaled stat totals, and the buttons
 * open the star-up or advance dialogs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgAwakeInfo : DlgChild
{
    /// <summary>
    /// Scroll view of required servants, with one cell per servantList entry built by
    /// OnCreateAwakeInfoScrollView.
    /// </summary>
    public DlgScrollView AwakeInfoSrollView;
    /// <summary>
    /// Holds one object per AwakeState value, indexed by the enum's integer, so the array order
    /// must follow Awake, StarUp, Advance, Complete; ShowState turns on only the one for the
    /// current state.
    /// </summary>
    public GameObject[] buttonStates;
    public DlgButton AwakeBtn;
    public DlgButton StarUpBtn;
    public DlgButton AdvanceBtn;
    /// <summary>
    /// Condition1 widgets show the first entry of condiList and Condition2 widgets the second; each
    /// slot has an item view and a task view, and only one of them is active at a time.
    /// </summary>
    public DlgCheckBox Condition1_Check;
    public GameObject Condition1_Item;
    public UILabel Condition1_Item_name;
    public UILabel Condition1_Item_count;
    public UISprite Condition1_Item_icon;
    public GameObject Condition1_Task;
    public UILabel Condition1_Task_Desc;
    public DlgButton Condition1_Btn;

    public DlgCheckBox Condition2_Check;
    public GameObject Condition2_Item;
    public UILabel Condition2_Item_name;
    public UILabel Condition2_Item_count;
    public UISprite Condition2_Item_icon;
    public GameObject Condition2_Task;
    public UILabel Condition2_Task_Desc;

    public UISprite AdvanceSprite;
    public UILabel LuckyName;
    public UILabel AdvanceName;
    public DlgGridView LuckyStarView;
    public UILabel AwakeDesc;
    public UILabel AwakeBuffRatio;
    public UILabel LuckyAttack;
    public UILabel LuckyDefence;
    public UILabel LuckyHealth;
    /// <summary>
    /// Each help button shows its tip node while it is held down and hides it on release.
    /// </summary>
    public DlgButton Help1_Btn;
    public DlgButton Help2_Btn;
    public GameObject Tip1_Node;
    public GameObject Tip2_Node;
    /// <summary>
    /// ShowState swaps these two containers: BeforeAwakeObj only in the Awake stage, AfterAwakeObj
    /// in every other stage.
    /// </summary>
    public GameObject AfterAwakeObj;
    public GameObject BeforeAwakeObj;
    public UISprite AwakePropIcon;
    public DlgButton AwakePropBtn;

    /// <summary>
    /// Source of all config data (AwakeConf, ShapeConf); set by SetInfo, or assigned before OnInit
    /// runs.
    /// </summary>
    public DlgServantShapeCell mShapeCell;
    /// <summary>
    /// Required servants taken from AwakeConf.servants with a positive id; rebuilt on each SetInfo
    /// and read by the scroll view cells and the stat totals.
    /// </summary>
    private List<AWAKE_LUCKY_CONFIG.servant> servantList = new List<AWAKE_LUCKY_CONFIG.servant>();
    /// <summary>
    /// Awakening conditions, item entries first and then task entries; only the first two are
    /// displayed.
    /// </summary>
    private List<AwakeCondi> condiList = new List<AwakeCondi>();
    /// <summary>
    /// Reset to true at the start of SetInfo and cleared by any unmet servant, item or task
    /// condition found while the view is built.
    /// </summary>
    private bool CanAwake;
    
    public enum AwakeState
    {
        Awake = 0,//觉醒
        StarUp,//升星
        Advance,//进阶
        Complete,//已完成
        /// <summary>
        /// Count is the loop bound in ShowState and also the value GetLuckyAwakeState returns when
        /// no stage matches.
        /// </summary>
        Count,
    }
    
    
    private AwakeState mAwakeState;

    /// <summary>
    /// One awakening condition: Item uses ItemID and ItemNum, Mission uses MissionID; the fields of
    /// the other type keep their default of 0.
    /// </summary>
    private class AwakeCondi
    {
        public enum CondiType
        {
            Item,
            Mission,
        }
        public CondiType Type;
        public int ItemID;
        public int ItemNum;
        public int MissionID;
    }

    public override void OnInit()
    {
        base.OnInit();
        // Builds the view on init only when a cell was already assigned; otherwise a later SetInfo
        // call does it.
        if(mShapeCell != null)
        {
            SetInfo(mShapeCell);
        }
    }
    
    /// <summary>
    /// Derives the stage from the awakening record; no record means Awake. advance is 1-based and
    /// selects advances[advance - 1]. With advance 2 and advances[1].star_num 5, star 3 gives
    /// StarUp. Star 5 gives Advance while advance is below advance_num, or Complete when it equals
    /// it. Returns Count when there is no lucky manager or no branch matches.
    /// </summary>
    private AwakeState GetLuckyAwakeState()
    {
        UEHostLuckyAwake luckyManager = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (luckyManager != null)
        {
            AwakeInfo awakeInfo = luckyManager.GetAwakeInfoByID((int)mShapeCell.AwakeConf.id);
            if (awakeInfo == null)
            {
                return AwakeState.Awake;
            }
            else
            {
                if (awakeInfo.star < mShapeCell.AwakeConf.advances[awakeInfo.advance - 1].star_num)
                {
                    return AwakeState.StarUp;
                }
                else if (awakeInfo.star >= mShapeCell.AwakeConf.advances[awakeInfo.advance - 1].star_num)
                {
                    if (awakeInfo.advance < mShapeCell.AwakeConf.advance_num)
                    {
                        return AwakeState.Advance;
                    }
                    else if (awakeInfo.advance == mShapeCell.AwakeConf.advance_num)
                    {
                        return AwakeState.Complete;
                    }
                }
            }
        }
        return AwakeState.Count;
    }
    
    
    /// <summary>
    /// Swaps the before/after containers, then hides every button group and shows the one whose
    /// index is the state's integer value.
    /// </summary>
    private void ShowState(AwakeState state)
    {
        if(state == AwakeState.Awake)
        {
            AfterAwakeObj.SetActive(false);
            BeforeAwakeObj.SetActive(true);
        }
        else
        {
            AfterAwakeObj.SetActive(true);
            BeforeAwakeObj.SetActive(false);
        }

        for (int i = 0; i < (int)AwakeState.Count; i++)
        {
            buttonStates[i].SetActive(false);
        }
        buttonStates[(int)state].SetActive(true);
    }
    /// <summary>
    /// Stores the cell, chooses the stage and fills the widgets for it. The order matters:
    /// mShapeCell must be set before GetLuckyAwakeState reads it, and servantList must be filled
    /// before the scroll view is sized from its count.
    /// </summary>
    public void SetInfo(DlgServantShapeCell shapeCell)
    {
        // Reset first so that only conditions checked during this call can clear it.
        CanAwake = true;
        mShapeCell = shapeCell;
        mAwakeState = GetLuckyAwakeState();
        ShowState(mAwakeState);
        AddServantToList();
        if(mAwakeState == AwakeState.Awake)
        {
            if (AwakeInfoSrollView != null)
            {
                // Sized from servantList; each cell is built by OnCreateAwakeInfoScrollView, and
                // selecting a cell opens that servant's info dialog.
                AwakeInfoSrollView.Init(servantList.Count, OnCreateAwakeInfoScrollView, OnSelectAwakeInfoScrollView);
                AwakeInfoSrollView.UpdateView();
            }
            // Conditions must be collected before ProcessAwakeCondition reads condiList.
            AddConditionsToList();
            ProcessAwakeCondition();
            if (AwakeBtn != null)
            {
                AwakeBtn.SetOnClickCallback(AwakeLucky);
            }
        }
        else if(mAwakeState == AwakeState.StarUp)
        {
            // StarUp, Advance and Complete all show the same lucky info; only the wired button
            // differs, and Complete wires none.
            ProcessLuckyInfo();
            if (StarUpBtn != null)
            {
                StarUpBtn.SetOnClickCallback(OpenStarUpDlg);
            }
        }
        else if (mAwakeState == AwakeState.Advance)
        {
            ProcessLuckyInfo();
            if (AdvanceBtn != null)
            {
                AdvanceBtn.SetOnClickCallback(OpenAdvanceDlg);
            }
        }
        else if (mAwakeState == AwakeState.Complete)
        {
            ProcessLuckyInfo();
        }
    }
    
    /// <summary>
    /// Rebuilds the whole panel from the stored cell and re-reads the player's current awakening
    /// state.
    /// </summary>
    public void UpdateView()
    {
        SetInfo(mShapeCell);
    }
    
    /// <summary>
    /// Shows up to two entries of condiList in the Condition1 and Condition2 slots and hides the
    /// unused slots. An item shows current/needed: (3/5) turns red, leaves the box unchecked and
    /// clears CanAwake, while (5/5) or more turns green and checks it. A task box follows
    /// IsTaskComplete. Every box is locked so the player cannot toggle it.
    /// </summary>
    private void ProcessAwakeCondition()
    {
        if (condiList.Count == 0)
        {
            Condition1_Item.SetActive(false);
            Condition1_Task.SetActive(false);
            Condition1_Check.gameObject.SetActive(false);

            Condition2_Item.SetActive(false);
            Condition2_Task.SetActive(false);
            Condition2_Check.gameObject.SetActive(false);
        }
        else if (condiList.Count == 1)
        {
            Condition2_Item.SetActive(false);
            Condition2_Task.SetActive(false);
            Condition2_Check.gameObject.SetActive(false);
            Condition1_Check.gameObject.SetActive(true);
            if (condiList[0].Type == AwakeCondi.CondiType.Item)
            {
                Condition1_Item.SetActive(true);
                Condition1_Task.SetActive(false);
                Condition1_Item_name.text = UEDataUtil.GetItemName((uint)condiList[0].ItemID);
                if (Condition1_Item_icon != null)
                {
                    UEIvtrItem item = UEDataUtil.GetIvrtInfo((uint)condiList[0].ItemID);
                    if (item != null)
                    {
                        UEUITools.SetSpriteName(Condition1_Item_icon, item.GetIconName());
                    }
                }
                if (Condition1_Item_name.gameObject.GetComponent<DlgButton>() != null)
                {
                    // The lambda reads condiList when clicked, not when it is set, so it shows
                    // whatever item is first in the list at click time.
                    Condition1_Item_name.gameObject.GetComponent<DlgButton>().SetOnClickCallback(()
                        => UIUtility.ShowIvtrItemHover((uint)condiList[0].ItemID));
                }
                if (Condition1_Item_icon.gameObject.GetComponent<DlgButton>() != null)
                {
                    Condition1_Item_icon.gameObject.GetComponent<DlgButton>().SetOnClickCallback(()
                        => UIUtility.ShowIvtrItemHover((uint)condiList[0].ItemID));
                }
                // Amount currently in the player's packs, compared below with the required
                // ItemNum.
                int curNum = UEGlobal.GetHostPackSet().GetItemNum((uint)condiList[0].ItemID);
                int needNum = condiList[0].ItemNum;
                Condition1_Item_count.text = "(" + curNum.ToString() + "/" + needNum.ToString() + ")";
                if (needNum <= curNum)
                {
                    Condition1_Item_count.color = Color.green;
                    Condition1_Check.SetChecked(true, true);
                    Condition1_Check.LockClick();
                }
                else
                {
                    Condition1_Item_count.color = Color.red;
                    Condition1_Check.SetChecked(false, true);
                    Condition1_Check.LockClick();
                    CanAwake = false;
                }
            }
            else if (condiList[0].Type == AwakeCondi.CondiType.Mission)
            {
                Condition1_Item.SetActive(false);
                Condition1_Task.SetActive(true);
                string taskDesc = UEGlobal.GetTaskMan().GetTaskDesc((uint)condiList[0].MissionID);
                // A null description is shown as empty text.
                Condition1_Task_Desc.text = !string.IsNullOrEmpty(taskDesc) ? taskDesc : string.Empty;
                UEHostTask hostTask = UEGlobal.GetHostTaskMan();
                // Without a task manager, this check box is not updated and CanAwake is not
                // cleared for the task.
                if (hostTask != null)
                {
                    if (!hostTask.IsTaskComplete((uint)condiList[0].MissionID))
                    {
                        CanAwake = false;
                        Condition1_Check.SetChecked(false, true);
                        Condition1_Check.LockClick();
                    }
                    else
                    {
                        Condition1_Check.SetChecked(true, true);
                        Condition1_Check.LockClick();
                    }
                }
            }
        }
        else
        {
            // Two or more conditions: both slots are shown, and the first slot is filled by the
            // same rules as in the single-condition branch.
            Condition2_Check.gameObject.SetActive(true);
            Condition1_Check.gameObject.SetActive(true);
            if (condiList[0].Type == AwakeCondi.CondiType.Item)
            {
                Condition1_Item.SetActive(true);
                Condition1_Task.SetActive(false);
                Condition1_Item_name.text = UEDataUtil.GetItemName((uint)condiList[0].ItemID);
                if (Condition1_Item_icon != null)
                {
                    UEIvtrItem item = UEDataUtil.GetIvrtInfo((uint)condiList[0].ItemID);
                    if (item != null)
                    {
                        UEUITools.SetSpriteName(Condition1_Item_icon, item.GetIconName());
                    }
                }
                if(Condition1_Item_name.gameObject.GetComponent<DlgButton>() != null)
                {
                    Condition1_Item_name.gameObject.GetComponent<DlgButton>().SetOnClickCallback(()
                        => UIUtility.ShowIvtrItemHover((uint)condiList[0].ItemID));
                }
                if(Condition1_Item_icon.gameObject.GetComponent<DlgButton>() != null)
                {
                    Condition1_Item_icon.gameObject.GetComponent<DlgButton>().SetOnClickCallback(()
                        => UIUtility.ShowIvtrItemHover((uint)condiList[0].ItemID));
                }
                int curNum = UEGlobal.GetHostPackSet().GetItemNum((uint)condiList[0].ItemID);
                int needNum = condiList[0].ItemNum;
                Condition1_Item_count.text = "(" + curNum.ToString() + "/" + needNum.ToString() + ")";
                if (needNum <= curNum)
                {
                    Condition1_Item_count.color = Color.green;
                    Condition1_Check.SetChecked(true, true);
                    Condition1_Check.LockClick();
                }
                else
                {
                    Condition1_Item_count.color = Color.red;
                    Condition1_Check.SetChecked(false, true);
                    Condition1_Check.LockClick();
                    CanAwake = false;
                }
            }
            else if (condiList[0].Type == AwakeCondi.CondiType.Mission)
            {
                Condition1_Item.SetActive(false);
                Condition1_Task.SetActive(true);
                string taskDesc = UEGlobal.GetTaskMan().GetTaskDesc((uint)condiList[0].MissionID);
                Condition1_Task_Desc.text = !string.IsNullOrEmpty(taskDesc) ? taskDesc : string.Empty;
                UEHostTask hostTask = UEGlobal.GetHostTaskMan();
                if (hostTask != null)
                {
                    if (!hostTask.IsTaskComplete((uint)condiList[0].MissionID))
                    {
                        CanAwake = false;
                        Condition1_Check.SetChecked(false, true);
                        Condition1_Check.LockClick();
                    }
                    else
                    {
                        Condition1_Check.SetChecked(true, true);
                        Condition1_Check.LockClick();
                    }
                }
            }
            // Second slot, with the same rules as the first but using the Condition2 widgets and
            // condiList[1].
            if (condiList[1].Type == AwakeCondi.CondiType.Item)
            {
                Condition2_Item.SetActive(true);
                Condition2_Task.SetActive(false);
                Condition2_Item_name.text = UEDataUtil.GetItemName((uint)condiList[1].ItemID);
                if (Condition2_Item_icon != null)
                {
                    UEIvtrItem item = UEDataUtil.GetIvrtInfo((uint)condiList[1].ItemID);
                    if (item != null)
                    {
                        UEUITools.SetSpriteName(Condition2_Item_icon, item.GetIconName());
                    }
                }
                if (Condition2_Item_name.gameObject.GetComponent<DlgButton>() != null)
                {
                    Condition2_Item_name.gameObject.GetComponent<DlgButton>().SetOnClickCallback(()
                        => UIUtility.ShowIvtrItemHover((uint)condiList[1].ItemID));
                }
                if (Condition2_Item_icon.gameObject.GetComponent<DlgButton>() != null)
                {
                    Condition2_Item_icon.gameObject.GetComponent<DlgButton>().SetOnClickCallback(()
                        => UIUtility.ShowIvtrItemHover((uint)condiList[1].ItemID));
                }
                int curNum = UEGlobal.GetHostPackSet().GetItemNum((uint)condiList[1].ItemID);
                int needNum = condiList[1].ItemNum;
                Condition2_Item_count.text = "(" + curNum.ToString() + "/" + needNum.ToString() + ")";
                if (needNum <= curNum)
                {
                    Condition2_Item_count.color = Color.green;
                    Condition2_Check.SetChecked(true, true);
                    Condition2_Check.LockClick();
                }
                else
                {
                    Condition2_Item_count.color = Color.red;
                    Condition2_Check.SetChecked(false, true);
                    Condition2_Check.LockClick();
                    CanAwake = false;
                }
            }
            else if (condiList[1].Type == AwakeCondi.CondiType.Mission)
            {
                Condition2_Item.SetActive(false);
                Condition2_Task.SetActive(true);
                string taskDesc = UEGlobal.GetTaskMan().GetTaskDesc((uint)condiList[1].MissionID);
                Condition2_Task_Desc.text = !string.IsNullOrEmpty(taskDesc) ? taskDesc : string.Empty;
                UEHostTask hostTask = UEGlobal.GetHostTaskMan();
                if (hostTask != null)
                {
                    if (!hostTask.IsTaskComplete((uint)condiList[1].MissionID))
                    {
                        CanAwake = false;
                        Condition2_Check.SetChecked(false, true);
                        Condition2_Check.LockClick();
                    }
                    else
                    {
                        Condition2_Check.SetChecked(true, true);
                        Condition2_Check.LockClick();
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Fills the post-awakening view from the awakening record. The help buttons are wired first,
    /// so they still work when the method returns early for a missing manager or record.
    /// </summary>
    private void ProcessLuckyInfo()
    {
        if(Help1_Btn != null)
        {
            Help1_Btn.SetOnPressDownCallback(OnPressDownHelp1CallBack);
            Help1_Btn.SetOnPressUpCallback(OnPressUpHelp1CallBack);
        }
        if(Help2_Btn != null)
        {
            Help2_Btn.SetOnPressDownCallback(OnPressDownHelp2CallBack);
            Help2_Btn.SetOnPressUpCallback(OnPressUpHelp2CallBack);
        }
        UEHostLuckyAwake luckyManager = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (luckyManager == null)
            return;

        AwakeInfo awakeInfo = luckyManager.GetAwakeInfoByID((int)mShapeCell.AwakeConf.id);         
        if (awakeInfo == null)
            return;

        if (LuckyName != null)
        {
            LuckyName.text = mShapeCell.ShapeConf.name;
        }
        if (AdvanceSprite != null)
        {
            // The icon and name both come from the current advance level.
            string iconName = UEHostLuckyAwake.GetLuckyLevelIconNameByLevel(awakeInfo.advance);
            UEUITools.SetSpriteName(AdvanceSprite, iconName);
        }
        if (AdvanceName != null)
        {
            string advanceName = UEHostLuckyAwake.GetLuckyLevelNameByLevel(awakeInfo.advance);
            AdvanceName.text = advanceName;
        }

        if (LuckyStarView != null)
        {
            // Creates one grid cell per star slot of the current advance. A cell's first Transform
            // is shown only when its index is below the earned star count, so star_num 5 and star
            // 3 light cells 0, 1 and 2.
            LuckyStarView.Init(mShapeCell.AwakeConf.advances[awakeInfo.advance - 1].star_num, (DlgGridCell cell, int index) =>
            {
                if(cell != null)
                {
                    Transform star_t = cell.GetCellComponent<Transform>(0);
                    star_t.gameObject.SetActive(awakeInfo.star > index);
                }
            });
            LuckyStarView.UpdateView();
        }
        if (AwakeDesc != null)
        {
            string skillName, skillDesc, skillCost;
            UEServantUitl.GetDesc(mShapeCell.AwakeConf.advance_skill_id, awakeInfo.advance, out skillDesc, out skillName, out skillCost);
            // Each occurrence of the text Color in the skill description is replaced with 00FF00.
            AwakeDesc.text = skillDesc.Replace("Color", "00FF00");
        }
        if (AwakeBuffRatio != null)
        {
            // Shows the ratio as a percentage, so a ratio of 0.25 is shown as 25%.
            AwakeBuffRatio.text = (GetTotalRatio(awakeInfo.advance, awakeInfo.star) * 100).ToString() + "%";
        }
        if(LuckyAttack != null && LuckyDefence != null && LuckyHealth != null)
        {
            int attack = 0;
            int defence = 0;
            int health = 0;
            float totalRatio = GetTotalRatio(awakeInfo.advance, awakeInfo.star);
            // Sums the base stats of every required servant that is found and then scales them by
            // the awake ratio.
            foreach (var item in servantList)
            {
                // A servant the player does not own gives no item and adds nothing to the totals.
                UEHostServant.ServantItem servantItem = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetServantItem((uint)item.id) : null;
                if (servantItem == null)
                    continue;
                attack += servantItem.Attack;
                defence += servantItem.Defence;
                health += servantItem.HP;
            }
            // Each total is scaled by the ratio and rounded up, so 1234 attack at ratio 0.25 gives
            // 308.5, shown as 309.
            attack = _CppCeiling.ceiling(attack * totalRatio);
            defence = _CppCeiling.ceiling(defence * totalRatio);
            health = _CppCeiling.ceiling(health * totalRatio);
            LuckyAttack.text = attack.ToString();
            LuckyDefence.text = defence.ToString();
            LuckyHealth.text = health.ToString();
        }
    }

    /// <summary>
    /// Reads percent[star] of the current advance, stored in thousandths, so a value of 250 gives
    /// 0.25. advance is 1-based, while star indexes percent directly, so star 0 reads percent[0].
    /// </summary>
    private float GetTotalRatio(int advance, int star)
    {
        return ((float)mShapeCell.AwakeConf.advances[advance - 1].percent[star] / 1000);
    }
    
    /// <summary>
    /// Bound to AdvanceBtn in the Advance stage; passes the same cell on to the advance dialog.
    /// </summary>
    private void OpenAdvanceDlg()
    {
        DlgAwakeAdvance advanceInfo =  UEGlobal.GetUIMan().OpenDialog<DlgAwakeAdvance>();
        if (advanceInfo != null)
        {
            advanceInfo.SetInfo(mShapeCell);
        }
    }
    /// <summary>
    /// Bound to StarUpBtn in the StarUp stage; passes the same cell on to the star-up dialog.
    /// </summary>
    private void OpenStarUpDlg()
    {
        DlgAwakeStar starUpInfo = UEGlobal.GetUIMan().OpenDialog<DlgAwakeStar>();
        if (starUpInfo != null)
        {
            starUpInfo.SetInfo(mShapeCell);
        }
    }
    /// <summary>
    /// Bound to AwakeBtn in the Awake stage; sends the awakening request with the config id, and
    /// sends nothing when the cell or its config is missing.
    /// </summary>
    private void AwakeLucky()
    {
        if (mShapeCell != null && mShapeCell.AwakeConf != null)
        {
            UEC2SCmd.AwakeLucky((int)mShapeCell.AwakeConf.id);
        }
    }

    /// <summary>
    /// Builds one required-servant cell from servantList[index]; a servant that fails its own star
    /// or level check clears CanAwake.
    /// </summary>
    private void OnCreateAwakeInfoScrollView(DlgGridCell cell, int index)
    {
        DlgAwakeInfoCell awakeInfoCell = cell as DlgAwakeInfoCell;
        if (awakeInfoCell != null)
        {
            awakeInfoCell.Init(servantList[index]);
            if (!awakeInfoCell.MeetDemand)
            {
                CanAwake = false;
            }
        }
    }
    /// <summary>
    /// Hides the parent shape panel and opens the servant info dialog for the cell's servant;
    /// BackCallback shows the parent again when that dialog goes back.
    /// </summary>
    private void OnSelectAwakeInfoScrollView(DlgGridCell cell, int index)
    {
        DlgServantShape servantShape = ParentPanel as DlgServantShape;
        if (servantShape != null)
        {
            servantShape.Hide();
        }
        
        DlgAwakeInfoCell awakeInfoCell = cell as DlgAwakeInfoCell;
        if(awakeInfoCell != null)
        {
            DlgServantInfo info = UEGlobal.GetUIMan().OpenDialog<DlgServantInfo>();
            if (info != null)
            {
                info.UpdateView(awakeInfoCell.Item, false, BackCallback);
            }          
        }
    }
    
    private void BackCallback()
    {
        DlgServantShape servantShape = ParentPanel as DlgServantShape;
        if (servantShape != null)
        {
            servantShape.Show();
        }
    }

    /// <summary>
    /// Rebuilds condiList with items before tasks, so an item takes the first slot. Entries with an
    /// id of 0 or less are skipped: awakeItems {0}, {101 x2} and task_id {0, 55} give [Item 101 x2,
    /// Mission 55].
    /// </summary>
    private void AddConditionsToList()
    {
        condiList.Clear();
        if (mShapeCell != null && mShapeCell.AwakeConf != null)
        {
            foreach (var item in mShapeCell.AwakeConf.awakeItems)
            {
                if (item.id > 0)
                {
                    AwakeCondi condi = new AwakeCondi();
                    condi.Type = AwakeCondi.CondiType.Item;
                    condi.ItemID = item.id;
                    condi.ItemNum = item.count;
                    condiList.Add(condi);
                }
            }
            foreach (var item in mShapeCell.AwakeConf.task_id)
            {
                if (item > 0)
                {
                    AwakeCondi condi = new AwakeCondi();
                    condi.Type = AwakeCondi.CondiType.Mission;
                    condi.MissionID = item;
                    condiList.Add(condi);
                }
            }
        }
    }
    /// <summary>
    /// Rebuilds servantList from the config and skips ids of 0 or less.
    /// </summary>
    private void AddServantToList()
    {
        servantList.Clear();
        if (mShapeCell != null && mShapeCell.AwakeConf != null)
        {
            foreach (var item in mShapeCell.AwakeConf.servants)
            {
                if (item.id > 0)
                {                 
                    servantList.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Returns an empty string when the cell, its shape config or the name is missing.
    /// </summary>
    public string GetLuckyName()
    {
        if (mShapeCell != null && mShapeCell.ShapeConf != null && mShapeCell.ShapeConf.name != null)
        {
            return mShapeCell.ShapeConf.name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the current advance level, or 0 when the servant is not awakened or when the manager
    /// or config is missing.
    /// </summary>
    public int GetLuckyLevel()
    {
        UEHostLuckyAwake luckyManager = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (luckyManager != null && mShapeCell != null && mShapeCell.AwakeConf != null)
        {
            AwakeInfo awakeInfo = luckyManager.GetAwakeInfoByID((int)mShapeCell.AwakeConf.id);
            if(awakeInfo != null)
            {
                return awakeInfo.advance;
            }
        }
        return 0;
    }

    #region Tip Event

    /// <summary>
    /// A tip shows while its help button is held; the release handlers ignore isOnBtn, so releasing
    /// outside the button also hides the tip.
    /// </summary>
    private void OnPressDownHelp1CallBack()
    {
        if (Tip1_Node != null && !Tip1_Node.gameObject.activeSelf)
        {
            Tip1_Node.gameObject.SetActive(true);
        }
    }
    private void OnPressUpHelp1CallBack(bool isOnBtn)
    {
        if (Tip1_Node != null && Tip1_Node.gameObject.activeSelf)
        {
            Tip1_Node.gameObject.SetActive(false);
        }
    }
    private void OnPressDownHelp2CallBack()
    {
        if (Tip2_Node != null && !Tip2_Node.gameObject.activeSelf)
        {
            Tip2_Node.gameObject.SetActive(true);
        }
    }
    private void OnPressUpHelp2CallBack(bool isOnBtn)
    {
        if (Tip2_Node != null && Tip2_Node.gameObject.activeSelf)
        {
            Tip2_Node.gameObject.SetActive(false);
        }
    }

    #endregion

    /// <summary>
    /// Rounds a float up to an int, treating values within 0.001 of their truncated int as whole:
    /// 12.3 gives 13 and 12.0004 gives 12.
    /// </summary>
    private class _CppCeiling //内部类要加“_Cpp”前辍
    {
        static public bool is_integer_value(Single value)
        {
            // Measures the distance from the value truncated toward zero and compares it with a
            // 0.001 tolerance.
            return Math.Abs(value - (int)value) < 0.001;
        }
        static public int ceiling(Single f)
        {
            int n = 0;
            if (!is_integer_value(f))
            {
                n = (int)f + 1;
            }
            else
            {
                n = (int)f;
            }
            return n;
        }
    }
}
