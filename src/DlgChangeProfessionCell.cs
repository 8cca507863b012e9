/*
 * Shows one profession as a selectable grid cell with gender and branch tabs, the item a
 * profession change costs, and a button that either requests the change or walks the player toward
 * it. InitProfessionCell stores the profession, its branch data and two configs. UpdateCellInfo
 * then wires callbacks once and fills the labels and tabs, and RefreshCell updates the item count,
 * buy button and button caption. CheckTask decides both the caption and what the change button
 * does: validate and confirm, or navigate to a configured position. The confirmation callback
 * sends the stored profession, a 1-based branch and the gender index.
 */
using System;
using UnityEngine;
using GameClient;
using ProtoTable;

public class DlgChangeProfessionCell : DlgGridCell
{
    public UILabel professionName_Label; // 职业名
    public UISprite item_Icon;           // 物品图标
    public UILabel itemNum_Label;        // 物品数量
    public UILabel itemName_Label;       // 物品名称
    public DlgButton itemBuy_Btn;        // 物品购买按钮
    public DlgButton itemInfo_Btn;            // 物品Tips按钮
    public DlgSimpleTabView professionBranch_SimpleTabView;   // 职业分支选择面板
    public DlgSimpleTabView GenderBranch_SimpleTabView;       // 性别分支选择面板
    public DlgButton changeProfession_Btn;       // 转职按钮
    public UILabel changeProfession_Label;       // 转职按钮提示
    /// <summary>
    /// Stays -1 until InitProfessionCell accepts a value from 1 to 6; UpdateCellInfo treats
    /// anything outside that range as an empty cell.
    /// </summary>
    private int profession = -1;                        // 职业ID 1~6
    private UIDataSwitchProf profBranchData;            // 该职业数据
    private SPECIAL_ID_CONFIG special_config;           // 转职配置
    private UEClientSpecialConf client_config;          // 转职位置配置
    /// <summary>
    /// Guards InitUIConfig so tab and button callbacks are registered only once, however often the
    /// cell is refreshed.
    /// </summary>
    private bool isInited = false;                      // 是否初始化过

    /// <summary>
    /// Registers callbacks on whichever tab views and buttons are assigned, then blanks the cell.
    /// UpdateCellInfo calls it first on every refresh, and the flag makes only the first call do
    /// any work.
    /// </summary>
    private void InitUIConfig()
    {
        if (isInited == false)
        {
            if (GenderBranch_SimpleTabView != null)
            {
                GenderBranch_SimpleTabView.Init(OnGenderBranchSelect);
            }

            if (professionBranch_SimpleTabView != null)
            {
                professionBranch_SimpleTabView.Init(OnProfessionBranchSelect);
            }

            if (itemBuy_Btn != null)
            {
                itemBuy_Btn.SetOnClickCallback(OnItemBuyBtnClick);
            }

            if (changeProfession_Btn != null)
            {
                changeProfession_Btn.SetOnClickCallback(OnChangeProfessoinBtnClick);
            }

            if (itemInfo_Btn != null)
            {
                itemInfo_Btn.SetOnClickCallback(OnItemInfoBtnClick);
            }

            // Clears the cell before the flag is set, so the first fill in UpdateCellInfo starts
            // from hidden tabs and empty labels.
            SetCellToEmpty();

            isInited = true;
        }
    }

    /// <summary>
    /// Entry point for filling the cell. A null info or a profession outside 1..6 only empties the
    /// cell and leaves the earlier fields as they were. Otherwise both configs are read fresh on
    /// each call, so the item cost and task checks follow current data.
    /// </summary>
    public void InitProfessionCell(UIDataSwitchProf profInfo)
    {
        if (profInfo == null || profInfo.prof <= 0 || profInfo.prof >= 7)
        {
            SetCellToEmpty();
            return;
        }

        special_config = UEDataUtil.GetSpecialIDConfig();
        client_config = UEGlobal.GetClientSpecialConf();
        profession = profInfo.prof;
        profBranchData = profInfo;
        UpdateCellInfo();
    }

    /// <summary>
    /// Fills the name and tabs from the stored profession and branch data, then hands off to
    /// RefreshCell for the item and button parts.
    /// </summary>
    private void UpdateCellInfo()
    {
        InitUIConfig();

        if (profession > 0 && profession < 7)
        {
            if (professionName_Label != null)
            {
                professionName_Label.text = UEPlayerUtil.GetProfessionName(profession);
            }

            // Every gender tab is shown. A tab is enabled only when the open state for this
            // profession and tab index equals 2; any other value leaves it visible but disabled.
            for (int i = 0; i < GenderBranch_SimpleTabView.GetCellCount(); i++)
            {
                if (GenderBranch_SimpleTabView.GetCell(i) != null)
                {
                    // 该性别尚未开放
                    if (UEPlayerUtil.GetProfGenderOpenState(profession, i) != 2)
                    {
                        GenderBranch_SimpleTabView.GetCell(i).Show();
                        GenderBranch_SimpleTabView.GetCell(i).SetEnable(false);
                    }
                    else
                    {
                        GenderBranch_SimpleTabView.GetCell(i).Show();
                        GenderBranch_SimpleTabView.GetCell(i).SetEnable(true);
                    }
                }
            }

            // Tab 0 gets the left branch name and tab 1 the right one. Any further cells in the
            // tab view stay hidden from SetCellToEmpty.
            DlgGridCell cell = professionBranch_SimpleTabView.GetCell(0);
            if (cell != null)
            {
                UILabel label = null;
                label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject);

                if (label != null)
                {
                    label.text = profBranchData.branchNameLeft;
                }
                cell.Show();
            }

            cell = professionBranch_SimpleTabView.GetCell(1);
            if (cell != null)
            {
                UILabel label = null;
                label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject);

                if (label != null)
                {
                    label.text = profBranchData.branchNameRight;
                }
                cell.Show();
            }

            RefreshCell();
        }
        else
        {
            SetCellToEmpty();
        }
    }

    /// <summary>
    /// Blanks the labels and hides the item icon, buy button and every tab cell. The change button
    /// and its caption are left as they are.
    /// </summary>
    private void SetCellToEmpty()
    {
        // 职业名称
        if (professionName_Label != null)
        {
            professionName_Label.text = string.Empty;
        }
        // 道具数量
        if (itemNum_Label != null)
        {
            itemNum_Label.text = string.Empty;
        }
        if (itemName_Label != null)
        {
            itemName_Label.text = string.Empty;
        }

        if (itemBuy_Btn != null)
        {
            itemBuy_Btn.gameObject.SetActive(false);
        }

        if (item_Icon != null)
        {
            item_Icon.gameObject.SetActive(false);
        }

        for (int i = 0; i < GenderBranch_SimpleTabView.GetCellCount(); i++)
        {
            if (GenderBranch_SimpleTabView.GetCell(i) != null)
            {
                GenderBranch_SimpleTabView.GetCell(i).Hide();
            }
        }

        for (int i = 0; i < professionBranch_SimpleTabView.GetCellCount(); i++)
        {
            if (professionBranch_SimpleTabView.GetCell(i) != null)
            {
                professionBranch_SimpleTabView.GetCell(i).Hide();
            }
        }
    }

    /// <summary>
    /// Choosing a tab in a cell that is not selected selects the cell through ClickCell, because
    /// the change button refuses to act while Selected is false.
    /// </summary>
    void OnGenderBranchSelect(DlgGridCell cell, int index)
    {
        // 如果Cell当前为不选中状态，则点击Cell
        if (this.Selected == false)
        {
            ClickCell();
        }
    }
    void OnProfessionBranchSelect(DlgGridCell cell, int index)
    {
        // 如果Cell当前为不选中状态，则点击Cell
        if (this.Selected == false)
        {
            ClickCell();
        }
    }
    /// <summary>
    /// Opens the generic buy dialog for the configured item, but only when both the item id and the
    /// required count are positive.
    /// </summary>
    private void OnItemBuyBtnClick()
    {
        if (special_config != null && special_config.switch_prof_need_item_id > 0 && special_config.switch_prof_need_item_count > 0)
        {
            // 打开购买道具界面
            DlgGeneralItemBuy generalBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);

            if (generalBuy != null)
            {
                if (special_config.switch_prof_need_item_id > 0)
                {
                    generalBuy.InitData((uint)special_config.switch_prof_need_item_id, -1);
                }
            }
        }
    }
    /// <summary>
    /// Shows the hover for the configured cost item under the same condition as the buy button.
    /// </summary>
    private void OnItemInfoBtnClick()
    {
        if (special_config != null && special_config.switch_prof_need_item_id > 0 && special_config.switch_prof_need_item_count > 0)
        {
            // 打开Tips界面
            UIUtility.ShowIvtrItemHover((uint)special_config.switch_prof_need_item_id, DlgEquipHover.From.Other);
        }
    }
    /// <summary>
    /// When CheckTask passes, runs a chain of checks in which the first failure shows a
    /// notification and stops, then asks for confirmation. Otherwise it sends the player to the
    /// configured change position.
    /// </summary>
    private void OnChangeProfessoinBtnClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            return;
        }

        if (professionBranch_SimpleTabView != null && GenderBranch_SimpleTabView != null)
        {
            // 若通过任务完成转职

            if (CheckTask())
            {
                int branch = -1;
                int gender = -1;
                int hostProfession = host.Profession;
                int hostBranch = host.Branch;
                int hostGender = host.Gender;

                if (Selected == false)
                {
                    // 未选择职业分支
                    UEGlobal.ShowNotify(UEGlobal.GetString("PROF_CHANGE_SELECT_PROF"), DlgTipMan.MessageType.ERROR);
                    return;
                }

                // 至少选择职业分支
                if (professionBranch_SimpleTabView.GetSelectedCell() != null)
                {
                    // 职业分支为0或1，再伺服器上为 1 或 2
                    branch = professionBranch_SimpleTabView.GetSelectedCell().Index;
                    branch++;
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("PROF_CHANGE_NOBRANCH"), DlgTipMan.MessageType.ERROR);
                    return;
                }

                if (GenderBranch_SimpleTabView.GetSelectedCell() != null)
                {
                    gender = GenderBranch_SimpleTabView.GetSelectedCell().Index;
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("PROF_CHANGE_NOGENDER"), DlgTipMan.MessageType.ERROR);
                    return;
                }

                // 判断是否有该职业
                if (profession == hostProfession)
                {
                    // 已经有该职业
                    UEGlobal.ShowNotify(UEGlobal.GetString("PROF_CHANGE_FORBID"), DlgTipMan.MessageType.ERROR);
                    return;
                }
                else
                {
                    // 检测是否满足Premise，物品及等级
                    if (special_config == null)
                    {
                        // A missing special config stops here without any notification.
                        return;
                    }

                    UInt32 costItemID = 0;                          // 消耗道具id
                    int costItemNum = 0;                            // 消耗道具数
                    int propNum = 0;                                // 拥有道具数量
                    int minLevelLimit = 0;                          // 最低等级限制
                    string itemName = string.Empty;

                    costItemID = (UInt32)special_config.switch_prof_need_item_id;
                    costItemNum = special_config.switch_prof_need_item_count;
                    minLevelLimit = special_config.switch_prof_min_level;
                    itemName = UEDataUtil.GetItemName(costItemID);

                    // 判断物品是否满足
                    if (costItemID > 0)
                    {
                        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
                        if (pack != null)
                        {
                            propNum = pack.GetItemTotalNum(costItemID);
                        }

                        if (propNum < costItemNum)
                        {
                            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("PROF_CHANGE_ITEMNEED"), itemName), DlgTipMan.MessageType.ERROR);
                            return;
                        }
                    }

                    // 判断等级是否满足
                    int level = UEGlobal.GetHostPlayerLevel();

                    // Compares the host level with the configured minimum, and the message is
                    // formatted with that minimum.
                    if (level < minLevelLimit)
                    {
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("PROF_CHANGE_LEVEL"), special_config.switch_prof_min_level), DlgTipMan.MessageType.ERROR);
                        return;
                    }

                    // 在副本或多人组队副本中
                    if (UEPlayerUtil.IsHostInInstance())
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("PROF_CHNAGE_IN_DUNGEON"), DlgTipMan.MessageType.ERROR);
                        return;
                    }

                    // 在任务迷宫中
                    if (UEPlayerUtil.IsHostInChaosMazeMap() == true)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_CANNOT_CHANG_PROF"), DlgTipMan.MessageType.ERROR);
                        return;
                    }
                }

                if (host == null)
                {
                    return;
                }

                // These state checks come after the cost and location checks, so a player who
                // fails several sees only the first message in this order.
                if (host.PrepareFighting == true)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("PROF_CHANGE_ERRO_FIGHTING"), DlgTipMan.MessageType.ERROR);
                    return;
                }

                if (host.IsInParade() == true)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("PROF_CHANGE_ERRO_PARADE"), DlgTipMan.MessageType.ERROR);
                    return;
                }

                // Being in a team is the last check. Passing it opens a yes/no box whose extra
                // arguments carry branch and gender on to CallbackChangeProf.
                if (host.Team != null)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("PROF_CHANGE_ERRO_TEAM"), DlgTipMan.MessageType.ERROR);
                    return;
                }

                // 弹出确认信息
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("PROF_CHANGE_HINT"), string.Empty, CallbackChangeProf, branch, gender);

            }
            else
            {
                // Navigation needs a nonzero map id and at least three position entries; anything
                // less returns without feedback. The first three entries become x, y and z.
                if (client_config == null || client_config.ProfessionChangeMapId == 0 || client_config.ProfessionChangePosition == null 
                    || client_config.ProfessionChangePosition.Length == 0 || client_config.ProfessionChangePosition.Length < 3)
                {
                    return;
                }

                Vector3 changeProfPos = new Vector3(client_config.ProfessionChangePosition[0], client_config.ProfessionChangePosition[1], client_config.ProfessionChangePosition[2]);
                if (host != null)
                {
                    host.NavToPos(changeProfPos, client_config.ProfessionChangeMapId, null);
                }

                // After navigation starts, every dialog is closed except the list returned by
                // GetDlgsSavedOnBtnClose.
                UEGlobal.GetUIMan().CloseAllDialogBut(UIDataUtil.GetDlgsSavedOnBtnClose());
            }
        }
    }

    /// <summary>
    /// Runs when the confirm box closes, and only OK sends the request. info1 and info2 are the
    /// branch and gender boxed by the popup; values outside 1..2 and 0..1 are dropped silently. The
    /// profession sent is the field's value at the moment of the click.
    /// </summary>
    private void CallbackChangeProf(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if(btn == DlgMsgBox.MB_BUTTON.OK)
        {
            int branch = (int)info1;
            int gender = (int)info2;

            if (branch < 1 || branch > 2)
            {
                // 无分支
                return;
            }

            if (gender < 0 || gender > 1)
            {
                // 无性别
                return;
            }

            UEC2SCmd.ChangeProf(profession, branch, gender);
        }
    }

    /// <summary>
    /// Reads the cost item from the special config and creates a temporary item object only to get
    /// its name and icon. It then shows owned against required count: needing 3 and owning 1 passes
    /// 1 and 3 to the format and shows the buy button, while owning 3 or more hides it. Ends by
    /// refreshing the change button caption.
    /// </summary>
    public void RefreshCell()
    {
        UInt32 costItemID = 0;                          // 消耗道具id
        string iconName = string.Empty;                 // 道具图标
        string itemName = string.Empty;                 // 道具名称
        int curPropNum = 0;                             // 当前拥有道具数
        int needPropNum = 0;                            // 转职需要消耗道具数

        if (special_config != null)
        {
            costItemID = (UInt32)special_config.switch_prof_need_item_id;
            needPropNum = special_config.switch_prof_need_item_count;

            UEIvtrItem item = UEIvtrItem.CreateItem(costItemID, 0, 1);
            if (item != null)
            {
                itemName = item.Name;
                iconName = item.GetIconName();
            }
        }
        // The id is unsigned, so this branch runs only when the id is 0 or the config is missing.
        if (costItemID <= 0)
        {
            // 无消耗物品时，隐藏数量与图标
            if (item_Icon != null)
            {
                item_Icon.gameObject.SetActive(false);
            }
            if (itemNum_Label != null)
            {
                itemNum_Label.text = string.Empty;
            }
            if (itemName_Label != null)
            {
                itemName_Label.text = string.Empty;
            }
            if (itemBuy_Btn != null)
            {
                itemBuy_Btn.gameObject.SetActive(false);
            }
        }
        else
        {
            UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
            if (pack != null)
            {
                curPropNum = pack.GetItemTotalNum(costItemID);
            }
            if (item_Icon != null)
            {
                item_Icon.gameObject.SetActive(true);

                // 设置图标
                UEUITools.SetSpriteName(item_Icon, iconName);
            }
            // 设置需求与拥有数量文本
            if (itemNum_Label != null)
            {
                itemNum_Label.text = string.Format(UEGlobal.GetString("PROF_CHANGE_ITEMNUM"), curPropNum, needPropNum);
            }
            if (itemName_Label != null)
            {
                itemName_Label.text = itemName;
            }
            if (itemBuy_Btn != null)
            {
                // 物品数量充足时，不需显示
                if (curPropNum >= needPropNum)
                {
                    itemBuy_Btn.gameObject.SetActive(false);
                }
                else
                {
                    itemBuy_Btn.gameObject.SetActive(true);
                }
            }
        }

        RefreshBtn();
    }

    /// <summary>
    /// Sets the caption to match what the button will do: the change text when CheckTask passes,
    /// the go-to text otherwise.
    /// </summary>
    private void RefreshBtn()
    {
        bool checkResult = CheckTask();

        if (checkResult)
        {
            if (changeProfession_Label != null)
            {
                changeProfession_Label.text = UEGlobal.GetString("PROF_CHANGE_DO");
            }
        }
        else
        {
            if (changeProfession_Label != null)
            {
                changeProfession_Label.text = UEGlobal.GetString("PROF_CHANGE_GOTO");
            }
        }
    }

    // 检测是否有转职任务
    private bool CheckTask()
    {
        // Returns false only when a nonzero task id is configured, the task manager exists, and it
        // has no active task with that id. A missing config, a zero id or a missing manager all
        // count as passing.
        if (client_config == null)
        {
            return true;
        }

        if (client_config.ProfessionChangeTaskId != 0)
        {
            UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
            if (hostTaskMan != null)
            {
                UETaskDef.ActiveTask task = hostTaskMan.GetActiveTaskByID((uint)client_config.ProfessionChangeTaskId);
                if (task == null)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Clears the selection of every existing cell in both tab views. The cell's own Selected state
    /// is not touched.
    /// </summary>
    public void UnSelectedAllOption()
    { 
    	// 还原UI
        if (professionBranch_SimpleTabView != null)
        {
            for (int i = 0; i < professionBranch_SimpleTabView.GetCellCount(); i++)
            {
                if (professionBranch_SimpleTabView.GetCell(i) != null)
                {
                    professionBranch_SimpleTabView.UnSelectCell(i);
                }
            }
        }
        if (GenderBranch_SimpleTabView != null)
        {
            for (int i = 0; i < GenderBranch_SimpleTabView.GetCellCount(); i++)
            {
                if (GenderBranch_SimpleTabView.GetCell(i) != null)
                {
                    GenderBranch_SimpleTabView.UnSelectCell(i);
                }
            }
        }
    }
}
