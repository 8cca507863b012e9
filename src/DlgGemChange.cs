/*
 * Lets the player convert a gem stack from their normal pack into another of five gem types at the
 * same level. RefreshGemData loads the special config and the GEM_CONVERT_CONFIG records once. It
 * then rebuilds hostGemInfos from the pack's gem items, keeping only entries whose type and level
 * resolve, and RefreshUI rebinds the scroll view to that list. Selecting a cell shows the fee, a
 * checkbox sets currentGemTransformTypeSelectIndex, and the transform button checks both choices
 * and the player's money before sending ConvertGem, either directly or after a confirmation box.
 * Each server reply triggers RefreshPanel so the list reflects the changed pack.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET;

public class DlgGemChange : DlgPanel
{
    /// <summary>
    /// Config IDs for the five conversion records; RefreshGemData builds GEM_TEMPLATES only when
    /// exactly five are listed, and each position becomes the target index chosen by the matching
    /// checkbox.
    /// </summary>
    private int[] GEM_TEMPLATE_TIDS = { 12701, 12702, 12703, 12704, 12705 };

    // 宝石类型
    private int[] GEM_TYPES = { 0, 1, 2, 3, 4 };

    // 宝石信息
    private class GemInfo
    {
        // level index
        public int gemLevelIndex = -1;
        /// <summary>
        /// One-based level derived from the zero-based index, so the accepted index range 0–10
        /// gives levels 1–11.
        /// </summary>
        public int gemLevel { get { return (gemLevelIndex + 1); } }

        /// <summary>
        /// Filled from GetGemType; -1 means the tid was found in no conversion config.
        /// </summary>
        public int gemType = -1;
        public uint gemTid = 0;

        /// <summary>
        /// Stack count, sent as the quantity to convert.
        /// </summary>
        public int Num = 0;
        /// <summary>
        /// Pack slot of the stack, taken from the index list that runs parallel to the item list.
        /// </summary>
        public int gemIndex = -1;
        public UEIvtrItem gemItemInPack = null; // 玩家背包里的物品信息 用于显示

        /// <summary>
        /// RefreshGemData lists an entry only when it has a level index in 0–10, a non-negative
        /// slot, a type in 0–4, a non-zero tid and a pack item. A gem whose tid appears in no
        /// config fails the type test and is not shown.
        /// </summary>
        public bool isDataValid()
        {
            if(gemLevelIndex<0 || gemLevelIndex >= 11)
            {
                return false;
            }
            if(gemIndex < 0)
            {
                return false;
            }
            if(gemType<=-1 || gemType >= 5)
            {
                return false;
            }
            if(gemTid <= 0)
            {
                return false;
            }
            if(gemItemInPack == null)
            {
                return false;
            }

            return true;
        }
    }

    //--UI
    // 玩家背包的宝石
    public DlgScrollView GemHostHave_ScrollView;
    // 转换宝石类型显示文字
    public UILabel[] GemTransformType_Labels;
    // 选择的转换宝石类型
    public DlgCheckBox[] GemTransformType_CheckBoxes;
    // 变换按钮
    public DlgButton GemTransform_Btn;
    // 开销
    public UILabel GemTransformFee_Label;


    // 勾选的变换类型索引，-1为无
    private int currentGemTransformTypeSelectIndex = -10;
    // 宏配置
    private GEM_CONVERT_CONFIG[] GEM_TEMPLATES = null;
    // 玩家的宝石们
    private List<GemInfo> hostGemInfos = new List<GemInfo>();
    // 玩家背包
    private UEInventory hostNormalPack = null;
    private GEM_CONVERT_CONFIG gem_Template = null;

    // 系统参数配置
    private SPECIAL_ID_CONFIG special_config = null; 

    // 刷新计时工具
    private UECounter refreshCounter = new UECounter();
    private const int refreshPeroid = 1000;


	public DlgGemChange()
	{}

    /// <summary>
    /// InitUI wires callbacks and shows an empty scroll view first; RefreshPanel then loads the
    /// data and rebinds the view with the real count.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

        // 界面初始化
        InitUI();

        RefreshPanel();
    }

    /// <summary>
    /// Data is rebuilt before the UI because RefreshUI sizes the scroll view from hostGemInfos;
    /// OnGemChangeCmdRe also calls this after every server reply.
    /// </summary>
    public void RefreshPanel()
    {
        // 整理数据
        RefreshGemData();
        // 刷新界面
        RefreshUI();
    }

    // 初始化UI
    private void InitUI()
    {
        if (GemTransformType_Labels != null)
        {
            string gemTransformTypeStrKey = null;
            int tmpIndex = 0;
            for (int i = 0; i < GemTransformType_Labels.Length; ++i)
            {
                tmpIndex = i + 1;
                // Keys run from GEM_CHANGE_TYPE_1 upward, so label i shows the text for type index
                // i.
                gemTransformTypeStrKey = "GEM_CHANGE_TYPE_" + tmpIndex;
                if (GemTransformType_Labels[i] != null)
                {
                    GemTransformType_Labels[i].text = UEGlobal.GetString(gemTransformTypeStrKey);
                }
            }
        }

        if (GemTransformFee_Label != null)
        {
            GemTransformFee_Label.text = string.Empty;
        }

        if (GemTransform_Btn != null)
        {
            GemTransform_Btn.SetOnClickCallback(OnGemTransformBtnClick);
        }

        // Only the first five boxes get a handler, one for each type index 0–4. Each starts
        // unchecked, so no target type is chosen until the player picks one.
        if (GemTransformType_CheckBoxes != null)
        {
            for (int i = 0; i < GemTransformType_CheckBoxes.Length; ++i)
            {
                if (i == 0)
                {
                    GemTransformType_CheckBoxes[i].SetOnCheckCallback(OnCheckBoxType1Check);
                    GemTransformType_CheckBoxes[i].SetChecked(false);
                }
                else if (i == 1)
                {
                    GemTransformType_CheckBoxes[i].SetOnCheckCallback(OnCheckBoxType2Check);
                    GemTransformType_CheckBoxes[i].SetChecked(false);
                }
                else if (i == 2)
                {
                    GemTransformType_CheckBoxes[i].SetOnCheckCallback(OnCheckBoxType3Check);
                    GemTransformType_CheckBoxes[i].SetChecked(false);
                }
                else if (i == 3)
                {
                    GemTransformType_CheckBoxes[i].SetOnCheckCallback(OnCheckBoxType4Check);
                    GemTransformType_CheckBoxes[i].SetChecked(false);
                }
                else if (i == 4)
                {
                    GemTransformType_CheckBoxes[i].SetOnCheckCallback(OnCheckBoxType5Check);
                    GemTransformType_CheckBoxes[i].SetChecked(false);
                }
            }
        }

        if (GemHostHave_ScrollView != null)
        {
            // Zero cells and no callbacks until RefreshPanel supplies the list.
            GemHostHave_ScrollView.Init(0, null, null);
            GemHostHave_ScrollView.UpdateView();
        }
    }

    // 刷新宝石数据
    private void RefreshGemData()
    {
        // 读取平台配置
        if (special_config == null)
        {
            // Cached after the first non-null result; while it stays null, the lookup is retried
            // on every refresh.
            special_config = UEDataUtil.GetSpecialIDConfig();
        }
        // Built once. An entry stays null when its ID yields no GEM_CONVERT_CONFIG, and both
        // GetGemType and the click handler skip null entries.
        if (GEM_TEMPLATES == null && GEM_TEMPLATE_TIDS != null && GEM_TEMPLATE_TIDS.Length == 5)
        {
            GEM_TEMPLATES = new GEM_CONVERT_CONFIG[5];
            DATA_TYPE dt;
            for (int i = 0; i < GEM_TEMPLATES.Length; ++i)
            {
                GEM_TEMPLATES[i] = UEGlobal.GetDataMan().GetData((uint)GEM_TEMPLATE_TIDS[i], ID_SPACE.ID_SPACE_CONFIG, out dt) as GEM_CONVERT_CONFIG;
            }
        }

        // 获取玩家背包
        if (hostNormalPack == null)
        {
            hostNormalPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        }

        // Cleared before every rebuild, so a cell index always refers to the latest scan.
        hostGemInfos.Clear();
        if (hostNormalPack != null)
        {
            List<int> itemIndexs;
            List<UEIvtrItem> gems = hostNormalPack.GetAllItemsByIDClassWithItemIndexs(IVTR_ITEMCLASS.ICID_GEM, out itemIndexs);
            // Items and slot indices are matched by position, so a count mismatch leaves the list
            // empty instead of pairing items with the wrong slots.
            if (gems != null && itemIndexs != null && gems.Count == itemIndexs.Count)
            {
                UEIvtrGem gemTmp = null;
                for (int i = 0; i < gems.Count; ++i)
                {
                    // 这里宝石item 只能是UEIvtrGem
                    gemTmp = gems[i] as UEIvtrGem;
                    if (gemTmp != null)
                    {
                        GemInfo gemInfo = new GemInfo();
                        // Example: a level 3 gem gets index 2, and gemLevel later reads back 3.
                        gemInfo.gemLevelIndex = gemTmp.GemLevel - 1; // index <-> level - 1
                        gemInfo.gemTid = gemTmp.Tid;
                        gemInfo.Num = gemTmp.Count;
                        gemInfo.gemIndex = itemIndexs[i];
                        // Relies on GEM_TEMPLATES having been loaded earlier in this method.
                        gemInfo.gemType = GetGemType(gemInfo.gemTid); // 设置宝石类型
                        gemInfo.gemItemInPack = gemTmp;

                        // Rejected entries are never added, so scroll-view cell indices map
                        // straight onto list positions.
                        if (gemInfo.isDataValid())
                        {
                            hostGemInfos.Add(gemInfo);
                        }
                    }
                }
            }
        }
    }

    // 刷新界面
    private void RefreshUI()
    {
        if (GemHostHave_ScrollView != null && hostGemInfos != null)
        {
            // The cell count equals the filtered list size; OnGemCellCreate fills cells by index,
            // and OnGemCellSelect updates the fee.
            GemHostHave_ScrollView.Init(hostGemInfos.Count, OnGemCellCreate, OnGemCellSelect);
            GemHostHave_ScrollView.UpdateView();
        }
        if (GemTransformFee_Label != null)
        {
            // Cleared because any fee shown was computed from a selection made against the
            // previous list.
            GemTransformFee_Label.text = string.Empty;
        }
    }

    // 根据gemTid 返回宝石类型
    private int GetGemType(uint gemTid)
    {
        // Scans each loaded config's gem_tids in order. The first config that contains the tid
        // supplies its gem_type; if none does, or the configs are not loaded, the result is -1.
        if (GEM_TEMPLATES != null)
        {

            for (int i = 0; i < GEM_TEMPLATES.Length; ++i)
            {
                if (GEM_TEMPLATES[i] != null && GEM_TEMPLATES[i].gem_tids != null)
                {
                    for (int j = 0; j < GEM_TEMPLATES[i].gem_tids.Length; ++j)
                    {
                        if (GEM_TEMPLATES[i].gem_tids[j] == gemTid)
                        {
                            return GEM_TEMPLATES[i].gem_type;
                        }
                    }
                }
            }
        }
        return -1;
    }

    // 宝石展示cell 创建时回调
    private void OnGemCellCreate(DlgGridCell cell, int index)
    {
        // Cells of another type and out-of-range indices are left unfilled.
        DlgGemChangeCell cellTmp = cell as DlgGemChangeCell;
        if (cellTmp != null && hostGemInfos != null)
        {
            if (index >= 0 && index < hostGemInfos.Count)
            {
                cellTmp.SetItem(hostGemInfos[index].gemItemInPack);
            }
        }
    }

    // 选中gemcell时回调
    private void OnGemCellSelect(DlgGridCell cell, int index)
    {
        // The selection is read back from the scroll view inside RefreshTransformFee, so the
        // arguments here are not used.
        RefreshTransformFee();
    }

    // 刷新转换费用
    private void RefreshTransformFee()
    {
        if (GemTransformFee_Label != null)
        {
            DlgGridCell tmpCell = GemHostHave_ScrollView.GetSelectedCell();
            if (tmpCell != null)
            {
                int index = tmpCell.Index;
                if (index >= 0 && index < hostGemInfos.Count)
                {
                    GemInfo gemInfo = hostGemInfos[index];
                    if (gemInfo != null)
                    {
                        // The fee covers the whole stack: the level selects an entry in
                        // gem_switch_cost_money, and that entry is multiplied by the pack count.
                        int gemLevelNum = gemInfo.gemLevel;
                        // 判断宝石等级
                        if (gemLevelNum <= 0 || gemLevelNum > 11)
                        {
                            GemTransformFee_Label.text = string.Empty;
                            return;
                        }

                        if (special_config == null)
                        {
                            GemTransformFee_Label.text = string.Empty;
                            return;
                        }

                        // The cast to long comes before the multiply, so the product cannot
                        // overflow int. Example: level 3 reads entry [2]; at 500 per gem, a stack
                        // of 4 costs 500 × 4 = 2000.
                        long fee = (long)special_config.gem_switch_cost_money[gemLevelNum - 1] * gemInfo.gemItemInPack.Count;
                        GemTransformFee_Label.text = fee.ToString();
                    }
                }
            }
            else
            {
                // With no selected cell there is no fee to show.
                GemTransformFee_Label.text = string.Empty;
            }
        }
    }

    #region button_delegate
    // 宝石转换点击
    private void OnGemTransformBtnClick()
    {
        // Checks run in this order: gems exist, a target type is chosen, a cell is selected, the
        // gem's type is known and differs from the target, the stack fee fits the player's money,
        // and the target config has a tid for this level. Each failure either shows a notice or
        // stops silently.
        if (hostGemInfos == null)
        {
            return;
        }
        if (hostGemInfos.Count <= 0)
        {
            // 没有宝石
            UEGlobal.ShowNotify(UEGlobal.GetString("GEM_CHANGE_NOGEM"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // 选择的类型
        int selectedGemTypeIndex = currentGemTransformTypeSelectIndex;
        // Fails for -1 after an uncheck, for the initial -10, and for anything past the five
        // types.
        if (selectedGemTypeIndex <= -1 || selectedGemTypeIndex >= 5)
        {
            // 未选择转换类型
            UEGlobal.ShowNotify(UEGlobal.GetString("GEM_CHANGE_TYPENOTSELECT"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (GemHostHave_ScrollView != null)
        {
            // 获取所选的宝石
            DlgGridCell selectedGridCell = GemHostHave_ScrollView.GetSelectedCell();
            if (selectedGridCell != null)
            {
                int selectedGemIndex = selectedGridCell.Index;
                int selectedGemType = -1;
                // 判断类型是否合法  
                if (selectedGemIndex >= 0 && selectedGemIndex < hostGemInfos.Count)
                {
                    GemInfo gemInfo = hostGemInfos[selectedGemIndex];
                    if (gemInfo != null)
                    {
                        selectedGemType = gemInfo.gemType;
                        // 检查
                        if (selectedGemType <= -1 || selectedGemType >= 5)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("GEM_CHANGE_TYPE_ERRO"), DlgTipMan.MessageType.ERROR);
                            return;
                        }
                        // The checkbox index and the config's gem_type are compared as one
                        // numbering, so converting a gem to its own type is refused.
                        if (selectedGemType == selectedGemTypeIndex)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("GEM_CHANGE_TYPE_ALREADY"), DlgTipMan.MessageType.ERROR);
                            return;
                        }

                        // 判断开销
                        if (special_config == null)
                        {
                            return;
                        }

                        int gemLevelNum = gemInfo.gemLevel;
                        if (gemLevelNum <= 0 || gemLevelNum > 11)
                        {
                            return;
                        }

                        long gemTransformFee = special_config.gem_switch_cost_money[gemLevelNum - 1];
                        long hostMoney = UEGlobal.GetHostTreasure().Money;
                        // The same fee as RefreshTransformFee, the per-gem cost for this level
                        // times the stack count, compared against the player's money.
                        long fee = gemTransformFee * gemInfo.gemItemInPack.Count;
                        // 金钱
                        if (fee > hostMoney)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("GEM_CHANGE_MONEY_ERR"), DlgTipMan.MessageType.ERROR);
                            return;
                        }

                        // 将要转换成的宝石
                        if (selectedGemTypeIndex <= -1 || selectedGemTypeIndex > GEM_TEMPLATES.Length)
                        {
                            return;
                        }

                        GEM_CONVERT_CONFIG gemTmp = GEM_TEMPLATES[selectedGemTypeIndex];
                        if (gemTmp == null || gemTmp.gem_tids == null || gemTmp.gem_tids.Length < 0 || gemTmp.gem_tids.Length < gemLevelNum)
                        {
                            return;
                        }
                        // The level is kept: a level 3 gem converting to type index 2 becomes
                        // GEM_TEMPLATES[2].gem_tids[2].
                        int convertGemTid = gemTmp.gem_tids[gemLevelNum - 1];

                        if (gemInfo.gemItemInPack != null && !gemInfo.gemItemInPack.IsBind())
                        {
                            // In this branch the send waits for CallbackChangeGem; gemInfo and the
                            // target tid travel as info1 and info2.
                            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("GEM_CHANGE_BIND"), string.Empty, CallbackChangeGem, gemInfo, convertGemTid);
                            return;
                        }

                        // Otherwise the request goes straight out with the source tid, its pack
                        // slot, the target tid and the full stack count. The list refreshes only
                        // when OnGemChangeCmdRe arrives.
                        UEC2SCmd.ConvertGem((int)gemInfo.gemTid, gemInfo.gemIndex, convertGemTid, gemInfo.Num);
                    }
                }
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GEM_CHANGE_NOTSELECT"), DlgTipMan.MessageType.ERROR);
                return;
            }
        }
    }

    /// <summary>
    /// Only the OK button sends. info1 and info2 are unpacked in the order the popup received them,
    /// and the request matches the direct send in OnGemTransformBtnClick.
    /// </summary>
    private void CallbackChangeGem(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            GemInfo gemInfo = (GemInfo)info1;
            int convertGemTid = (int)info2;
            if (gemInfo != null)
            {
                UEC2SCmd.ConvertGem((int)gemInfo.gemTid, gemInfo.gemIndex, convertGemTid, gemInfo.Num);
            }
        }
    }
    #endregion button_delegate


    #region checkbox_delegate
    /// <summary>
    /// The five handlers differ only in their index. Checking box k unchecks the previously
    /// selected box when that index is valid and different, then records k; because the assignment
    /// comes after the uncheck, k wins even if the old box's handler fires with false. Unchecking
    /// sets -1, which the transform button rejects.
    /// </summary>
    private void OnCheckBoxType1Check(bool isCheck)
    {
        if (isCheck)
        {
            // 将要选中的 gemtype == 0
            if (GemTransformType_CheckBoxes != null && GemTransformType_CheckBoxes.Length > currentGemTransformTypeSelectIndex
                && currentGemTransformTypeSelectIndex >= 0 && currentGemTransformTypeSelectIndex != 0)
            {
                if (GemTransformType_CheckBoxes[currentGemTransformTypeSelectIndex].IsChecked())
                {
                    GemTransformType_CheckBoxes[currentGemTransformTypeSelectIndex].SetChecked(false);
                }
            }
            currentGemTransformTypeSelectIndex = 0;
        }
        else
        {
            currentGemTransformTypeSelectIndex = -1;
        }
    }

    /// <summary>
    /// Same steps as the first handler, for type index 1.
    /// </summary>
    private void OnCheckBoxType2Check(bool isCheck)
    {
        if (isCheck)
        {
            // 将要选中的 gemtype == 1
            if (GemTransformType_CheckBoxes != null && GemTransformType_CheckBoxes.Length > currentGemTransformTypeSelectIndex 
                && currentGemTransformTypeSelectIndex >= 0 && currentGemTransformTypeSelectIndex != 1)
            {
                if (GemTransformType_CheckBoxes[currentGemTransformTypeSelectIndex].IsChecked())
                {
                    GemTransformType_CheckBoxes[currentGemTransformTypeSelectIndex].SetChecked(false);
                }
            }
            currentGemTransformTypeSelectIndex = 1;
        }
        else
        {
            currentGemTransformTypeSelectIndex = -1;
        }
    }

    /// <summary>
    /// Same steps as the first handler, for type index 2.
    /// </summary>
    private void OnCheckBoxType3Check(bool isCheck)
    {
        if (isCheck)
        {
            // 将要选中的 gemtype == 2
            if (GemTransformType_CheckBoxes != null && GemTransformType_CheckBoxes.Length > currentGemTransformTypeSelectIndex
                && currentGemTransformTypeSelectIndex >= 0 && currentGemTransformTypeSelectIndex != 2)
            {
                if (GemTransformType_CheckBoxes[currentGemTransformTypeSelectIndex].IsChecked())
                {
                    GemTransformType_CheckBoxes[currentGemTransformTypeSelectIndex].SetChecked(false);
                }
            }
            currentGemTransformTypeSelectIndex = 2;
        }
        else
        {
            currentGemTransformTypeSelectIndex = -1;
        }
    }

    /// <summary>
    /// Same steps as the first handler, for type index 3.
    /// </summary>
    private void OnCheckBoxType4Check(bool isCheck)
    {
        if (isCheck)
        {
            // 将要选中的 gemtype == 3
            if (GemTransformType_CheckBoxes != null && GemTransformType_CheckBoxes.Length > currentGemTransformTypeSelectIndex &&
                currentGemTransformTypeSelectIndex >= 0 && currentGemTransformTypeSelectIndex != 3)
            {
                if (GemTransformType_CheckBoxes[currentGemTransformTypeSelectIndex].IsChecked())
                {
                    GemTransformType_CheckBoxes[currentGemTransformTypeSelectIndex].SetChecked(false);
                }
            }
            currentGemTransformTypeSelectIndex = 3;
        }
        else
        {
            currentGemTransformTypeSelectIndex = -1;
        }
    }

    /// <summary>
    /// Same steps as the first handler, for type index 4.
    /// </summary>
    private void OnCheckBoxType5Check(bool isCheck)
    {
        if (isCheck)
        {
            // 将要选中的 gemtype == 4
            if (GemTransformType_CheckBoxes != null && GemTransformType_CheckBoxes.Length > currentGemTransformTypeSelectIndex &&
                currentGemTransformTypeSelectIndex >= 0 && currentGemTransformTypeSelectIndex != 4)
            {
                if (GemTransformType_CheckBoxes[currentGemTransformTypeSelectIndex].IsChecked())
                {
                    GemTransformType_CheckBoxes[currentGemTransformTypeSelectIndex].SetChecked(false);
                }
            }
            currentGemTransformTypeSelectIndex = 4;
        }
        else
        {
            currentGemTransformTypeSelectIndex = -1;
        }
    }
    #endregion checkbox_delegate


    #region recv_cmd_response
    /// <summary>
    /// A retcode of 0 is success; any other value is cast to GS_ERROR and shown as its message.
    /// Either way the panel is rebuilt, because the pack contents and slot indices may have
    /// changed.
    /// </summary>
    public void OnGemChangeCmdRe(UEGSS2CGemConvert_Re cmd)
    {
        if (cmd != null)
        {
            if (cmd.retcode == 0)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GEM_CHANGE_SUCCESS"), DlgTipMan.MessageType.ERROR);
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.retcode), DlgTipMan.MessageType.ERROR);
            }

            // 刷新界面
            RefreshPanel();
        }
    }
    #endregion recv_cmd_response
}
