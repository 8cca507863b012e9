/*
 * Runs a panel where the player spends cash or bind cash to ask the server for gold, shows the
 * price and yield of the next use, and animates each result with pooled flying coin sprites and
 * crit labels. OnInit wires the buttons, fills the currency labels and builds the pools of 80
 * coins and two sets of 10 crit labels. A click passes the cash check and an optional confirm box,
 * then DoGetMoney sends the request and disables the button. Results arrive through SetTimes or
 * SetGetMoney, which store the use count, rebuild labels and effects through UpdateUI, log the
 * result in the scroll view and start SimulateGoldDrop. Tick re-enables the button after the
 * cooldown and calls UpUIForTick about every 500 ms; GoldNum is a running total that is resynced
 * from the treasure only while no coin is flying.
 */
using UnityEngine;
using BelraVex;
using System.Collections;
using System.Collections.Generic;

public class DlgMidas : DlgPanel 
{
    public UILabel DiamondLabel1;
    public UILabel DiamondLabel2;
    public UILabel GoldLabel;
    public UILabel StrengthLabel;
    public UILabel DailyTaskLabel;

    //金币的图片
    public UISprite GoldSprite;

    public DlgButton DiamondBtn;
    public DlgButton BindDimandBtn;
    public DlgButton GoldBtn;
    public DlgButton StrengthBtn;
    public DlgButton DailyTaskBtn;

    /// <summary>
    /// Per-coin launch record, kept at the same index as its sprite in mSpritesLst; time is set to
    /// Time.realtimeSinceStartup when SimulateGoldDrop activates that coin and is 0 until then.
    /// </summary>
    public struct ActiveSpriteData
    {
        public float time;
        public int index;
    }

    /// <summary>
    /// Which looping effect is currently shown under EffectNode. The field starts at STAR (0),
    /// which matches neither USING state, so the first UpUIForTick always installs an effect.
    /// </summary>
    public enum CASHSTATE_TYPE
    {
        STAR = 0,
        USINGCASH = 1,
        USINGBINDCASH = 2,
        OFF = 3
    }

    public struct MidasData
    {
        public int diamondNum;		//使用钻石数量
        public long goldNum;			//获得的金币数量
        /// <summary>
        /// Holds the integer ratio of gold received to the base yield computed in SetGetMoney, so 1
        /// means no crit and 3 means triple.
        /// </summary>
        public int critNum;			//是否暴击了
        public bool bind;			//使用的是不是礼券
        public long getMoney;		//真正获得的金币数量
        public long critFactor;		//暴击情况下玩家等级加成值
    }

    /// <summary>
    /// Log of every result received while the dialog is open; SetGetMoney appends to it and
    /// OnCreateScrollCell reads it by row index.
    /// </summary>
    public List<MidasData> CellData = new List<MidasData>();
    public DlgScrollView ScrollView;
    public DlgMidasCell[] Cells;

    public const float COOLDOWN_TIME = 0.5f;				// 点金按钮最多两次tap动作之间的时间
    /// <summary>
    /// Changed by SetGoldNum and reset to treasure.Money in OnInit and in DoGetMoney when no coin
    /// is active, so an animation in progress keeps its own running total.
    /// </summary>
    public long GoldNum;									//在屏幕上的金币数量,滚动背包中的金币数
    /// <summary>
    /// Compared before swapping effects in UpUIForTick, so the looping effect is not destroyed and
    /// recreated every half second.
    /// </summary>
    public CASHSTATE_TYPE cashState;

    public DlgButton GetMoneyBtn;
    public UILabel GetMoneyLabel;
    public UISprite DiamondIcon;
    public UILabel DiamondLabel;
    public UILabel GoldLabel1;
    public UILabel Label1;
    public UILabel CritLabel;
    public UILabel CritLabel1;

    public UISprite GoldCenterSprite;
    public UnityEngine.GameObject cutline1;
    public UnityEngine.GameObject cutline2;
    public UnityEngine.GameObject EffectNode;

    private UEHostVip mInfo;
    /// <summary>
    /// Use count reported by the server; it indexes midas_cost_cash and midas_get_money and is
    /// compared against the VIP level's max_midas_times.
    /// </summary>
    private short mTimesUsed;
    /// <summary>
    /// Real time of the last request sent, used by DoGetMoney and Tick for the COOLDOWN_TIME gate.
    /// </summary>
    private float mLastClick;
    private List<UnityEngine.GameObject> mSpritesLst = new List<UnityEngine.GameObject>();
    private List<ActiveSpriteData> mSpritesActiveTimeLst = new List<ActiveSpriteData>();
    private List<UILabel> mCritLabels = new List<UILabel>();
    private List<UILabel> mCritLabels1 = new List<UILabel>();
    private GameObject mSpritesRoot;
    private long mNowMoney;
    private bool mCrit;
    /// <summary>
    /// Coin counts per crit tier used by SimulateGoldDrop: 5 for no crit, then 10, 15 and 20.
    /// CritNum2 is also the size of each crit label pool, and CritNoNum's value 5 is the crit
    /// threshold.
    /// </summary>
    public const int CritNoNum = 5;
    public const int CritNum2 = 10;
    public const int CritNum3 = 15;
    public const int CritNum4 = 20;
    public const int SpritesMaxNum = 80;
    public const  float ScaleFactor = 3.0f;
    /// <summary>
    /// Price checked by OnGetMoneyClick; UpdateUI and UpUIForTick set it to the cost of the next
    /// use.
    /// </summary>
    private long mCost;

    private Vector3 mCritStartPosition = Vector3.zero;
    private const string mEffectPath1 = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";
    private const string mEffectPath2 = "Effect&UI&Prefabs&UI_DianJin_Jin_XunHuan";
    private const string mEffectPath3 = "Effect&UI&Prefabs&UI_DianJin_Lan_BaoGuang";
    private const string mEffectPath4 = "Effect&UI&Prefabs&UI_DianJin_Lan_XunHuan";

    public UISprite TweenSprite1;
    public UISprite TweenSprite2;

    private const string DiamondIconG = "common_ico_diamond_gold";
    private const string DiamondIconBl = "common_ico_diamond_blue";

    public GameObject LogObj;
    public GameObject TouchTipObj;

    /// <summary>
    /// Counter that Tick advances by frame time in milliseconds; it triggers UpUIForTick once it
    /// passes 500.
    /// </summary>
    private UECounter mCntFreshInfo;
    /// <summary>
    /// Number of requests sent in this dialog's lifetime; while it is 0 and the button is enabled,
    /// UpdateUI shows the touch hint.
    /// </summary>
    private int touchCount = 0;

    /// <summary>
    /// Sets up callbacks and the initial labels, then builds the coin and crit label pools. If
    /// there is no host player or treasure it returns early, and no pool, sprite root or scroll
    /// view is set up.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        
        mCntFreshInfo = new UECounter();
        // Reset(false) follows the period setting; Tick only looks at counter passing 500, not at
        // this period.
        mCntFreshInfo.period = 10000;
        mCntFreshInfo.Reset(false);
        if (UEGlobal.GetVipInfo() != null)
        {
            mInfo = UEGlobal.GetVipInfo();
        }

        // Each button is wired only if assigned in the scene. BindDimandBtn opens the cash help
        // dialog rather than a purchase.
        if (GetMoneyBtn != null)
        {
            GetMoneyBtn.SetOnClickCallback(OnGetMoneyClick);
        }
        if (DiamondBtn != null)
        {
            DiamondBtn.SetOnClickCallback(OnGetDiamondClick);
        }
        if (StrengthBtn != null)
        {
            StrengthBtn.SetOnClickCallback(OnVitalClick);
        }

        if (DailyTaskBtn != null)
        {
            DailyTaskBtn.SetOnClickCallback(OnDailyTaskClick);
        }

        if (BindDimandBtn != null)
        {
            BindDimandBtn.SetOnClickCallback(OnHelpClick);
        }

        
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();


        if (hostPlayer == null)
        {
            return;
        }

        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        
        if (treasure == null)
        {
            return;
        }

        if (DiamondLabel1 != null)
        {
            DiamondLabel1.text = treasure.GetCashStr();
        }
        if (DiamondLabel2 != null)
        {
            DiamondLabel2.text = treasure.GetBindCashStr();
        }
        if (GoldLabel != null)
        {
            GoldLabel.text = treasure.GetMoneyStr();
        }
        if (StrengthLabel != null)
        {
            StrengthLabel.text = treasure.GetVitalStr(false);
        }

        RefreshDailyTaskState();

        if (DiamondLabel != null)
        {
            DiamondLabel.text = string.Empty;
        }

        if (GoldLabel1 != null)
        {
            GoldLabel1.text = string.Empty;
        }
        if (Label1 != null)
        {
            Label1.gameObject.SetActive(false);
        }
        
        //刷新一下金币阁的次数
        UEC2SCmd.CmdMidasGetMidasInfo();

        // Parent for all pooled coins, placed at the gold button so every coin starts from the
        // button's position.
        mSpritesRoot = UEMonoTools.NewGameObject("SpritesRoot");
        mSpritesRoot.transform.parent = this.transform;
        mSpritesRoot.transform.position = GetMoneyBtn.gameObject.transform.position;
        mSpritesRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if(ScrollView != null)
        {
            ScrollView.Init(CellData.Count, OnCreateScrollCell);
            
            // The scroll view starts from whatever CellData already holds, which is empty on a
            // fresh dialog.
            ScrollView.UpdateView(-1);
        }
        
        // Pre-creates SpritesMaxNum (80) clones of GoldCenterSprite so coins are reused rather
        // than instantiated per request. Each gets a collider sized to its atlas sprite, a
        // DlgButton and a UIPara holding the start, end and ground objects and the labels it uses,
        // and starts inactive.
        for (int i = 0; i < SpritesMaxNum;++i )
        {
            UISprite Sprite = UEMonoTools.Instantiate(GoldCenterSprite) as UISprite;
            Sprite.transform.parent = mSpritesRoot.transform;
            Sprite.transform.localPosition = Vector3.zero;
            Sprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            mSpritesLst.Add(Sprite.gameObject);
            BoxCollider box = Sprite.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(Sprite.GetAtlasSprite().width, Sprite.GetAtlasSprite().height, 0.0f);
            Sprite.gameObject.AddComponent<DlgButton>();

            UIPara para = Sprite.gameObject.AddComponent<UIPara>();
            para.StartObj = GetMoneyBtn.gameObject;
            para.EndObj = GoldSprite.gameObject;
            para.Ground = cutline2.gameObject;
            para.NumLabel = GoldLabel;
            para.Index = i;
            para.MoneyLabel1 = Label1;
            para.SpriteRoot = mSpritesRoot;

            ActiveSpriteData data = new ActiveSpriteData();
            data.index = i;
            data.time = 0.0f;
            // Stored by index i, so mSpritesActiveTimeLst[j] always describes mSpritesLst[j].
            mSpritesActiveTimeLst.Add(data);
            Sprite.gameObject.SetActive(false);
        }

        // Builds two parallel pools of CritNum2 (10) labels cloned from CritLabel and CritLabel1,
        // hidden at the panel origin until a crit result shows one.
        for (int i = 0; i < CritNum2;++i )
        {
            UILabel label = UEMonoTools.Instantiate(CritLabel) as UILabel;
            label.transform.parent = this.transform;
            label.transform.localPosition = Vector3.zero;
            label.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            label.gameObject.SetActive(false);
            mCritLabels.Add(label);

            UILabel label1 = UEMonoTools.Instantiate(CritLabel1) as UILabel;
            label1.transform.parent = this.transform;
            label1.transform.localPosition = Vector3.zero;
            label1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            label1.gameObject.SetActive(false);
            mCritLabels1.Add(label1);
        }

        // Seeds the running gold total from the treasure; later SetGoldNum calls add to it.
        GoldNum = treasure.Money;
    }

    /// <summary>
    /// Writes the daily task summary into DailyTaskLabel; with no task manager the label is set to
    /// an empty string.
    /// </summary>
    public void RefreshDailyTaskState()
    {
        if (DailyTaskLabel != null)
        {
            string result = string.Empty;

            UEHostTask task = UEGlobal.GetHostTaskMan();

            if (task != null)
            {
                task.GetDailyTaskCompleteResult(ref result, UETaskUIMan.TASK_DATELY_TYPE.ALL);
            }

            DailyTaskLabel.text = result;
        }
    }

    /// <summary>
    /// Does nothing when the charge function switch is off; otherwise it opens the charge dialog on
    /// its CHARGE tab.
    /// </summary>
    public void OnGetDiamondClick()
    {
        if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_CHARGE))
            return;
        
        DlgChargeMain chrgMain = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
        if (chrgMain != null)
        {
            chrgMain.ClickTab(DlgChargeMain.ChargeTab.CHARGE, null);
        }
    }


    //点金，获取金币
    public void OnGetMoneyClick()
    {
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        
        if (treasure == null)
        {
            return;
        }

        long numNeed = 0;
        if (!treasure.CheckCash(mCost, ref numNeed, true, true))
        {
            return;
        }

        if(UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_CASHPAY_DOUBLECHECK))
        {
            string text = string.Format(UEGlobal.GetString("CASH_PAY_CONFIRM_MIDAS"), mCost);
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, text, string.Empty, delegate(DlgMsgBox.MB_BUTTON whickBtn, System.Object info1, System.Object info2, System.Object info3) {
                if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
                {
                    DoGetMoney();
                }
            }, null, null, null, false, false);
            return;
        }

        DoGetMoney();
    }
    /// <summary>
    /// Sends at most one request per COOLDOWN_TIME (0.5 s) of real time; clicks inside that window
    /// are dropped. For example, a click at 10.3 s after one at 10.0 s does nothing.
    /// </summary>
    private void DoGetMoney()
    {
        if(BelraVexRoot.RealTime.RealTime - mLastClick > DlgMidas.COOLDOWN_TIME)
        {
            UEHostTreasure treasure = UEGlobal.GetHostTreasure();
            
            if (treasure == null)
            {
                return;
            }

            // While any coin is still flying, GoldNum is not resynced, so the animation keeps
            // adding onto its own total instead of jumping to the server value.
            bool StillActive = false;
            for(int i=0; i<mSpritesLst.Count; i++)
            {
                if(mSpritesLst[i].activeSelf)
                {
                    StillActive = true;
                }
            }
            if(!StillActive)
            {
                GoldNum = treasure.Money;
            }
            // Swaps in a one-shot burst effect: blue when bind cash is present or cash is 0, gold
            // when only cash is available.
            UEMonoTools.DestroyAllChildren(EffectNode, false);

            if (treasure.BindCash > 0 || treasure.Cash == 0)
            {
                UEGlobal.AddUIEffect(mEffectPath3, EffectNode.transform, null);
            }
            else if (treasure.Cash > 0)
            {
                UEGlobal.AddUIEffect(mEffectPath1, EffectNode.transform, null);
            }
            UEC2SCmd.CmdMidasGetMoney();
            // The cooldown starts when the request is sent; the button stays disabled until Tick
            // sees the cooldown pass and the use cap not yet reached.
            mLastClick = BelraVexRoot.RealTime.RealTime;
            if (GetMoneyBtn != null)
            {
                GetMoneyBtn.SetEnable(false, true);
            }

            if (TouchTipObj != null && TouchTipObj.activeSelf)
            {
                TouchTipObj.SetActive(false);
            }
            // Counts sends so UpdateUI stops showing the touch hint after the first request.
            ++touchCount;
        }
    }
    
    /// <summary>
    /// Runs every frame: re-enables the button after cooldown, refreshes the gold label when no
    /// coin is flying, and drives the half-second UpUIForTick refresh.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        
        if (treasure == null)
        {
            return;
        }

        VIP_CONFIG vip = UEDataUtil.GetVipConfig();
        
        if (vip == null)
        {
            return;
        }
        if(BelraVexRoot.RealTime.RealTime - mLastClick > DlgMidas.COOLDOWN_TIME)
        {
            // The button comes back only while uses remain; at max_midas_times it stays disabled.
            if (mTimesUsed != vip.level_conf[mInfo.VipLevel].max_midas_times)
            {
                if (GetMoneyBtn != null)
                {
                    GetMoneyBtn.SetEnable(true, true);
                }
            }
        }

        bool StillActive = false;
        for (int i = 0; i < mSpritesLst.Count; i++)
        {
            if (mSpritesLst[i].activeSelf)
            {
                StillActive = true;
            }
        }
        // While coins are in flight the gold label is left alone, so the treasure value does not
        // overwrite the running display.
        if (!StillActive)
        {
            if (GoldLabel != null)
            {
                GoldLabel.text = treasure.GetMoneyStr();
            }
        }

        // Converts frame time to whole milliseconds; at 60 fps about 16 ms are added each frame,
        // so UpUIForTick runs roughly every 32 frames.
        int nMillSecondDelta = (int)(Time.deltaTime * 1000.0f);
        mCntFreshInfo.IncCounter((uint)nMillSecondDelta);
        if (mCntFreshInfo.counter > 500)
        {
            UpUIForTick();
            mCntFreshInfo.Reset(false);
        }
    }
    #region ON_CLICK
    public void OnVitalClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgStrengthPoint>(false);
    }

    /// <summary>
    /// The map dialog is refused with an error notice while the host player is in an instance.
    /// </summary>
    public void OnDailyTaskClick()
    {
        if (UEPlayerUtil.IsHostInInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_MAP"), DlgTipMan.MessageType.ERROR);
            return;
        }

        UEGlobal.GetUIMan().OpenDialog<DlgMap>(false);
    }
    #endregion

    /// <summary>
    /// Periodic refresh. It updates the cash labels and the cost, yield and remaining-use labels,
    /// and changes icons and looping effects only when cashState differs from the target state. It
    /// returns early, leaving everything else untouched, if the Midas or VIP config is missing.
    /// </summary>
    public void UpUIForTick()
    {
        UEHostTreasure cashData = UEGlobal.GetHostTreasure();

        if (cashData == null)
        {
            return;
        }
        
        if (DiamondLabel1 != null)
        {
            DiamondLabel1.text = cashData.GetCashStr();
        }
        if (DiamondLabel2 != null)
        {
            DiamondLabel2.text = cashData.GetBindCashStr();
        }

        MIDAS_CONFIG midas = UEDataUtil.GetMidasConfig();

        if (midas == null)
        {
            return;
        }

        VIP_CONFIG vip = UEDataUtil.GetVipConfig();
        
        if (vip == null)
        {
            return;
        }

        // Blue icons are used whenever bind cash is present or cash is 0, gold icons when only
        // cash is left. This check reads cashState before this call updates it further down.
        if (cashData.BindCash > 0 || (cashData.Cash == 0 && GetMoneyBtn != null && DiamondIcon != null))
        {
            if (cashState != CASHSTATE_TYPE.USINGBINDCASH)
            {
                DiamondIcon.spriteName = DiamondIconBl;
                GetMoneyBtn.gameObject.GetComponent<UISprite>().spriteName = DiamondIconBl;
            }
        }
        else if (cashData.Cash > 0 && GetMoneyBtn != null && DiamondIcon != null)
        {
            if (cashState != CASHSTATE_TYPE.USINGCASH)
            {
                DiamondIcon.spriteName = DiamondIconG;
                GetMoneyBtn.gameObject.GetComponent<UISprite>().spriteName = DiamondIconG;
            }
        }
        
        // Per-level bonus added to every base yield, truncated to a whole number: level 40 with
        // goldfactor 5.5 gives 220.
        long levelMultiplier = (long)(UEGlobal.GetHostPlayer().Level * midas.goldfactor);
        
        // Use cap reached: the labels show the last table entry (max_midas_times - 1) and the VIP
        // text, the effect is removed, and cashState becomes OFF so this block runs only once
        // until the state changes.
        if (mTimesUsed == vip.level_conf[mInfo.VipLevel].max_midas_times)
        {
            if(cashState != CASHSTATE_TYPE.OFF)
            {
                if (GetMoneyBtn != null)
                {
                    mCost = vip.level_conf[mInfo.VipLevel].max_midas_times;
                    GetMoneyBtn.SetEnable(false, true);
                }
                
                if (DiamondLabel != null)
                {
                    DiamondLabel.text = midas.midas_cost_cash[vip.level_conf[mInfo.VipLevel].max_midas_times - 1].ToString();
                }
                
                if (GoldLabel1 != null)
                {
                    GoldLabel1.text = (midas.midas_get_money[vip.level_conf[mInfo.VipLevel].max_midas_times-1] + levelMultiplier).ToString();
                }
                
                if (GetMoneyLabel != null)
                {
                    // Names the next VIP level (VipLevel + 1). At VIP level 20 a fixed string is
                    // shown instead.
                    string s = string.Format(UEGlobal.GetString("MIDAS_VIP"), mInfo.VipLevel + 1);
                    
                    if (mInfo.VipLevel == 20)
                    {
                        GetMoneyLabel.text = UEGlobal.GetString("MIDAS_VIP_MAX");
                    }
                    else
                    {
                        GetMoneyLabel.text = UIUtility.FormatVipText(s);
                    }
                }

                if(EffectNode != null)
                {
                    UEMonoTools.DestroyAllChildren(EffectNode, false);
                }
                cashState = CASHSTATE_TYPE.OFF;
            }
        }
        else
        {
            // mTimesUsed indexes the next use. With 2 uses made, the cost and yield come from
            // entry [2], the third in each table.
            mCost = midas.midas_cost_cash[mTimesUsed];
            long numNeed = 0;
            // If the next use is affordable, the looping effect matches the currency that will be
            // spent. If not, the effect is cleared and cashState set to OFF, so the next
            // affordable tick reinstalls it.
            if (cashData.CheckCash(midas.midas_cost_cash[mTimesUsed], ref numNeed, true, false))
            {
                if (cashData.BindCash > 0 || cashData.Cash == 0)
                {
                    if (cashState != CASHSTATE_TYPE.USINGBINDCASH)
                    {
                        if (EffectNode != null)
                        {
                            UEMonoTools.DestroyAllChildren(EffectNode, false);
                        }
                        UEGlobal.AddUIEffect(mEffectPath4, EffectNode.transform, null);
                        cashState = CASHSTATE_TYPE.USINGBINDCASH;
                    }
                }
                else if (cashData.Cash > 0)
                {
                    if (cashState != CASHSTATE_TYPE.USINGCASH)
                    {
                        if(EffectNode != null)
                        {
                            UEMonoTools.DestroyAllChildren(EffectNode, false);
                        }
                        UEGlobal.AddUIEffect(mEffectPath2, EffectNode.transform, null);
                        cashState = CASHSTATE_TYPE.USINGCASH;
                    }
                }
            }
            else
            {
                if (EffectNode != null)
                {
                    UEMonoTools.DestroyAllChildren(EffectNode, false);
                }
                cashState = CASHSTATE_TYPE.OFF;
            }

            if (DiamondLabel != null)
            {
                DiamondLabel.text = midas.midas_cost_cash[mTimesUsed].ToString();
            }

            if (GoldLabel1 != null)
            {
                GoldLabel1.text = (midas.midas_get_money[mTimesUsed] + levelMultiplier).ToString();
            }

            if (GetMoneyLabel != null)
            {
                // Remaining uses: with max_midas_times 10 and 3 used, the label gets 7.
                GetMoneyLabel.text = string.Format(UEGlobal.GetString("MIDAS_NORMAL"), vip.level_conf[mInfo.VipLevel].max_midas_times - mTimesUsed);
            }
        }
    }

    /// <summary>
    /// Full refresh after a server update. Unlike UpUIForTick it always destroys and re-adds the
    /// looping effect and icons without looking at cashState, and it also decides whether to show
    /// the touch hint.
    /// </summary>
    public void UpdateUI()
    {
        UEHostTreasure cashData = UEGlobal.GetHostTreasure();
        
        if (cashData == null)
        {
            return;
        }

        if (DiamondLabel1 != null)
        {
            DiamondLabel1.text = cashData.GetCashStr();
        }
        if (DiamondLabel2 != null)
        {
            DiamondLabel2.text = cashData.GetBindCashStr();
        }
        
        MIDAS_CONFIG midas = UEDataUtil.GetMidasConfig();
        
        if (midas == null)
        {
            return;
        }

        VIP_CONFIG vip = UEDataUtil.GetVipConfig();
        
        if (vip == null)
        {
            return;
        }

        if (EffectNode != null)
        {
            UEMonoTools.DestroyAllChildren(EffectNode, false);
        }

        // At the cap the button is disabled; otherwise an unaffordable next use also disables it,
        // and an affordable one gets the blue or gold looping effect.
        if (mTimesUsed == vip.level_conf[mInfo.VipLevel].max_midas_times && GetMoneyBtn != null)
        {
            mCost = vip.level_conf[mInfo.VipLevel].max_midas_times;
            GetMoneyBtn.SetEnable(false, true);
        }
        else
        {
            mCost = midas.midas_cost_cash[mTimesUsed];
            long numNeed = 0;
            if (cashData.CheckCash(midas.midas_cost_cash[mTimesUsed], ref numNeed, true, false))
            {
                if (cashData.BindCash > 0 || cashData.Cash == 0)
                {
                    UEGlobal.AddUIEffect(mEffectPath4, EffectNode.transform, null);
                }
                else if (cashData.Cash > 0)
                {
                    UEGlobal.AddUIEffect(mEffectPath2, EffectNode.transform, null);
                }
            }
            else
            {
                if (GetMoneyBtn != null)
                {
                    GetMoneyBtn.SetEnable(false, true);
                }
            }
        }

        if (cashData.BindCash > 0 || (cashData.Cash == 0 && GetMoneyBtn != null && DiamondIcon != null))
        {
            DiamondIcon.spriteName = DiamondIconBl;
            GetMoneyBtn.gameObject.GetComponent<UISprite>().spriteName = DiamondIconBl;
        }
        else if (cashData.Cash > 0 && GetMoneyBtn != null && DiamondIcon != null)
        {
            DiamondIcon.spriteName = DiamondIconG;
            GetMoneyBtn.gameObject.GetComponent<UISprite>().spriteName = DiamondIconG;
        }

        long levelMultiplier = (long)(UEGlobal.GetHostPlayer().Level * midas.goldfactor);
        // Label text follows the same rules as UpUIForTick: last table entry plus VIP text at the
        // cap, otherwise the next entry and the remaining count.
        if (mTimesUsed == vip.level_conf[mInfo.VipLevel].max_midas_times)
        {
            if (DiamondLabel != null)
            {
                DiamondLabel.text = midas.midas_cost_cash[vip.level_conf[mInfo.VipLevel].max_midas_times - 1].ToString();
            }
            
            if (GoldLabel1 != null)
            {
                GoldLabel1.text = (midas.midas_get_money[vip.level_conf[mInfo.VipLevel].max_midas_times-1] + levelMultiplier).ToString();
            }
            
            if (GetMoneyLabel != null)
            {
                string s = string.Format(UEGlobal.GetString("MIDAS_VIP"), mInfo.VipLevel + 1);
                
                if (mInfo.VipLevel == 20)
                {
                    GetMoneyLabel.text = UEGlobal.GetString("MIDAS_VIP_MAX");
                }
                else
                {
                    GetMoneyLabel.text = UIUtility.FormatVipText(s);
                }
            }
        }
        else
        {
            if (DiamondLabel != null)
            {
                DiamondLabel.text = midas.midas_cost_cash[mTimesUsed].ToString();
            }
            
            if (GoldLabel1 != null)
            {
                GoldLabel1.text = (midas.midas_get_money[mTimesUsed] + levelMultiplier).ToString();
            }
            
            if (GetMoneyLabel != null)
            {
                GetMoneyLabel.text = string.Format(UEGlobal.GetString("MIDAS_NORMAL"), vip.level_conf[mInfo.VipLevel].max_midas_times - mTimesUsed);
            }
        }
        // The hint only appears before the first request in this dialog and only while the button
        // is enabled.
        if (GetMoneyBtn.IsEnable() && touchCount == 0)
        {
            TouchTipObj.SetActive(true);
        }
        else
        {
            TouchTipObj.SetActive(false);
        }
    }

    //从服务器接受信息，用来同步金币阁的次数
    public void SetTimes(short times)
    {
        mTimesUsed = times;
        UpdateUI();
    }
    //显示获得的金币数,并根据是否暴击，使用UITweener
    public void SetGetMoney(int useCash, int useBindCash, long getMoney, short times)
    {
        mTimesUsed = times;
        UpdateUI();
        MIDAS_CONFIG midas = UEDataUtil.GetMidasConfig();
        
        if (midas == null)
        {
            return;
        }
        VIP_CONFIG vip = UEDataUtil.GetVipConfig();

        if (vip == null)
        {
            return;
        }
        long levelMultiplier = (long)(UEGlobal.GetHostPlayer().Level * midas.goldfactor);
        MidasData data = new MidasData();
        // When both currencies were spent, the row sums them and is marked bind. If neither is
        // above 0, data keeps its default values and critNum stays 0.
        if (useBindCash > 0 && useCash > 0)
        {
            data.diamondNum = useBindCash + useCash;
            data.goldNum = midas.midas_get_money[times - 1];
            // Integer ratio of gold received to base yield plus level bonus. With base 1000, bonus
            // 200 and getMoney 3600 this gives 3600 / 1200 = 3; goldNum keeps only the base 1000.
            data.critNum = (int)(getMoney / (midas.midas_get_money[times - 1] + levelMultiplier));
            data.bind = true;
            data.getMoney = getMoney;
            data.critFactor = levelMultiplier;
        }
        else if (useCash > 0)
        {
            data.diamondNum = useCash;
            data.goldNum = midas.midas_get_money[times - 1];
            data.critNum = (int)(getMoney / (midas.midas_get_money[times - 1] + levelMultiplier));
            data.bind = false;
            data.getMoney = getMoney;
            data.critFactor = levelMultiplier;
        }
        else if (useBindCash > 0)
        {
            data.diamondNum = useBindCash;
            data.goldNum = midas.midas_get_money[times - 1];
            data.critNum = (int)(getMoney / (midas.midas_get_money[times - 1] + levelMultiplier));
            data.bind = true;
            data.getMoney = getMoney;
            data.critFactor = levelMultiplier;
        }
        // Only a multiplier above 1 counts as a crit.
        if (data.critNum > 1)
        {
            mCrit = true;
        }
        else
        {
            mCrit = false;
        }

        UEHostTreasure cashData = UEGlobal.GetHostTreasure();
        
        if (cashData == null)
        {
            return;
        }

        LogObj.SetActive(false);
        //刷新乾坤点金的记录
        CellData.Add(data);
        if (ScrollView != null)
        {
            ScrollView.Init(CellData.Count, OnCreateScrollCell);
            ScrollView.UpdateView(-1);
            ScrollView.ScrollToBottom(false);
        }
        // Looks for a free crit label. The loop stops at the first inactive label in either pool.
        // When every slot of a pool is found active, that pool is hidden and moved back to origin
        // so new crits can reuse it.
        bool allFinish1 = true;
        bool allFinish2 = true;
        for (int i = 0; i < CritNum2;i++ )
        {
            if(!mCritLabels[i].gameObject.activeSelf)
            {
                allFinish1 = false;
                break;
            }
            if(!mCritLabels1[i].gameObject.activeSelf)
            {
                allFinish2 = false;
                break;
            }
        }
        if(allFinish1)
        {
            for (int i = 0; i < CritNum2;++i )
            {
                mCritLabels[i].gameObject.SetActive(false);
                mCritLabels[i].transform.localPosition = Vector3.zero;
            }
        }
        if(allFinish2)
        {
            for (int i = 0; i < CritNum2;++i )
            {
                mCritLabels1[i].gameObject.SetActive(false);
                mCritLabels1[i].transform.localPosition = Vector3.zero;
            }
        }
        // Takes the first hidden label in each pool and shows the multiplier with its tween only
        // on a crit. A non-crit still stops at that first free slot without showing anything.
        for (int i = 0; i < CritNum2;++i )
        {
            if(!mCritLabels[i].gameObject.activeSelf)
            {
                if(data.critNum > 1)
                {
                    mCritLabels[i].gameObject.SetActive(true);
                    mCritLabels[i].text = string.Format(UEGlobal.GetString("MIDAS_CRIT"), data.critNum);
                    UEUITools.PlayTween(mCritLabels[i].gameObject, 0, true);
                }
                break;
            }
        }
        for (int i = 0; i < CritNum2;++i )
        {
            if(!mCritLabels1[i].gameObject.activeSelf)
            {
                if(data.critNum > 1)
                {
                    mCritLabels1[i].gameObject.SetActive(true);
                    mCritLabels1[i].text = string.Format(UEGlobal.GetString("MIDAS_CRIT"), data.critNum);
                    UEUITools.PlayTween(mCritLabels1[i].gameObject, 0, true);
                }
                break;
            }
        }

        // Runs as a coroutine because it may wait frames for pooled coins to free up.
        StartCoroutine(SimulateGoldDrop(getMoney, data));
    }

    /// <summary>
    /// Fills a log row from CellData by index; cells without a DlgMidasCell component are skipped.
    /// </summary>
    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        DlgMidasCell subItem = item.GetComponent<DlgMidasCell>();
        if (subItem != null)
        {
            subItem.Init(index, CellData[index]);
        }
    }

    /// <summary>
    /// Written as a coroutine; it waits a frame whenever no pooled coin is idle.
    /// </summary>
    public IEnumerator SimulateGoldDrop(long money, MidasData data)
    {
        // Picks the coin count and shake tweens by multiplier: 1 gives 5 coins, other values below
        // 5 (including 0) give 10, exactly 5 gives 15 with the extra sprites, and above 5 gives
        // 20.
        int SpriteNum = 0;
        if(data.critNum == 1)
        {
            SpriteNum = CritNoNum;
        }
        else if(data.critNum < CritNoNum)
        {
            UEUITools.PlayTween(this.gameObject, -2, true);
            UEUITools.PlayTween(this.gameObject, 2, true);
            SpriteNum = CritNum2;
        }
        else if(data.critNum == CritNoNum)
        {
            if(TweenSprite1 != null && TweenSprite2 != null)
            {
                TweenSprite1.gameObject.SetActive(true);
                TweenSprite2.gameObject.SetActive(true);
            }
            UEUITools.PlayTween(this.gameObject, -2, true);
            UEUITools.PlayTween(this.gameObject, 3, true);
            SpriteNum = CritNum3;
        }
        else if(data.critNum > 5)
        {
            if(TweenSprite1 != null && TweenSprite2 != null)
            {
                TweenSprite1.gameObject.SetActive(true);
                TweenSprite2.gameObject.SetActive(true);
            }
            UEUITools.PlayTween(this.gameObject, -2, true);
            UEUITools.PlayTween(this.gameObject, 4, true);
            SpriteNum = CritNum4;
        }

        List<int> indexList = new List<int>();
        int nActiveNum = 0;
        for(int j = 0; j < SpritesMaxNum; ++j)
        {
            if (mSpritesLst[j].activeSelf)
            {
                indexList.Add(j);
                nActiveNum++;
            }
        }
        // If more than 50 of the 80 coins are still active, FreeSprites calls ReduceWaitTime on
        // each of them so they finish sooner and free slots for this batch.
        if (nActiveNum > 50)
            FreeSprites(indexList);

        // The counter only advances when an idle coin is found. If every coin is active, the loop
        // yields a frame so that coins in flight can land and free up.
        for (int i = 0; i < SpriteNum;)
        {
            // Records the count before scanning, so an unchanged count means no idle coin was
            // found this frame.
            int placed = i;
            for (int j = 0; j < SpritesMaxNum;++j )
            {
                if(!mSpritesLst[j].activeSelf)
                {
                    mSpritesLst[j].SetActive(true);
                    ActiveSpriteData activeData = new ActiveSpriteData();
                    activeData.index = j;
                    activeData.time = Time.realtimeSinceStartup;
                    mSpritesActiveTimeLst[j] = activeData;
                    UIPara para = mSpritesLst[j].GetComponent<UIPara>();
                    if (para != null)
                    {
                        para.SpritesLst = mSpritesLst;
                        // Each coin carries an equal integer share: 3600 over 10 coins gives 360
                        // each, while 1003 over 5 gives 200, leaving 3 unassigned.
                        para.MoneyEachTime = (int)(money / SpriteNum);
                        para.MoneyGet = (int)(money / SpriteNum);
                    }
                    i++;
                    break;
                }
            }
            if (placed == i)
            {
                yield return null;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Takes indexes into mSpritesLst, as collected by SimulateGoldDrop.
    /// </summary>
    public void FreeSprites(List<int> lst)
    {
        for(int i = 0; i < lst.Count;++i)
        {
            UIPara para = mSpritesLst[lst[i]].GetComponent<UIPara>();
            if(para != null)
            {
                para.ReduceWaitTime();
            }
        }
    }

    //显示仓库里面的金币数量
    public void SetGoldNum(long num)
    {
        GoldNum += num;
        if (GoldLabel != null)
        {
            if (GoldNum > 999999)
            {
                GoldLabel.text = string.Format(UEGlobal.GetString("MATH_MILLION"), GoldNum / 10000);
            }
            else
            {
                GoldLabel.text = GoldNum.ToString();
            }
        }
    }

    /// <summary>
    /// Shows current vital over the maximum for the host player's level. Levels are 1-based, so
    /// level 30 reads max_vital[29]; a level outside the table gives a maximum of 0, and with no
    /// config the label shows "-/-".
    /// </summary>
    public void DisplayVital()
    {
        if (StrengthLabel != null)
        {
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            
            if (hostPlayer == null)
            {
                return;
            }

            UEHostTreasure treasure = UEGlobal.GetHostTreasure();
            
            if (treasure == null)
            {
                return;
            }

            LEVEL_VITAL_MAX_CONFIG vitalMax = UEDataUtil.GetVitalMaxConfig();
            if (vitalMax != null)
            {
                int maxVital = (hostPlayer.Level - 1 >= 0 && hostPlayer.Level - 1 < vitalMax.max_vital.Length) ? vitalMax.max_vital[hostPlayer.Level - 1] : 0;

                StrengthLabel.text = string.Format("{0}/{1}", treasure.CurVital, maxVital);
            }
            else
            {
                StrengthLabel.text = "-/-";
            }
        }
    }

    public void OnHelpClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgCashHelp>(false);
    }

    /// <summary>
    /// Drops the pool lists after base cleanup; the pooled objects themselves are children of this
    /// panel.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        mSpritesLst = null;
        mSpritesActiveTimeLst = null;
        mCritLabels = null;
        mCritLabels1 = null;
    }
}
