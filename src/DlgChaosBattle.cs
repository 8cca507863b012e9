/*
 * Drives the registration panel for a matchmade activity. It shows the entry item cost against
 * what the host owns, a buy button when the host is short, register and cancel buttons that follow
 * the manager's registration state, and links to other features. OnInit loads the config and wires
 * the buttons; OnShow and RefreshRegisterState switch the register buttons; Tick refreshes the
 * cost display each time the counter fills. The map texture is loaded asynchronously in OnInit and
 * released in OnClose with the same path and callback.
 */
using UnityEngine;
using GameClient;
using ProtoTable;
using System;

class DlgChaosBattle : DlgPanel
{
    public DlgButton BloodSkillbtn;
    public DlgButton ExchangeBtn;
    public DlgButton JoinBtn;
    public DlgButton CancelBtn;
    public DlgButton PrizeBtn;
    public UILabel CostLabel;
    public DlgInventoryItem costItem;
    public DlgButton CostItemHoverBtn;
    public DlgButton BuyItemBtn;
    public DlgButton HelpBtn;
    public UITexture MapTexture;
    /// <summary>
    /// Accumulates tick time; Refresh runs each time it fills, and then it is reset.
    /// </summary>
    private UECounter mCounter;
    public DlgScrollView DescView;
    /// <summary>
    /// 活动配置表
    /// </summary>
    private DYNAMIC_INSTANCE_CONFIG mConfig;
    /// <summary>
    /// Operation id that the blood skill button passes to LinkOperate with an empty argument. The
    /// next field plays the same role for the exchange button.
    /// </summary>
    public int BloodSkillLinkOperate = 135; //血轮技能链接
    public int ExchangeChaosWarLinkOperate = 136;
    public string mTexturePath = "Interface&Atlas&Textures&Texture_Map&10";

    public override void OnInit()
    {
        base.OnInit();

        // The config comes from the war manager with id 7248 and stays null if no manager exists,
        // which turns off the cost display later.
        mConfig = UEGlobal.GetChaorsWarMan() == null ? null : UEGlobal.GetChaorsWarMan().GetChaorsWarInstanceConfig(7248u);

        mCounter = new UECounter();
        mCounter.period = 1000;
        mCounter.Reset();

        if(BloodSkillbtn!=null)
        {
            BloodSkillbtn.SetOnClickCallback(BloodSkillbtnClickHandler);
        }

        if(ExchangeBtn!=null)
        {
            ExchangeBtn.SetOnClickCallback(ExchangeClickHandler);
        }

        if(JoinBtn!=null)
        {
            JoinBtn.SetOnClickCallback(JoinClickHandler);
        }

        if(CancelBtn!=null)
        {
            CancelBtn.SetOnClickCallback(CancelClickHandler);
        }

        if(PrizeBtn!=null)
        {
            PrizeBtn.SetOnClickCallback(PrizeClickHandler);
        }

        if(HelpBtn!=null)
        {
            HelpBtn.SetOnClickCallback(HelpClickHandler);
        }

        if(CostItemHoverBtn!=null)
        {
            CostItemHoverBtn.SetOnClickCallback(ShowHoverHandler);
        }

        // Without a config or its premise item the method stops here, so the cost item, label, buy
        // button callback, map texture and description view are never set up.
        if (mConfig == null || mConfig.premise_item == null)
        {
            return;
        }

        if(costItem!=null)
        {
            costItem.SetItem((uint)mConfig.premise_item.id);
        }

        // needBuy is true when the owned count covers the cost, and the buy button is shown only
        // when it is false. For example, cost 3 and owned 1 give the label 3/1 and a visible buy
        // button.
        bool needBuy = false;
        int playerItemNum = UEGlobal.GetHostPackSet() == null ? 0 : UEGlobal.GetHostPackSet().GetItemNum((uint)mConfig.premise_item.id, true);

        if (mConfig.premise_item.cost <= playerItemNum)
        {
            needBuy = true;
        }

        if (CostLabel != null && mConfig != null)
        {
            CostLabel.text = mConfig.premise_item.cost + "/" + playerItemNum;
        }

        if (BuyItemBtn != null)
        {
            BuyItemBtn.SetOnClickCallback(BuyItemClickHandler);
            BuyItemBtn.Show(!needBuy);
        }

        if (MapTexture != null)
        {
            // Loading is asynchronous; MapTextureLoaded assigns the texture when it arrives and
            // ignores a null result.
            UEGlobal.GetUIAsset(mTexturePath, MapTextureLoaded);
        }

        if (DescView != null)
        {
            DescView.Init(1, null);
            DescView.UpdateView();
        }
    }

    void MapTextureLoaded(string str,object obj)
    {
        if (obj == null)
        {
            return;
        }
        if (MapTexture != null)
        {
            MapTexture.mainTexture = obj as Texture;
        }
    }

    /// <summary>
    /// A missing manager closes the panel. Otherwise Join is shown only in the UnRegister state,
    /// and Cancel in every other state.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();

        UEChaorsWarMan man = UEGlobal.GetChaorsWarMan();
        if (man == null)
        {
            Close();
            return;
        }

        UETeamPlatformBaseMan.TeamPlatform_STATE state = man.GetChaorsWarState();

        if (JoinBtn != null)
        {
            JoinBtn.Show(state == UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister);
        }

        if (CancelBtn != null)
        {
            CancelBtn.Show(state != UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister);
        }
    }

    /// <summary>
    /// Refresh runs only once the counter reaches its period, not on every tick.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();

        if(mCounter!=null)
        {
            mCounter.IncCounter(UEGlobal.GetTickTime());
            if(mCounter.IsFull() == true)
            {
                Refresh();

                mCounter.Reset();
            }
        }
    }

    /// <summary>
    /// 周期刷新界面.
    /// </summary>
    private void Refresh()
    {
        // Repeats the cost part of OnInit so the label and buy button follow the pack as items are
        // gained or spent.
        if (mConfig == null || mConfig.premise_item == null)
        {
            return;
        }

        bool needBuy = false;
        int playerItemNum = UEGlobal.GetHostPackSet()==null ? 0 : UEGlobal.GetHostPackSet().GetItemNum((uint)mConfig.premise_item.id, true);

        if (mConfig.premise_item.cost <= playerItemNum)
        {
            needBuy = true;
        }

        if (CostLabel != null && mConfig != null)
        {
            CostLabel.text = mConfig.premise_item.cost + "/" + playerItemNum;
        }

        if (BuyItemBtn != null)
        {
            BuyItemBtn.Show(!needBuy);
        }

    }

    /// <summary>
    /// Registration needs the manager to allow it. A MIDDLE_LOWER ping state asks for confirmation
    /// and registers only on OK; any other state, or missing local info, registers at once.
    /// </summary>
    private void JoinClickHandler()
    {
        if (UEGlobal.GetChaorsWarMan() != null && UEGlobal.GetChaorsWarMan().CheckCanRegister(7250u) == true)
        {
            if (UEGlobal.GetGame() != null)
            {
                UELocalInfo UELocalInfo = UEGlobal.GetGame().LocalInfo;
                PING_STATE ping_State = PING_STATE.GOOD;

                if (UELocalInfo != null)
                {
                    float ping = 0;
                  
                    ping_State = UELocalInfo.GetPingPercent(ref ping);
                }

                //匹配前检查网络状态
                if (ping_State == PING_STATE.MIDDLE_LOWER)
                {
                    //提示不进入匹配
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("ARENA_LOW_NET"), UEGlobal.GetString("CHAOS_WAR"), RegisterConfirm);
                }
                else
                {
                    DoRegishter();
                }
            }
        }
    }

    void RegisterConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            DoRegishter();
        }
    }

    void DoRegishter()
    {
        if (UEGlobal.GetChaorsWarMan() != null)
        {
            UEGlobal.GetChaorsWarMan().DoRegister(7250u, 0);
        }
    }

    /// <summary>
    /// Cancelling is refused with a notification once a match is found or players are readying, and
    /// does nothing when not registered.
    /// </summary>
    private void CancelClickHandler()
    {
        if(UEGlobal.GetChaorsWarMan()!=null)
        {
            UETeamPlatformBaseMan.TeamPlatform_STATE state = UEGlobal.GetChaorsWarMan().GetChaorsWarState();
            if(state == UETeamPlatformBaseMan.TeamPlatform_STATE.MatchOk 
                || state == UETeamPlatformBaseMan.TeamPlatform_STATE.Ready
                || state == UETeamPlatformBaseMan.TeamPlatform_STATE.AllReady)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_CANCEL_ERRO"), DlgTipMan.MessageType.ERROR);
                return;
            }

            if(state == UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister)
            {
                return;
            }

            UEGlobal.GetChaorsWarMan().DoRegisterCancel(7250u);
        }
    }

    /// <summary>
    /// Same button switching as OnShow, public so the current state can be reapplied while the
    /// panel is open.
    /// </summary>
    public void RefreshRegisterState()
    {
        if(UEGlobal.GetChaorsWarMan()!=null)
        {
            UETeamPlatformBaseMan.TeamPlatform_STATE state = UEGlobal.GetChaorsWarMan().GetChaorsWarState();

            if (JoinBtn != null)
            {
                JoinBtn.Show(state == UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister);
            }

            if (CancelBtn != null)
            {
                CancelBtn.Show(state != UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister);
            }
        }
    }

    private void BloodSkillbtnClickHandler()
    {
        if (UEGlobal.GetLinkOperateMan() != null)
        {
            UEGlobal.GetLinkOperateMan().LinkOperate(BloodSkillLinkOperate, string.Empty);
        }
    }

    private void ExchangeClickHandler()
    {
        if(UEGlobal.GetLinkOperateMan()!=null)
        {
            UEGlobal.GetLinkOperateMan().LinkOperate(ExchangeChaosWarLinkOperate, string.Empty);
        }
    }

    /// <summary>
    /// Requests sacrifice data from the server, then opens the award dialog.
    /// </summary>
    private void PrizeClickHandler()
    {
        UEC2SCmd.GetSacrificeData();

        UEGlobal.GetUIMan().OpenDialog<DlgChaosBattleAward>();
    }

    /// <summary>
    /// Opens the buy dialog, and fills it with the premise item only when that item's id is
    /// positive.
    /// </summary>
    void BuyItemClickHandler()
    {
        // 打开购买道具界面
        DlgGeneralItemBuy generalBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>();

        if (generalBuy != null)
        {
            if (mConfig.premise_item.id > 0)
            {
                generalBuy.InitData((uint)mConfig.premise_item.id, -1);
            }
        }
    }

    private void HelpClickHandler()
    {
    }

    private void ShowHoverHandler()
    {
        if (mConfig!=null && mConfig.premise_item!=null)
        {
            UIUtility.ShowIvtrItemHover((UInt32)mConfig.premise_item.id, DlgEquipHover.From.Other);
        }
    }

    /// <summary>
    /// Clears the texture reference and releases the asset with the same path and callback used to
    /// load it.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();

        if(MapTexture!=null)
        {
            MapTexture.mainTexture = null;
            UEUITools.ReleaseAsset(mTexturePath, MapTextureLoaded,true);
        }
    }
}
