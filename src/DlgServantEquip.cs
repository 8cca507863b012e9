/*
 * Drives a panel for managing one servant's equipment slots: a slot grid on the left, and a right
 * side with three states (info, equip detail, bag) that ChangePanelState switches between.
 * UpdateView takes a servant item, clears the selection and the bless and protect choices, then
 * rebuilds the grid. Picking an empty slot opens the bag state; picking a filled slot opens the
 * equip detail state. Upgrade, inlay and unlay requests go to the server through
 * UEC2SCmd.ServantEquipOp, and UpgradeRe, InlayRe and UnlayRe handle the replies by refreshing the
 * views. The selected slot index, the selected equip and the bless and protect flags and count are
 * shared state; SetBlessItemNum clamps the count and keeps the flag, label and success ratio in
 * step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//神兵装备
public class DlgServantEquip : DlgPanel
{
    /// <summary>
    /// The three right-hand states. ShowView makes exactly one of NormalNode, EquipNode or BagNode
    /// visible, matching INFO, EQUIP and BAG in that order.
    /// </summary>
    public enum PanelState
    {
        INFO,   // 基础界面
        EQUIP,  // 装备详情界面
        BAG,    // 背包界面
    }

    [DlgDataBinding("ServantCell")]    [HelpAttribute("神兵Cell")]    public DlgServantCell ServantCell;     
    [DlgDataBinding("ServantEquipView")][HelpAttribute("装备列表GridView")]    public DlgSimpleGridView ServantEquipView;     
    [DlgDataBinding("NormalNode")]    [HelpAttribute("基础界面Node")]    public DlgContainer NormalNode;   
    [DlgDataBinding("EquipNode")]     [HelpAttribute("装备界面Node")]    public DlgContainer EquipNode;    
    [DlgDataBinding("BagNode")]       [HelpAttribute("背包界面Node")]    public DlgContainer BagNode;      
    [DlgDataBinding("BackToInfoBtn")] [HelpAttribute("装备界面返回按钮")]    public DlgButton BackToInfoBtn;   

    [DlgDataBinding("NoSkillNode")]   [HelpAttribute("无神兵技Node")]    public DlgContainer NoSkillNode;  
    [DlgDataBinding("SkillNode")]     [HelpAttribute("神兵技Node")]    public DlgContainer SkillNode;    
    [DlgDataBinding("SkillName")]     [HelpAttribute("神兵技名字Label")]    public UILabel SkillName;         
    [DlgDataBinding("SkillDesc")]     [HelpAttribute("神兵技描述Label")]    public UILabel SkillDesc;         
    [DlgDataBinding("CantAssistNode")][HelpAttribute("不能出战Node")]    public DlgContainer CantAssistNode;
    [DlgDataBinding("AssistParamView")][HelpAttribute("出战加成Grid")]    public DlgGridView AssistParamView;

    [DlgDataBinding("ServantEquip")]  [HelpAttribute("装备")]     public DlgInventoryItem ServantEquip; 
    [DlgDataBinding("ServantEquipBtn")][HelpAttribute("装备按钮")]     public DlgButton ServantEquipBtn; 
    [DlgDataBinding("SuitView")]      [HelpAttribute("套装Grid")]     public DlgGridView SuitView;

    [DlgDataBinding("NowLevelInfoView")][HelpAttribute("当前信息ScrollView")]    public DlgScrollView NowLevelInfoView;
    [DlgDataBinding("NowLevelPower")] [HelpAttribute("当前装备战力Label")]    public UILabel NowLevelPower;    
    [DlgDataBinding("NowLevelDesc")]  [HelpAttribute("当前装备属性描述Label")]    public UILabel NowLevelDesc;     
    [DlgDataBinding("NextLevelInfoView")][HelpAttribute("下级信息ScrollView")]    public DlgScrollView NextLevelInfoView;
    [DlgDataBinding("NextLevelPropNode")][HelpAttribute("下级装备属性Node")]    public DlgContainer NextLevelPropNode;
    [DlgDataBinding("MaxLevelPropNode")][HelpAttribute("最高级装备属性Node")]    public DlgContainer MaxLevelPropNode;
    [DlgDataBinding("NextLevelPower")][HelpAttribute("下级装备战力Label")]    public UILabel NextLevelPower;   
    [DlgDataBinding("NextLevelDesc")][HelpAttribute("下级装备属性描述Label")]    public UILabel NextLevelDesc;    
    [DlgDataBinding("UpgradeRatio")]  [HelpAttribute("强化比率Label")]    public UILabel UpgradeRatio;     
    [DlgDataBinding("FailurePenalty")][HelpAttribute("失败惩罚Label")]    public UILabel FailurePenalty;   
    [DlgDataBinding("UpgradeNode")]   [HelpAttribute("强化Node")]    public DlgContainer UpgradeNode;  
    [DlgDataBinding("MaxLevelNode")]  [HelpAttribute("最大等级Node")]    public DlgContainer MaxLevelNode; 

    [DlgDataBinding("UpgradeBtn")]    [HelpAttribute("强化按钮")]    public DlgButton UpgradeBtn;      
    [DlgDataBinding("UpgradeMaterialItem")][HelpAttribute("强化材料")]    public DlgInventoryItem UpgradeMaterialItem;
    [DlgDataBinding("UpgradeMaterialBtn")][HelpAttribute("强化材料按钮")]    public DlgButton UpgradeMaterialBtn;
    [DlgDataBinding("UpgradeMaterialNum")][HelpAttribute("强化材料数量")]    public UILabel UpgradeMaterialNum;
    [DlgDataBinding("InfoDecomposeBtn")][HelpAttribute("分解按钮")]    public DlgButton InfoDecomposeBtn;
    [DlgDataBinding("DecomposeBtn")]  [HelpAttribute("分解按钮")]    public DlgButton DecomposeBtn;   
    [DlgDataBinding("BlessCheckBox")] [HelpAttribute("祝福CheckBox")]    public DlgCheckBox BlessCheckBox; 
    [DlgDataBinding("ProtectCheckBox")][HelpAttribute("保护CheckBox")]    public DlgCheckBox ProtectCheckBox;
    [DlgDataBinding("BlessItem")]     [HelpAttribute("祝福")]    public DlgInventoryItem BlessItem;    
    [DlgDataBinding("ProtectItem")]   [HelpAttribute("保护")]    public DlgInventoryItem ProtectItem;  
    [DlgDataBinding("BlessItemBtn")]  [HelpAttribute("祝福按钮")]    public DlgButton BlessItemBtn;   
    [DlgDataBinding("ProtectItemBtn")][HelpAttribute("保护按钮")]    public DlgButton ProtectItemBtn;  
    [DlgDataBinding("BlessGeneralBuy")][HelpAttribute("祝福通用购买")]    public DlgButton BlessGeneralBuy;
    [DlgDataBinding("ProtectGeneralBuy")][HelpAttribute("保护通用购买")]    public DlgButton ProtectGeneralBuy;
    [DlgDataBinding("BlessItemSubBtn")][HelpAttribute("祝福物品减按钮")]    public DlgButton BlessItemSubBtn;
    [DlgDataBinding("BlessItemAddBtn")][HelpAttribute("祝福物品加按钮")]    public DlgButton BlessItemAddBtn;
    [DlgDataBinding("BlessItemLabel")][HelpAttribute("祝福物品Label")]    public UILabel BlessItemLabel;    
    [DlgDataBinding("ProtectItemLabel")][HelpAttribute("保护物品Label")]    public UILabel ProtectItemLabel;  

    [DlgDataBinding("BagEquipView")]  [HelpAttribute("背包装备列表GridView")]    public DlgScrollView BagEquipView;
    [DlgDataBinding("SuitBg")]        [HelpAttribute("套装背景贴图")]    public UITexture SuitBg;          
    [DlgDataBinding("GetServantEquipBtn")][HelpAttribute("获取神兵属性按钮")]    public DlgButton GetServantEquipBtn;
    /// <summary>
    /// Item template id shown in a hover by GetServantEquipBtn. RefreshBagView shows that button
    /// only when the bag has no selectable equipment for the chosen slot.
    /// </summary>
    [DlgDataBinding("GetServantEquipTid")][HelpAttribute("获取神兵属性按钮需要查看的物品ID")]   public UInt32 GetServantEquipTid = 4510;

    [DlgDataBinding("TweenItem")]     [HelpAttribute("动画装备")]    public DlgInventoryItem TweenItem;        
    [DlgDataBinding("TweenTransform")][HelpAttribute("动画")]    public TweenTransform TweenTransform;     

    /// <summary>
    /// -1 means no slot is selected. ChangePanelState(INFO) resets it to -1. While it holds a slot
    /// index, it is also the slot that UpgradeRe and InlayRe compare against, and the value
    /// RefreshBagView casts to a ServantEquipMask.
    /// </summary>
    private int mCurSelectEquipIndex = -1;  //当前选择装备下标
    /// <summary>
    /// The servant whose slots are shown. UpdateView sets it. The server reply handlers call GetID
    /// on it without a null check, so they rely on UpdateView having run with a non-null item.
    /// </summary>
    private UEHostServant.ServantItem mServantItem; //神装
    /// <summary>
    /// Equipment in the selected slot. It is null when no slot is selected or the slot is empty.
    /// Most refresh and ratio methods return early or return zero while it is null.
    /// </summary>
    private UEIvtrServantEquip mCurSelectEquip; //当前选择装备

    /// <summary>
    /// Default background for SuitBg. RefreshLeftView replaces it only when every slot holds
    /// equipment of one shared suit.
    /// </summary>
    private string mSuitBgPath = "Interface&Atlas&Textures&Texture_BG&Main_MLZB00_Tongyong"; //套装背景图
    /// <summary>
    /// Remembers the last requested path, so that RefreshLeftView reloads the texture only when the
    /// path changes.
    /// </summary>
    private DlgPanel.LoadTexture mLoadTexture = new DlgPanel.LoadTexture(); //贴图加载
    private List<UEHostServant.AssistParam> mAssistParamList;   //出战加成属性

    /// <summary>
    /// Fixed row count for AssistParamView. OnCreateAssistParamCell maps row index i to addon type
    /// i + 1, so rows cover types 1 to 4.
    /// </summary>
    private int mAssistParamCount = 4;  //出战加成属性个数
    /// <summary>
    /// Bless items to spend on the next upgrade. Only SetBlessItemNum writes it, and the value is
    /// clamped to both the full-ratio count and the owned count.
    /// </summary>
    private int mCurUseBlessItemNum;    //当前使用祝福物品数量
    /// <summary>
    /// Kept equal to whether mCurUseBlessItemNum is above zero: SetBlessItemNum switches it on or
    /// off to match the count.
    /// </summary>
    private bool mIsUseBlessItem;       //是否使用祝福物品
    private bool mIsUseProtectItem;     //是否使用保护物品

    /// <summary>
    /// Number of slots holding equipment of the selected equipment's suit, counting the selected
    /// one. RefreshAddonView computes it; OnCreateSuitCell compares it against each suit bonus's
    /// requirement.
    /// </summary>
    private int mEquipSuitNum;  //装备套装激活个数

    /// <summary>
    /// Display-only item instances with a count of 1, built from config ids in RefreshMaterialView.
    /// They feed the BlessItem and ProtectItem icons and the hovers.
    /// </summary>
    private UEIvtrItem mBlessItem;      //祝福物品
    private UEIvtrItem mProtectItem;    //保护物品

    /// <summary>
    /// Bag entries that can go into the selected slot, rebuilt by RefreshBagView. Cell callbacks
    /// and InlayRe index into it.
    /// </summary>
    private List<UEHostServant.ServantEquipSelectInfo> mSelectInfos;    //可选神兵装备列表

    /// <summary>
    /// UI effect played on the slot cell after a successful upgrade in UpgradeRe.
    /// </summary>
    private string mEffectPath = "UI_DianJin_Jin_BaoGuang";  //特效路径

    /// <summary>
    /// Created at the end of OnInit with a period of 300. Tick feeds it elapsed milliseconds and
    /// runs CheckRedPoint each time it fills.
    /// </summary>
    private UECounter mTickCounter; //Tick计数器
    public override void OnInit()
    {
        base.OnInit();
        // Refreshes the summon slot dialog and asks it to select its first servant before this
        // panel wires its own callbacks.
        UpdateSummonView();

        // Each binding is optional, so every callback is registered only when its widget is
        // present.
        if (BlessCheckBox != null)
        {
            BlessCheckBox.SetOnCheckCallback(OnCheckBless);
        }

        if (ProtectCheckBox != null)
        {
            ProtectCheckBox.SetOnCheckCallback(OnCheckProtect);
        }

        if (BlessItemAddBtn != null)
        {
            BlessItemAddBtn.SetOnClickCallback(OnClickBlessItemAdd);
            // A long press jumps straight to the largest usable bless count, while a click adds
            // one.
            BlessItemAddBtn.SetOnLongPressCallback(OnLongPressBlessItemAdd);
        }

        if (BlessItemSubBtn != null)
        {
            BlessItemSubBtn.SetOnClickCallback(OnClickBlessItemSub);
        }

        if(BackToInfoBtn != null)
        {
            BackToInfoBtn.SetOnClickCallback(OnClickBackToInfo);
        }

        if(UpgradeBtn != null)
        {
            UpgradeBtn.SetOnClickCallback(OnClickUpgrade);
        }

        if(InfoDecomposeBtn != null)
        {
            // The info-state button and the equip-state button both open the same decompose
            // dialog.
            InfoDecomposeBtn.SetOnClickCallback(OnClickDecompose);
        }

        if(DecomposeBtn != null)
        {
            DecomposeBtn.SetOnClickCallback(OnClickDecompose);
        }

        if(BlessGeneralBuy != null)
        {
            BlessGeneralBuy.SetOnClickCallback(OnClickBlessGeneralBuy);
        }

        if(ProtectGeneralBuy != null)
        {
            ProtectGeneralBuy.SetOnClickCallback(OnClickProtectGeneralBuy);
        }

        if(BlessItemBtn != null)
        {
            BlessItemBtn.SetOnClickCallback(OnClickBlessItemBtn);
        }

        if(ProtectItemBtn != null)
        {
            ProtectItemBtn.SetOnClickCallback(OnClickProtectItemBtn);
        }

        if(UpgradeMaterialBtn != null)
        {
            UpgradeMaterialBtn.SetOnClickCallback(OnClickUpgradeItemBtn);
        }

        if(ServantEquipBtn != null)
        {
            ServantEquipBtn.SetOnClickCallback(OnClickServantEquipBtn);
        }

        if (GetServantEquipBtn != null)
        {
            GetServantEquipBtn.SetOnClickCallback(OnClickGetServantEquipBtn);
        }

        this.mTickCounter = new UECounter();
        // Created after all callbacks are wired. Tick checks it for null, so any tick before this
        // line skips the red-point check.
        this.mTickCounter.period = 300;
    }

    void OnCheckBless(bool isCheck)
    {
        // Checking asks for the largest usable count; unchecking sets zero. If no bless items are
        // owned, the largest count is 0, and SetBlessItemNum sets the flag back to false. The
        // final refresh then shows the box unchecked again.
        mIsUseBlessItem = isCheck;

        if(mIsUseBlessItem)
        {
            int maxBlessNum = GetMaxBlessItemNum();
            SetBlessItemNum(maxBlessNum);
        }
        else
        {
            SetBlessItemNum(0);
        }

        RefreshBlessCheckBox();
    }

    void OnCheckProtect(bool isCheck)
    {
        // The early returns below leave mIsUseProtectItem unchanged and skip
        // RefreshProtectCheckBox.
        if (mCurSelectEquip == null)
        {
            return;
        }

        // Equipment with no failure penalty has nothing to protect. Trying to check the box only
        // shows a notice, the stored flag stays as it was, and the refresh at the end redraws the
        // box from that flag.
        if (!mCurSelectEquip.HaveFailurePenalty() && isCheck)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EQUIP_NO_FAILURE_PENALTY"), DlgTipMan.MessageType.ERROR);
        }
        else if (isCheck)
        {
            if (UEGlobal.GetHostPackSet() == null)
            {
                return;
            }

            SERVANT_EQUIP_UPGRADE_CONFIG config = mCurSelectEquip.GetUpgradeConfig();
            if(config == null)
            {
                return;
            }

            SERVANT_EQUIP_UPGRADE_CONFIG.UpgradeInfo info = mCurSelectEquip.GetCurUpgradeInfo();
            if(info == null)
            {
                return;
            }

            // Protection turns on only if the pack holds at least the count this level needs.
            // Example: needing 2 while owning 1 shows the not-enough notice and keeps the flag
            // false.
            int cnt = UEGlobal.GetHostPackSet().GetItemNum(config.protect_item_id);
            if(info.protect_item_num <= cnt)
            {
                mIsUseProtectItem = true;
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EQUIP_NOT_ENOUGH_PROTECT_ITEM"), DlgTipMan.MessageType.ERROR);
                mIsUseProtectItem = false;
            }
        }
        else
        {
            mIsUseProtectItem = false;
        }

        RefreshProtectCheckBox();
    }

    void OnClickBlessItemAdd()
    {
        // The true argument makes SetBlessItemNum show one notice when the request goes past a
        // limit; the clamp then keeps the old value.
        SetBlessItemNum(mCurUseBlessItemNum + 1, true);
    }

    void OnLongPressBlessItemAdd()
    {
        int maxBlessNum = GetMaxBlessItemNum();
        SetBlessItemNum(maxBlessNum);
    }

    void OnClickBlessItemSub()
    {
        // Going below zero is clamped back to 0 without a notice, because no notice checks the
        // lower bound.
        SetBlessItemNum(mCurUseBlessItemNum - 1, true);
    }

    void OnClickBackToInfo()
    {
        ChangePanelState(PanelState.INFO);
    }

    void OnClickUpgrade()
    {
        if (mServantItem == null)
        {
            return;
        }

        // Nothing is sent unless the servant item reports that this slot can be upgraded. The
        // result arrives later in UpgradeRe.
        if (!mServantItem.CheckCanUpgradeEquip(mCurSelectEquipIndex, true))
        {
            return;
        }

        // Sends the selected slot, the protect flag and the bless count as they stand at the time
        // of the click. The pack index argument is 0 for an upgrade.
        UEC2SCmd.ServantEquipOp(UEServantDef.SERVANT_OP_TYPE.UPGRADE, (int)mServantItem.GetID(), (int)mCurSelectEquipIndex, 0, mIsUseProtectItem, mCurUseBlessItemNum);
    }

    void OnClickDecompose()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgServantEquipDecompose>();
    }

    void OnClickBlessGeneralBuy()
    {
        if(mCurSelectEquip == null)
        {
            return;
        }

        SERVANT_EQUIP_UPGRADE_BLESS_CONFIG config = mCurSelectEquip.GetUpgradeBlessConfig();
        if(config == null)
        {
            return;
        }

        DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>();
        if(dlg != null)
        {
            dlg.InitData(config.bless_item_id, -1);
        }
    }

    void OnClickProtectGeneralBuy()
    {
        if (mCurSelectEquip == null)
        {
            return;
        }

        SERVANT_EQUIP_UPGRADE_CONFIG config = mCurSelectEquip.GetUpgradeConfig();
        if (config == null)
        {
            return;
        }

        DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>();
        if (dlg != null)
        {
            dlg.InitData(config.protect_item_id, -1);
        }
    }

    void OnClickBlessItemBtn()
    {
        // mBlessItem and mProtectItem are set only by RefreshMaterialView, so these hovers show
        // whatever that method last built.
        UIUtility.ShowIvtrItemHover(mBlessItem, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID, -1);
    }

    void OnClickProtectItemBtn()
    {
        UIUtility.ShowIvtrItemHover(mProtectItem, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID, -1);
    }

    void OnClickUpgradeItemBtn()
    {
        if(mCurSelectEquip == null)
        {
            return;
        }

        SERVANT_EQUIP_UPGRADE_CONFIG config = mCurSelectEquip.GetUpgradeConfig();
        if(config == null)
        {
            return;
        }

        // Shows the upgrade material by template id from the current level's upgrade config.
        UIUtility.ShowIvtrItemHover(config.upgrade_item_id, DlgEquipHover.From.Other);
    }

    void OnClickServantEquipBtn()
    {
        if(mCurSelectEquip == null)
        {
            return;
        }

        DlgServantEquipHover dlg = UEGlobal.GetUIMan().OpenDialog<DlgServantEquipHover>();
        if (dlg != null)
        {
            // Opens the equipment hover for the selected slot and passes the servant id along with
            // it.
            dlg.Init(mCurSelectEquip, DlgServantEquipHover.From.Other, -1, mServantItem.GetID());
        }
    }

    void OnClickGetServantEquipBtn()
    {
        BelraVex.UELogMan.LogError("1111111111");
        UIUtility.ShowIvtrItemHover(GetServantEquipTid, DlgEquipHover.From.Other);
    }

    //更新右侧信息
    public void UpdateView(UEHostServant.ServantItem item)
    {
        // The selection is cleared before the null check, so a null item leaves the panel with no
        // selection and its other views unchanged.
        mServantItem = item;
        mCurSelectEquipIndex = -1;
        mCurSelectEquip = null;

        if (mServantItem == null)
        {
            return;
        }

        // Hides any inlay tween still showing from the previous servant.
        if(TweenTransform != null)
        {
            TweenTransform.gameObject.SetActive(false);
        }

        // Bless and protect choices do not carry over between servants.
        mIsUseBlessItem = false;
        RefreshBlessCheckBox();
        mIsUseProtectItem = false;
        RefreshProtectCheckBox();

        RefreshServantCell();
        RefreshLeftView();

        //默认显示基础界面
        ChangePanelState(PanelState.INFO);
        CheckRedPoint();
    }

    void RefreshServantCell()
    {
        if(ServantCell != null)
        {
            ServantCell.Init(mServantItem, false);
        }
    }

    void RefreshLeftView(int selectIndex = -1)
    {
        if(ServantEquipView != null)
        {
            // Re-initialises the slot grid on every call. selectIndex passes the slot to keep
            // selected, and -1 selects none.
            ServantEquipView.Init(OnCreateEquipCell, OnSelectEquipCell);
            ServantEquipView.UpdateView(selectIndex);
            ServantEquipView.SetOnLongPressCallback(OnLongPressEquipCell);

        }

        string path = mSuitBgPath;
        // Slot 0's suit is the reference. Only if every slot holds equipment with that suit id
        // does the background switch to the suit's own texture. Example: 4 slots with 3 matching
        // give count 3, which is not 4, so the default stays.
        if (mServantItem.Equips[0] != null)
        {
            UInt32 suitId = mServantItem.Equips[0].SuitId;
            int sameSuitCount = 0;
            for (int i = 0; i < mServantItem.Equips.Length; ++i)
            {
                if(mServantItem.Equips[i] != null && mServantItem.Equips[i].SuitId == suitId)
                {
                    sameSuitCount += 1;
                }
            }
            if (sameSuitCount == mServantItem.Equips.Length)
            {
                SERVANT_EQUIP_SUIT_CONFIG config = UEDataUtil.GetServantEquipSuitConfig(suitId);
                if (config != null)
                {
                    if(UEGlobal.GetDataMan() != null)
                    {
                        path = UEGlobal.GetDataMan().GetPathByID(config.suit_active_bg_path);
                    }
                }
            }
        }

        // Skips reloading when the chosen path equals the one already requested.
        if(mLoadTexture.Path != path)
        {
            mLoadTexture.Path = path;
            mLoadTexture.TargetTexture = SuitBg;
            mLoadTexture.Load();
        }
    }

    void OnCreateEquipCell(DlgGridCell cell, int index)
    {
        DlgServantEquipCell servantEquipCell = cell as DlgServantEquipCell;
        if (servantEquipCell != null)
        {
            // Without an initial assist skill, every slot cell is locked and shows no equipment.
            // OnSelectEquipCell then rejects taps on them.
            if (mServantItem.GetInitAssistSkill() == null)
            {
                servantEquipCell.SetLock();
            }
            else
            {
                servantEquipCell.SetItem(mServantItem.Equips[index], index);
                // Each filled cell calls UnlayHandler with its slot to send an unlay request.
                servantEquipCell.SetUnlayHandler(UnlayHandler);
            }
        }
    }

    void OnSelectEquipCell(DlgGridCell cell, int index)
    {
        DlgServantEquipCell servantEquipCell = cell as DlgServantEquipCell;
        if (servantEquipCell == null)
        {
            return;
        }

        if(servantEquipCell.GetLock())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EQUIP_CANT_EQUIP"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // The tapped index becomes the selected slot even when the slot is empty. RefreshBagView
        // uses it to filter bag equipment, and OnSelectBagEquipCell uses it as the target slot.
        this.mCurSelectEquipIndex = index;
        if(mServantItem != null && index < mServantItem.Equips.Length)
        {
            this.mCurSelectEquip = mServantItem.Equips[index];
        }
        else
        {
            this.mCurSelectEquip = null;
            this.ChangePanelState(PanelState.INFO);
        }

        // An empty slot opens the bag so that something can be inlaid; a filled slot opens its
        // upgrade details.
        if (mCurSelectEquip == null)//装备信息为空，打开背包界面
        {
            ChangePanelState(PanelState.BAG);
        }
        else//装备信息不为空，打开装备界面
        {
            ChangePanelState(PanelState.EQUIP);
        }
    }

    void OnLongPressEquipCell(DlgGridCell cell, int index)
    {
        if(mServantItem == null)
        {
            return;
        }

        if(mServantItem.Equips == null)
        {
            return;
        }

        // A long press on an empty slot does nothing; a long press on a filled slot opens its
        // hover.
        if(mServantItem.Equips[index] == null)
        {
            return;
        }

        DlgServantEquipHover serHover = UEGlobal.GetUIMan().OpenDialog<DlgServantEquipHover>();
        if (serHover != null)
        {
            serHover.Init(mServantItem.Equips[index], DlgServantEquipHover.From.Other, -1, mServantItem.GetID());
        }
    }

    //卸下神兵装备
    void UnlayHandler(int slot)
    {
        // Only sends the request. UnlayRe performs the refresh when the server replies.
        UEC2SCmd.ServantEquipOp(UEServantDef.SERVANT_OP_TYPE.UNLAY, (int)mServantItem.GetID(), slot, 0, false, 0);
    }

    //改变界面状态
    public void ChangePanelState(PanelState state)
    {
        // Node visibility changes first, then the state's content is filled. INFO also clears the
        // selection, so later server replies for any slot fail the equipMask check in UpgradeRe
        // and InlayRe.
        ShowView(state);

        switch(state)
        {
            case PanelState.INFO:
                this.mCurSelectEquipIndex = -1;
                this.mCurSelectEquip = null;
                RefreshNormalView();
                break;
            case PanelState.EQUIP:
                RefreshEquipView();
                break;
            case PanelState.BAG:
                RefreshBagView();
                break;
        }
    }

    void ShowView(PanelState state)
    {
        if (NormalNode != null)
        {
            NormalNode.Show(state == PanelState.INFO);
        }

        if (EquipNode != null)
        {
            EquipNode.Show(state == PanelState.EQUIP);
        }

        if (BagNode != null)
        {
            BagNode.Show(state == PanelState.BAG);
        }
    }

    void RefreshNormalView()
    {
        if (mServantItem == null)
        {
            return;
        }

        // The assist skill decides between the skill block and the no-skill block. The model,
        // skill text and assist parameters are filled only when the skill exists.
        bool hasAssistSkill = mServantItem.GetInitAssistSkill() != null;

        if (NoSkillNode != null)
        {
            NoSkillNode.Show(!hasAssistSkill);
        }

        if (SkillNode != null)
        {
            SkillNode.Show(hasAssistSkill);
        }

        if (hasAssistSkill)
        {
            DlgDemoNPC demoNpc = this.GetDialog<DlgDemoNPC>();
            if (demoNpc != null)
            {
                List<UIDataServantItem> lstSer = UIDataUtil.GetLstServantItem();
                // Finds this servant's vertical model offset by template id. If no entry matches,
                // the offset is left as it was.
                for (int k = 0; k < lstSer.Count; k++)
                {
                    if (lstSer[k].tid == mServantItem.BaseConf.id)
                    {
                        demoNpc.SetOffset(new Vector3(0, lstSer[k].yOffset, 0));
                        break;
                    }
                }

                // The model loads only when UI model loading is allowed for this NPC view; the
                // offset above is applied either way.
                if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.NPC_SERVANT_INFO))
                {
                    demoNpc.LoadDemoNpc(mServantItem.BaseConf.model_path);
                    demoNpc.SetScale(mServantItem.BaseConf.model_scale);
                }
            }

            string skillDesc = string.Empty;
            string badgeCost;
            string skillName = string.Empty;
            // The name and description stay empty when no host servant or assist skill exists. The
            // cost output is not used.
            if (UEGlobal.GetHostServant() != null)
            {
                UEHostServant.SERVANT_SKILL skill = UEGlobal.GetHostServant().GetServantAssistSkill(mServantItem.GetID());
                if (skill != null)
                {
                    UEServantUitl.GetDesc((int)skill.SkillID, skill.GetSkillLevel(), out skillDesc, out badgeCost, out skillName);
                }
            }
            if (SkillName != null)
            {
                SkillName.text = skillName;
            }

            if (SkillDesc != null)
            {
                SkillDesc.text = skillDesc;
            }

            if (CantAssistNode != null)
            {
                CantAssistNode.Show(!mServantItem.CanAssist());
            }

            if (AssistParamView != null)
            {
                AssistParamView.Show(mServantItem.CanAssist());
                // Assist parameters are fetched and drawn only when the servant can assist.
                // Otherwise the grid is hidden and CantAssistNode is shown.
                if (mServantItem.CanAssist())
                {
                    mAssistParamList = mServantItem.GetAssistParam();
                    AssistParamView.Init(mAssistParamCount, OnCreateAssistParamCell);
                    AssistParamView.UpdateView();
                }
            }
        }
    }

    void OnCreateAssistParamCell(DlgGridCell cell, int index)
    {
        UILabel desc = cell.GetCellComponent<UILabel>(0);
        if (desc != null)
        {
            // Starts with an empty addon of the row's type. If the servant has no parameter of
            // that type, the row shows that default addon's description instead of being left
            // blank.
            UEIvtrServantEquip.ServantAddon addon = new UEIvtrServantEquip.ServantAddon();
            addon.Type = index + 1;
            for (int k = 0; k < mAssistParamList.Count; k++)
            {
                if ((int)(mAssistParamList[k].ParamType) == addon.Type)
                {
                    addon = mAssistParamList[k].Addon;
                    break;
                }
            }
            desc.text = addon.GetDesc();
        }
    }

    void RefreshEquipView()
    {
        if(mCurSelectEquip == null)
        {
            return;
        }

        if(ServantEquip != null)
        {
            ServantEquip.SetItem(mCurSelectEquip);
        }

        // Addon text must be built before the materials. RefreshMaterialView then recomputes the
        // bless count and upgrade ratio for the new selection.
        RefreshAddonView();
        RefreshMaterialView();
    }

    void RefreshBagView()
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();
        if (hostServant == null)
        {
            return;
        }

        // The selected slot index is cast to the mask that filters which bag equipment fits. This
        // depends on slot indices lining up with ServantEquipMask values.
        mSelectInfos = hostServant.GetHostServantEquip(false, (UEServantDef.ServantEquipMask)mCurSelectEquipIndex);

        if (BagEquipView != null)
        {
            BagEquipView.Init(mSelectInfos.Count, OnCreateBagEquipCell, OnSelectBagEquipCell);
            BagEquipView.SetOnLongPressCallback(EquipCellLongPress);
            BagEquipView.UpdateView();
        }

        if(GetServantEquipBtn != null)
        {
            // The get-equipment shortcut is shown only when nothing in the bag fits the slot.
            GetServantEquipBtn.Show(mSelectInfos.Count == 0);
        }
    }

    void OnCreateBagEquipCell(DlgGridCell cell, int index)
    {
        DlgServantBagCell bagCell = cell as DlgServantBagCell;
        if (bagCell != null)
        {
            bagCell.SetItem(mSelectInfos[index]);
        }
    }

    void OnSelectBagEquipCell(DlgGridCell cell, int index)
    {
        if (mServantItem != null && mSelectInfos != null && mSelectInfos[index] != null)
        {
            // Sends the target slot and the entry's pack index. InlayRe uses that pack index to
            // find the bag cell it animates from.
            UEC2SCmd.ServantEquipOp(UEServantDef.SERVANT_OP_TYPE.INLAY, (int)mServantItem.GetID(), mCurSelectEquipIndex, (UInt16)mSelectInfos[index].Index, false, 0);
        }
    }

    void EquipCellLongPress(DlgGridCell cell, int index)
    {
        // A bounds check on index is done here before reading mSelectInfos; the create and select
        // callbacks above do not do one.
        if(index >= 0 && index < mSelectInfos.Count)
        {
            UIUtility.ShowIvtrItemHover(mSelectInfos[index].ServantEquip, DlgEquipHover.From.Other);
        }
    }

    void RefreshAddonView()
    {
        if(mCurSelectEquip == null)
        {
            return;
        }

        if(mServantItem == null)
        {
            return;
        }

        // At max level the next-level block is swapped for the max-level block. The next-level
        // fields are still filled below.
        bool isMaxLevel = mCurSelectEquip.IsMaxLevel();
        if(NextLevelPropNode != null)
        {
            NextLevelPropNode.Show(!isMaxLevel);
        }

        if (MaxLevelPropNode != null)
        {
            MaxLevelPropNode.Show(isMaxLevel);
        }

        if (NowLevelInfoView != null)
        {
            // Each info scroll view holds one cell, built from power on the first line and the
            // addon description beneath.
            NowLevelInfoView.Init(1, OnCreateNowLevelInfoCell);
            NowLevelInfoView.UpdateView();
        }

        if (NowLevelPower != null)
        {
            NowLevelPower.text = string.Format(UEGlobal.GetString("SERVANT_EQUIP_POWER"), mCurSelectEquip.GetPower());
        }

        if (NowLevelDesc != null)
        {
            NowLevelDesc.text = mCurSelectEquip.GetAddonDesc();
        }

        if (NextLevelInfoView != null)
        {
            NextLevelInfoView.Init(1, OnCreateNextLevelInfoCell);
            NextLevelInfoView.UpdateView();
        }

        if (NextLevelPower != null)
        {
            NextLevelPower.text = string.Format(UEGlobal.GetString("SERVANT_EQUIP_POWER"), mCurSelectEquip.GetNextLevelPower());
        }

        if (NextLevelDesc != null)
        {
            NextLevelDesc.text = mCurSelectEquip.GetNextLevelAddonDesc();
        }

        UInt32 suitId = mCurSelectEquip.SuitId;
        // Counts slots sharing the selected equipment's suit id, the selected one included.
        // Example: selected suit 7, with slots holding 7, 7, 3 and empty, gives 2.
        mEquipSuitNum = 0;
        for(int i = 0; i < mServantItem.Equips.Length; ++i)
        {
            if(mServantItem.Equips[i] != null && mServantItem.Equips[i].SuitId == suitId)
            {
                mEquipSuitNum++;
            }
        }

        if(SuitView != null)
        {
            // A null SuitAddons list gives an empty suit grid.
            int cnt = mCurSelectEquip.SuitAddons == null ? 0 : mCurSelectEquip.SuitAddons.Count;
            SuitView.Init(cnt, OnCreateSuitCell);
            SuitView.UpdateView();
        }
    }

    void OnCreateNowLevelInfoCell(DlgGridCell cell, int index)
    {
        if(mCurSelectEquip == null)
        {
            return;
        }

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(string.Format(UEGlobal.GetString("SERVANT_EQUIP_POWER"), mCurSelectEquip.GetPower()));
        builder.AppendLine();
        builder.Append(mCurSelectEquip.GetAddonDesc());

        UILabel lable = cell.GetCellComponent<UILabel>(0);
        if (lable != null)
        {
            lable.text = builder.ToString();
        }
    }

    void OnCreateNextLevelInfoCell(DlgGridCell cell, int index)
    {
        if (mCurSelectEquip == null)
        {
            return;
        }

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(string.Format(UEGlobal.GetString("SERVANT_EQUIP_POWER"), mCurSelectEquip.GetNextLevelPower()));
        builder.AppendLine();
        builder.Append(mCurSelectEquip.GetNextLevelAddonDesc());

        UILabel lable = cell.GetCellComponent<UILabel>(0);
        if (lable != null)
        {
            lable.text = builder.ToString();
        }
    }

    void OnCreateSuitCell(DlgGridCell cell, int index)
    {
        if(mCurSelectEquip == null)
        {
            return;
        }

        if(mCurSelectEquip.SuitAddons[index] == null)
        {
            return;
        }

        int needNum = mCurSelectEquip.SuitAddons[index].ActiveNeedNum;
        // The bonus is greyed out while fewer equipped pieces share the suit than it needs.
        cell.SetGray(mEquipSuitNum < needNum);

        UILabel lable = cell.GetCellComponent<UILabel>(0);
        if (lable != null)
        {
            // The count is capped for display. Example: 3 equipped against a need of 2 shows 2/2
            // in white; 3 equipped against a need of 4 shows 3/4 in red.
            lable.text = mEquipSuitNum >= needNum ? (needNum + "/" + needNum) : (mEquipSuitNum + "/" + needNum);
            lable.color = mEquipSuitNum >= needNum ? Color.white : Color.red;
        }

        UILabel lable2 = cell.GetCellComponent<UILabel>(1);
        if(lable2 != null)
        {
            lable2.text = mCurSelectEquip.SuitAddons[index].GetDesc();
        }
    }

    void RefreshMaterialView()
    {
        if(mCurSelectEquip == null)
        {
            return;
        }

        if(UEGlobal.GetHostPackSet() == null)
        {
            return;
        }

        SERVANT_EQUIP_UPGRADE_CONFIG upgradeConfig = mCurSelectEquip.GetUpgradeConfig();
        if(upgradeConfig == null)
        {
            return;
        }

        SERVANT_EQUIP_UPGRADE_BLESS_CONFIG upgradeBlessConfig = mCurSelectEquip.GetUpgradeBlessConfig();
        if(upgradeBlessConfig == null)
        {
            return;
        }

        SERVANT_EQUIP_UPGRADE_CONFIG.UpgradeInfo info = mCurSelectEquip.GetCurUpgradeInfo();
        if(info == null)
        {
            return;
        }

        // Fresh icon items are built from config ids on each refresh, so the icons follow the
        // current level's bless and protect item ids.
        mBlessItem = UEIvtrItem.CreateItem(upgradeBlessConfig.bless_item_id, 0, 1);
        mProtectItem = UEIvtrItem.CreateItem(upgradeConfig.protect_item_id, 0, 1);

        if (BlessItem != null)
        {
            BlessItem.SetItem(mBlessItem);
        }

        if (ProtectItem != null)
        {
            ProtectItem.SetItem(mProtectItem);
        }

        bool isMaxLevel = mCurSelectEquip.IsMaxLevel();
        if(MaxLevelNode != null)
        {
            MaxLevelNode.Show(isMaxLevel);
        }

        if(UpgradeNode != null)
        {
            UpgradeNode.Show(!isMaxLevel);
        }

        if(UpgradeMaterialItem != null)
        {
            int cnt = 0;
            // Walks pack types starting at IVTR_NORMAL_PACK while their numeric value is below 5,
            // skipping the equipment pack. It counts only stacks with reinforce level 0.
            for (IVTR_TYPE type = IVTR_TYPE.IVTR_NORMAL_PACK; (int)type < 5; ++type)
            {
                if(type == IVTR_TYPE.IVTR_EQUIPMENT)
                {
                    continue;
                }

                UEInventory ivtr = UEGlobal.GetHostPack(type);
                if(ivtr != null)
                {
                    for(int k = 0; k < ivtr.GetSize(); ++k)
                    {
                        UEIvtrItem item = ivtr.GetItem(k);
                        if(item != null && item.Tid == upgradeConfig.upgrade_item_id)
                        {
                            // Each matching item adds 1 whatever its stack size, so cnt counts
                            // items rather than summing stack amounts.
                            if (item.GetReinforceLv() == 0) 
                            {
                                cnt += 1;
                            }
                        }
                    }
                }
            }

            UpgradeMaterialItem.SetItem(upgradeConfig.upgrade_item_id);
            if (UpgradeMaterialItem._countLabel != null)
            {
                UpgradeMaterialItem._countLabel.text = cnt + "/" + info.upgrade_item_num;
                // The material counter turns red when the owned count is below what this level
                // needs. Example: 1 owned against 3 needed shows 1/3 in red.
                UpgradeMaterialItem._countLabel.color = cnt >= info.upgrade_item_num ? Color.white : Color.red;
            }
        }

        if(UpgradeMaterialNum != null)
        {
            UpgradeMaterialNum.text = info.upgrade_item_num.ToString();
        }

        int protectItemNum = UEGlobal.GetHostPackSet().GetItemNum(upgradeConfig.protect_item_id);
        if (ProtectItemLabel != null)
        {
            ProtectItemLabel.text = protectItemNum + "/" + info.protect_item_num;
            ProtectItemLabel.color = info.protect_item_num <= protectItemNum ? Color.white : Color.red;
        }

        // Re-derives the bless count for the new level: 0 when bless is off, otherwise the largest
        // usable count. This also refreshes the ratio label.
        RefreshBlessItemNum();

        // Protection is dropped if the pack no longer covers it or if this equipment has no
        // failure penalty. This runs before RefreshProtectCheckBox, so the box and penalty text
        // show the corrected flag.
        if (info.protect_item_num > protectItemNum || !mCurSelectEquip.HaveFailurePenalty())
        {
            mIsUseProtectItem = false;
        }

        RefreshBlessCheckBox();
        RefreshProtectCheckBox();
    }

    void RefreshBlessItemNum()
    {
        if (!mIsUseBlessItem)
        {
            SetBlessItemNum(0);
        }
        else
        {
            SetBlessItemNum(GetMaxBlessItemNum());
        }
    }

    void SetBlessItemNum(int blessNum, bool showNotify = false)
    {
        if (mCurSelectEquip == null)
        {
            return;
        }

        if (UEGlobal.GetHostPackSet() == null)
        {
            return;
        }

        SERVANT_EQUIP_UPGRADE_BLESS_CONFIG upgradeBlessConfig = mCurSelectEquip.GetUpgradeBlessConfig();
        if (upgradeBlessConfig == null)
        {
            return;
        }

        // max is the count that fills the ratio, and ownedNum is the count owned. The clamps below
        // apply both, so the result is never above either. It is never below 0 either, which is
        // why the minus button stops at zero.
        int max = GetFullRatioBlessItemNum();
        int ownedNum = UEGlobal.GetHostPackSet().GetItemNum(upgradeBlessConfig.bless_item_id);
        // cappedOwnedNum caps the owned count at the per-upgrade limit for use in the checks below.
        int cappedOwnedNum = ownedNum > upgradeBlessConfig.bless_item_use_max ? upgradeBlessConfig.bless_item_use_max : ownedNum;

        // each input shows only one tips
        if (showNotify)
        {
            if (blessNum > upgradeBlessConfig.bless_item_use_max)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EQUIP_UPGRADE_USE_MAX"), DlgTipMan.MessageType.ERROR);
            }
            else if (blessNum > max)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EQUIP_UPGRADE_RATIO_FULL"), DlgTipMan.MessageType.ERROR);
            }
            else if (blessNum > ownedNum)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EQUIP_UPGRADE_CANNOT_USE_MORE"), DlgTipMan.MessageType.ERROR);
            }
        }

        // Clamping to max first and then to ownedNum gives min(blessNum, max, ownedNum). Example: blessNum 5, max 3,
        // owned 2 gives 2.
        blessNum = Mathf.Clamp(blessNum, 0, max);
        blessNum = Mathf.Clamp(blessNum, 0, ownedNum);
        mCurUseBlessItemNum = blessNum;

        // Ties the bless flag to the count: a count of 0 switches it off and any positive count
        // switches it on, and the checkbox is redrawn either time.
        if (mCurUseBlessItemNum <= 0)
        {
            if (mIsUseBlessItem)
            {
                mIsUseBlessItem = false;
            }
            RefreshBlessCheckBox();
        }
        else if (mCurUseBlessItemNum > 0 && !mIsUseBlessItem)
        {
            if (!mIsUseBlessItem)
            {
                mIsUseBlessItem = true;
            }
            RefreshBlessCheckBox();
        }

        if (BlessItemLabel != null)
        {
            BlessItemLabel.text = mCurUseBlessItemNum.ToString();
        }

        // The ratio label depends on both the count and the flag, so it is refreshed after both
        // have settled.
        RefreshUpgradeRatio();
    }

    int GetMaxBlessItemNum()
    {
        if (mCurSelectEquip == null)
        {
            return 0;
        }

        SERVANT_EQUIP_UPGRADE_BLESS_CONFIG upgradeBlessConfig = mCurSelectEquip.GetUpgradeBlessConfig();
        if (upgradeBlessConfig == null)
        {
            return 0;
        }

        if (UEGlobal.GetHostPackSet() == null)
        {
            return 0;
        }
        int max = GetFullRatioBlessItemNum();
        int ownedNum = UEGlobal.GetHostPackSet().GetItemNum(upgradeBlessConfig.bless_item_id);
        // priority use ratio
        return ownedNum >= max ? max : ownedNum;
    }

    int GetFullRatioBlessItemNum()
    {
        if (mCurSelectEquip == null)
        {
            return 0;
        }

        SERVANT_EQUIP_UPGRADE_BLESS_CONFIG upgradeBlessConfig = mCurSelectEquip.GetUpgradeBlessConfig();
        if (upgradeBlessConfig == null)
        {
            return 0;
        }

        SERVANT_EQUIP_UPGRADE_CONFIG.UpgradeInfo info = mCurSelectEquip.GetCurUpgradeInfo();
        if (info == null)
        {
            return 0;
        }

        float upgradeRatio = info.ratio;
        int blessNum = 0;
        // A base ratio already at 1 or more needs no bless items, so the result is 0.
        if (upgradeRatio < 1)
        {
            // Finds the smallest k whose bonus reaches about 100%. Each add_success_ratio[k - 1]
            // is the total bonus for k items, matching how GetUpgradeRatio reads it. If no k
            // reaches the threshold, the result is bless_item_use_max. Example: base 0.6 with
            // bonuses 0.1, 0.2 and 0.4 gives 0.7, then 0.8, then 1.0, so the result is 3.
            for (int k = 1; k <= upgradeBlessConfig.bless_item_use_max; k++)
            {
                blessNum = k;
                // The 0.999 threshold allows for float rounding in the sum.
                if (upgradeRatio + upgradeBlessConfig.add_success_ratio[k - 1] >= 0.999)
                {
                    break;
                }
            }
        }
        return blessNum;
    }

    void RefreshBlessCheckBox()
    {
        if (BlessCheckBox != null)
        {
            BlessCheckBox.SetChecked(mIsUseBlessItem);
        }
    }

    void RefreshProtectCheckBox()
    {
        if (ProtectCheckBox != null)
        {
            ProtectCheckBox.SetChecked(mIsUseProtectItem);
        }

        // Penalty text depends on the protect flag, so every redraw of the protect box also
        // redraws that text.
        RefreshFailurePenalty();
    }

    void RefreshUpgradeRatio()
    {
        if (UpgradeRatio != null)
        {
            if(mCurSelectEquip != null)
            {
                if(mCurSelectEquip.IsMaxLevel())
                {
                    // At max level there is no next upgrade, so the ratio text is empty.
                    UpgradeRatio.text = string.Empty;
                }
                else
                {
                    float ratio = GetUpgradeRatio();
                    // Shown as a percentage with at most two decimals. Example: a ratio of 0.8 is
                    // shown as 80, and 0.8333 as 83.33.
                    UpgradeRatio.text = string.Format(UEGlobal.GetString("SERVANT_EQUIP_UPGRADE_RATIO"), (ratio * 100).ToString("0.##"));
                }
            }
            else
            {
                UpgradeRatio.text = string.Empty;
            }
        }
    }

    void RefreshFailurePenalty()
    {
        string penaltyDesc = string.Empty;
        if (mCurSelectEquip != null)
        {
            // Checks run in this order: no penalty or active protection shows the no-penalty text
            // first, even at max level. Otherwise max level shows nothing, and any other case
            // shows the penalty warning.
            if (!mCurSelectEquip.HaveFailurePenalty() || mIsUseProtectItem)
            {
                penaltyDesc = UEGlobal.GetString("SERVANT_EQUIP_NO_PENALTY");
            }
            else if(mCurSelectEquip.IsMaxLevel())
            {
                penaltyDesc = string.Empty;
            }
            else
            {
                penaltyDesc = UEGlobal.GetString("SERVANT_EQUIP_PENALTY");
            }
        }

        if (FailurePenalty != null)
        {
            FailurePenalty.text = penaltyDesc;
        }
    }

    float GetUpgradeRatio()
    {
        if (mCurSelectEquip == null)
        {
            return 0.0f;
        }
        SERVANT_EQUIP_UPGRADE_CONFIG upgradeConfig = mCurSelectEquip.GetUpgradeConfig();
        if (upgradeConfig == null)
        {
            return 0.0f;
        }

        SERVANT_EQUIP_UPGRADE_BLESS_CONFIG upgradeBlessConfig = mCurSelectEquip.GetUpgradeBlessConfig();
        if (upgradeBlessConfig == null)
        {
            return 0.0f;
        }

        SERVANT_EQUIP_UPGRADE_CONFIG.UpgradeInfo info = mCurSelectEquip.GetCurUpgradeInfo();
        if (info == null)
        {
            return 0.0f;
        }

        float ratio = 0.0f;
        ratio += info.ratio;
        // Adds the bonus for the current bless count only while bless is on and the count falls
        // within the bonus table. The sum is then clamped to 0 to 1. Example: base 0.6 plus 0.2
        // for 2 items gives 0.8.
        if (mIsUseBlessItem && mCurUseBlessItemNum > 0 && mCurUseBlessItemNum <= upgradeBlessConfig.add_success_ratio.Length)
        {
            ratio += upgradeBlessConfig.add_success_ratio[mCurUseBlessItemNum - 1];
        }
        ratio = Mathf.Clamp(ratio, 0.0f, 1.0f);

        return ratio;
    }

    public void UpdateSummonView()
    {
        DlgServantSummonSlot p = this.GetDialog<DlgServantSummonSlot>();
        if (p != null)
        {
            p.UpdateView();
            p.SelectFirstServant();
        }
   }

    #region Call

    //强化成功失败返回
    public void UpgradeRe(int servantID, int equipMask, bool success)
    {
        // Replies for another servant are ignored. The cell refresh runs for any slot of this
        // servant, but notices and the bless update run only for the selected slot.
        if(servantID != mServantItem.GetID())
        {
            return;
        }

        RefreshServantCell();

        if(equipMask != mCurSelectEquipIndex)
        {
            return;
        }

        if (success)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EQUIP_UPGRADE_SUCCESS"), DlgTipMan.MessageType.SUCCES);
            // The effect is attached to the selected slot's cell in the grid.
            UEGlobal.AddUIEffect(mEffectPath, ServantEquipView.GetCell(mCurSelectEquipIndex).transform);
        }
        else
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EQUIP_UPGRADE_FAIL"), DlgTipMan.MessageType.ERROR);
        }

        if (mCurSelectEquip != null && UEGlobal.GetHostPackSet() != null)
        {
            SERVANT_EQUIP_UPGRADE_BLESS_CONFIG upgradeBlessConfig = mCurSelectEquip.GetUpgradeBlessConfig();
            if (upgradeBlessConfig != null)
            {
                // After the upgrade the level and the owned count may have changed. If the owned
                // count can no longer fill the ratio, the bless count resets to 0, with a notice
                // only when bless was in use. Example: needing 3 while owning 2 resets it.
                int ratioNum = GetFullRatioBlessItemNum();
                int ownedNum = UEGlobal.GetHostPackSet().GetItemNum(upgradeBlessConfig.bless_item_id);
                if (ownedNum < ratioNum)
                {
                    if (mIsUseBlessItem)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EQUIP_NOT_ENOUGH_BLESS_ITEM"), DlgTipMan.MessageType.ERROR);
                    }
                    SetBlessItemNum(0);
                }
            }
        }

        // Rebuilds the grid with the same slot passed as the selection, since the equipment's
        // level or suit state may have changed.
        RefreshLeftView(mCurSelectEquipIndex);
    }

    public void InlayRe(int servantID, int equipMask, int packIndex)
    {
        if(servantID != mServantItem.GetID())
        {
            return;
        }

        RefreshServantCell();

        if(equipMask != mCurSelectEquipIndex)
        {
            return;
        }

        bool findEquip = false;
        // Animates the inlaid item from its bag cell to the target slot cell. The grid refresh
        // waits for TweenFinish, so it runs after the animation.
        if(mSelectInfos != null && TweenTransform != null && BagEquipView != null && ServantEquipView != null)
        {
            for (int i = 0; i < mSelectInfos.Count; ++i)
            {
                if (mSelectInfos[i] != null && mSelectInfos[i].Index == packIndex)
                {
                    findEquip = true;
                    if(TweenItem != null)
                    {
                        TweenItem.SetItem(mSelectInfos[i].ServantEquip);
                    }
                    TweenTransform.from = BagEquipView.GetCell(i).transform;
                    TweenTransform.to = ServantEquipView.GetCell(mCurSelectEquipIndex).transform;
                    TweenTransform.gameObject.SetActive(true);
                    // Clearing first stops handlers from earlier inlays from piling up on the same
                    // tween.
                    TweenTransform.onFinished.Clear();
                    TweenTransform.onFinished.Add(new EventDelegate(() => { TweenFinish(); }));
                    TweenTransform.ResetToBeginning();
                    TweenTransform.PlayForward();
                    break;
                }
            }
        }

        // If the entry or any tween widget is missing, the refresh runs at once without animation.
        if(findEquip == false)
        {
            TweenFinish();
        }
    }

    public void UnlayRe(int servantID, int equipMask)
    {
        if (servantID != mServantItem.GetID())
        {
            return;
        }

        RefreshServantCell();
        RefreshLeftView(mCurSelectEquipIndex);

        // If no slot is selected, the panel returns to INFO. With a slot still selected, the
        // current state is kept.
        if (mCurSelectEquipIndex == -1)
        {
            ChangePanelState(PanelState.INFO);
        }
    }

    void TweenFinish()
    {
        if (TweenTransform != null)
        {
            TweenTransform.gameObject.SetActive(false);
        }
        RefreshLeftView(mCurSelectEquipIndex);
    }

    protected override void Tick()
    {
        base.Tick();
        if (mTickCounter != null)
        {
            // Adds this frame's time in milliseconds, so red points are rechecked about every 300
            // ms rather than every frame.
            mTickCounter.IncCounter((UInt32)(Time.deltaTime * 1000));
            if (mTickCounter.IsFull())
            {
                mTickCounter.Reset(false);
                CheckRedPoint();
            }
        }
    }

    //检测红点
    void CheckRedPoint()
    {
        if (ServantEquipView == null)
        {
            return;
        }

        if (mServantItem == null)
        {
            return;
        }

        // A slot's red point shows when it can either be upgraded or take an inlay. The false
        // argument to CheckCanUpgradeEquip differs from the true used by OnClickUpgrade.
        for (int i = 0; i < mServantItem.Equips.Length; ++i)
        {
            DlgGridCell cell = ServantEquipView.GetCell(i);
            if(cell != null)
            {
                bool canUpgradeOrInlay = false;
                if (mServantItem.CheckCanUpgradeEquip(i, false) || mServantItem.CheckCanInlay(i))
                {
                    canUpgradeOrInlay = true;
                }
                cell.ShowRedPoint(canUpgradeOrInlay);
            }
        }

        // The upgrade button's red point changes only while a slot is selected, so it keeps its
        // last state otherwise.
        if (mCurSelectEquip != null)
        {
            bool canUpgrade = false;
            if (mServantItem.CheckCanUpgradeEquip(mCurSelectEquipIndex, false))
            {
                canUpgrade = true;
            }
            UpgradeBtn.ShowRedPoint(canUpgrade);
        }
    }

    public void DecomposeRe()
    {
        // Decomposing changes pack contents, so only the material counts and bless and protect
        // state need rebuilding.
        RefreshMaterialView();
    }

    public void RefreshBagInfo()
    {
        if(BagEquipView != null)
        {
            // Refreshes existing bag cells in place without re-initialising the list, so the cell
            // count and order stay the same.
            for(int i = 0; i < BagEquipView.GetCellCount(); ++i)
            {
                DlgServantBagCell cell = BagEquipView.GetCell(i) as DlgServantBagCell;
                if(cell != null)
                {
                    cell.Refresh();
                }
            }
        }
    }
    #endregion

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // int.Parse throws on text that is not a whole number. A parsed index outside the slot
        // grid is ignored.
        int index = int.Parse(str);

        if (ServantEquipView == null)
        {
            return;
        }
        if (index < 0 || index >= ServantEquipView.GetCellCount())
        {
            return;
        }
        // Selects the slot cell with the true flag, driving the same slot selection as a tap.
        ServantEquipView.SelectCell(index, true);
    }
}
