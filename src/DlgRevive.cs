/*
 * Runs the death dialog: a free revive that unlocks after a countdown, and a paid revive. SetTimes
 * reads the resurrect config entry for the given count and fills in the HP restored, the item or
 * cash price, and whether paying is allowed. It then starts the countdown counter. Tick closes the
 * dialog once the host is alive again, runs the countdown, and can click the free button by itself
 * when auto reborn is on and CheckCanAutoReborn allows it. OnHide stores the count and the seconds
 * left on the host player.
 */
using System;
using UnityEngine;

public class DlgRevive : DlgPanel
{
    #region UI Attribute

    public DlgButton FreeBtn;
    public DlgButton PayBtn;
    public UILabel TimeLabel;
    public UILabel HpLabel1;
    public UILabel DiamondLabel;
    public UILabel HpLabel2;
    public UILabel TitleLabel;
    public UISprite GoldSprite;
    public UISprite ItemSprite;
    public GameObject NormalNode;
    public GameObject SpecialNode;
    public UILabel LeftTimes_Label;

    public GameObject FreeNode;
    public GameObject PayNode;

    public GameObject NormalFreeParentNode;
    public GameObject OnlyFreeParentNode;
    #endregion

    private string mTitleName;
    private int mValue;
    private int mTimes;
    private int mDelay;

    /// <summary>
    /// ID of the RESURRECT_TIME_CONFIG record that SetTimes reads.
    /// </summary>
    private const uint ConfID = 2583;
    /// <summary>
    /// This counter runs in milliseconds: SetTimes sets its period to mDelay * 1000, and the code
    /// turns the time left back into whole seconds.
    /// </summary>
    private UECounter mCounter;

    private const string IconBlueDiamond    = "common_ico_diamond_blue";
    private const string IconGoldDiamond    = "common_ico_diamond_gold";

    private UECounter mStateCounter = null;
    /// <summary>
    /// Cleared when the price cannot be paid, when the map forbids reviving in place, or when no
    /// instance revives are left. Only used to enable PayBtn.
    /// </summary>
    private bool CanPayUse = true;

    public override void OnInit()
    {
        base.OnInit();
        FreeBtn.SetOnClickCallback(OnFreeBtnClick);
        PayBtn.SetOnClickCallback(OnPayBtnClick);
        // The free button starts disabled. SetTimes enables it at once when the delay is 0, and
        // Tick enables it later when the countdown ends.
        FreeBtn.SetEnable(false,true);

        mStateCounter = new UECounter();
        mStateCounter.period = 500;
        // With a 500 period, this counter makes Tick check about twice a second whether the host
        // is still dead.
        mStateCounter.pause = false;
    }

    public void OnFreeBtnClick()
    {
        // When auto reborn is not allowed, a running robot is switched with SetRun(false) before
        // the free revive is sent with argument 1.
        if (!CheckCanAutoReborn())
        {
            UERobot robot = UEGlobal.GetRobot();
            if (robot != null && robot.IsRunning())
                robot.SetRun(false, UERobot.RobotSourceType.SOURCE_MANNUAL);
        }
        UEC2SCmd.UEGSC2SRessurect(1);
    }

    public void OnPayBtnClick()
    {
        
        // Same check as the free button, but SetRun is passed true here, and the resurrect command
        // is sent with argument 0.
        if (!CheckCanAutoReborn())
        {
            UERobot robot = UEGlobal.GetRobot();
            if (robot != null && robot.IsRunning())
                robot.SetRun(true, UERobot.RobotSourceType.SOURCE_MANNUAL);
        }
        UEC2SCmd.UEGSC2SRessurect(0);    
    }

    public void SetName(string title)
    {
        mTitleName = title;
        TitleLabel.text = string.Format(UEGlobal.GetString("REVIVE_KILLER"), mTitleName);
    }

    public override void OnHide()
    {
        base.OnHide();

        if (UEGlobal.GetHostPlayer() == null)
            return;

        UEGlobal.GetHostPlayer().Revive_Times = mTimes;

        int restTime = 0;
        // restTime stays 0 once the countdown has run out. Otherwise it is the time left truncated
        // to whole seconds, so a 10000 period with 3500 counted stores 6.
        if (mCounter != null && (int)(mCounter.period - mCounter.counter) > 0)
        {
            restTime = (int)((mCounter.period - mCounter.counter) / 1000);
        }
        UEGlobal.GetHostPlayer().Revive_Delay = restTime;
    }

    public void SetTimes(int count, int delay, int instance_reborn_times = 0)
    {
        if (NormalNode != null && SpecialNode != null)
        {   
            bool isNormal = CheckCanAutoReborn();
            NormalNode.SetActive(isNormal);
            SpecialNode.SetActive(!isNormal);
        }

        // Nodes are switched even for a count below 1, but nothing else is set in that case.
        if (count < 1)
            return;
        if (null == mTitleName)
            TitleLabel.text = string.Format(UEGlobal.GetString("REVIVE_DEAD"));

        mTimes = count;
        mDelay = delay;

        DataMan man = UEGlobal.GetGame() != null ? UEGlobal.GetDataMan() : null;
        if (man == null)
            return;

        DATA_TYPE dataType;
        RESURRECT_TIME_CONFIG conf = (RESURRECT_TIME_CONFIG)man.GetData(ConfID, ID_SPACE.ID_SPACE_CONFIG, out dataType);
        if (dataType != DATA_TYPE.DT_RESURRECT_TIME_CONFIG || conf == null)
            return;
        // The count is clamped to the config list and then used as a 1-based index. Count 2 reads
        // entry [1], and count 7 with 5 entries reads entry [4].
        if (count > conf.ResurrectList.Length)
            count = conf.ResurrectList.Length;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
            return;

        TimeLabel.text = string.Format("({0})", mDelay);
        if (mDelay == 0)
        {
            FreeBtn.SetEnable(true,true);
        }

        // For example, MaxHP 10000 and a free recover of 0.3 display 3000(30%).
        HpLabel1.text = string.Format("{0}({1}%)", (int)(host.MaxHP * conf.resurrect_free_hp_recover), (int)(conf.resurrect_free_hp_recover * 100));

        long nCount = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemTotalNum(conf.ResurrectList[count - 1].resurrect_item_tid);
        // Holding enough of the configured item makes the price that item. The item icon replaces
        // the diamond, and DiamondLabel shows the item count.
        if (nCount > 0 && nCount >= conf.ResurrectList[count - 1].resurrect_item_num )
        {
            string strName = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetAllItemsByTid(conf.ResurrectList[count - 1].resurrect_item_tid)[0].Name;
            DiamondLabel.text = string.Format("{0}",conf.ResurrectList[count - 1].resurrect_item_num);
            DATA_TYPE dataType2;
            DATA_ESSENCE essence = UEGlobal.GetDataMan().GetData(conf.ResurrectList[count - 1].resurrect_item_tid, ID_SPACE.ID_SPACE_ESSENCE, out dataType2) as DATA_ESSENCE;
            UEUITools.SetSpriteName(ItemSprite, UIUtility.GetIconName(essence.item_prop.icon_path), UEUITools.SpriteSetType.None);
			CanPayUse = true;   
			ItemSprite.gameObject.SetActive(true);
			GoldSprite.gameObject.SetActive(false);
        }
        else
        {
			ItemSprite.gameObject.SetActive(false);
			GoldSprite.gameObject.SetActive(true);
            UEHostTreasure treasure = UEGlobal.GetHostTreasure();
            if (treasure == null)
                return;

            long cash = 0;
            // CheckCash decides whether the price can be paid. The blue diamond shows when bind
            // cash alone covers it and the gold one otherwise. A price that cannot be paid turns
            // red and disables paying.
            if (treasure.CheckCash(conf.ResurrectList[count - 1].resurrect_cash_price, ref cash))
            {
                CanPayUse = true;
                if (treasure.BindCash >= conf.ResurrectList[count - 1].resurrect_cash_price)
                {
                    GoldSprite.spriteName = IconBlueDiamond;
                }
                else
                {
                    GoldSprite.spriteName = IconGoldDiamond;
                }
                DiamondLabel.color = Color.white;
            }
            else
            {
                GoldSprite.spriteName = IconGoldDiamond;
                DiamondLabel.color = Color.red;
                CanPayUse = false;
            }

            DiamondLabel.text = string.Format("{0}", conf.ResurrectList[count - 1].resurrect_cash_price); 
        }

        bool isInInstanceCannotReborn = false;


        if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null)
        {
            DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig(UEGlobal.GetDungeon().CurTemplID);//获得副本配置类
            // A dungeon with reborn_times_max of 0 or less, a camp battle map and the chaos maze
            // each forbid the paid revive in place.
            if (config != null && config.reborn_times_max <= 0)//0为不能原地复活
            {
                isInInstanceCannotReborn = true;
                CanPayUse = false;
            }

        }
        if (UEGlobal.GetCampBattleMan() != null && UEGlobal.GetCampBattleMan().IsInCampBattleMap())
        {
            isInInstanceCannotReborn = true;
            CanPayUse = false;
        }
        //幻色塔不能原地复活
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            isInInstanceCannotReborn = true;
            CanPayUse = false;

        }
        if (FreeNode != null && PayNode != null && NormalFreeParentNode != null && OnlyFreeParentNode != null)
        {
            // When reviving in place is forbidden, the pay node is hidden and the free node is
            // moved to the position used when it is the only option.
            PayNode.SetActive(!isInInstanceCannotReborn);
            if (isInInstanceCannotReborn)
            {
                FreeNode.transform.position = OnlyFreeParentNode.transform.position;
            }
            else
            {
                FreeNode.transform.position = NormalFreeParentNode.transform.position;
            }
        }
        if (!isInInstanceCannotReborn)
        {
            if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null)
            {
                UEDungeon dungeon = UEGlobal.GetDungeon();
                DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig(dungeon.CurTemplID);
                if (config != null)
                {
                    // Instance revives left are the max minus the ones already used, for example 3
                    // - 1 = 2. At 0 or below, the count shows 0 and paying is disabled.
                    int leftTimes = config.reborn_times_max - instance_reborn_times;
                    if (leftTimes <= 0)
                    {
                        leftTimes = 0;
                        CanPayUse = false;
                    }
                    if (LeftTimes_Label != null)
                    {
                        LeftTimes_Label.text = string.Format(UEGlobal.GetString("REVIVE_TIMES"), leftTimes.ToString());
                    }
                }
                else
                {
                    if (LeftTimes_Label != null)
                    {
                        LeftTimes_Label.text = null;
                    }
                }
            }
            else
            {
                if (LeftTimes_Label != null)
                {
                    LeftTimes_Label.text = null;
                }
            }

            // PayBtn is enabled or disabled only here. When reviving in place is forbidden, it
            // keeps its earlier state, but its node is hidden.
            if (CanPayUse)
            {
                PayBtn.SetEnable(true, false);
            }
            else
            {
                PayBtn.SetEnable(false, true);
            }
        }
       
        float hpReserve = conf.ResurrectList[count - 1].resurrect_hp_recover;
        int hp_value = BelraVex.UEMathUtil.FloatToInt(host.MaxHP * hpReserve, 0);
        // The ratio becomes a percentage rounded to one decimal after adding 0.00002, so 0.25
        // gives 25.002 and displays 25.
        float percentage = (float)Math.Round((hpReserve + 0.00002f) * 100f, 1); 
        HpLabel2.text = string.Format("{0}({1}%)", hp_value, percentage);
        mCounter = new UECounter();
        // Reset restarts the countdown from the new delay, for example 5 seconds as a period of
        // 5000.
        mCounter.period = (uint)(mDelay * 1000);
        mCounter.Reset(false);
    }

    protected override void Tick()
    {
        base.Tick();

        // Every 500 ms: if the host is alive, the dialog closes; otherwise the counter restarts
        // for the next check.
        if (mStateCounter != null && mStateCounter.IncCounter(UEGlobal.GetTickTime()))
        {
            UEHostPlayer hp = UEGlobal.GetHostPlayer();
            if (hp != null && !hp.IsDead())
            {
                Close();
            }
            else
            {
                mStateCounter.Reset(false);
            }
        }

        if (mCounter == null)
            return;
        if (!mCounter.IsFull())
        {  
            mCounter.IncCounter(UEGlobal.GetTickTime());
            // Shows the time left in whole seconds, truncated, so 2400 ms left displays 2.
            int v = (int)((mCounter.period - mCounter.counter) / 1000);
            TimeLabel.text = string.Format("({0})", v);
            if (v <=  -1)
            {
                FreeBtn.SetEnable(true,true);
            }
        }
        else
        {
            // Once the counter is full, the free button is enabled and the label is fixed at (0)
            // on every following Tick.
            FreeBtn.SetEnable(true,true);
            TimeLabel.text = string.Format("(0)");

            // auto reborn
            if (UEGlobal.GetConfig().GameSet.autoReborn && CheckCanAutoReborn())
            {
                FreeBtn.SimulateClick();
                //这里未做限定, 会持续不断发协议
            }
        }
    }

    /// <summary>
    /// Auto reborn needs a running robot, the special ID config and a host player. It is refused
    /// during league war, on a camp battle map, or inside a listed zone when the config flags for
    /// these are above 0.
    /// </summary>
    private bool CheckCanAutoReborn()
    {
        // 未开启挂机, 则不能使用
        UERobot robot = UEGlobal.GetRobot();
        if (robot == null || !robot.IsRunning())
            return false;

        SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
        if (config == null)
            return false;

        UEHostPlayer p = UEGlobal.GetHostPlayer();
        if (p == null)
            return false;

        // 是否在帮战时禁用
        if (config.use_LeagueWar_ForbidAutoreborn > 0)
        {
            if (p.IsInLeagueWarState())
            {
                return false;
            }
        }

        // 是否在运镖地图
        if (config.use_CampBattle_ForbidAutoreborn > 0)
        {
            UECampBattleMan campBattle = UEGlobal.GetCampBattleMan();
            if (campBattle != null && campBattle.IsInCampBattleMap())
            {
                return false;
            }
        }

        // 是否在竞技场
        if (config.use_SpecialArean_ForbidAutoreborn > 0)
        {
            // 没有从db读取到禁止区域的信息
            System.Collections.Generic.List<UIDataAutoReBornForbid> listZone = UIDataUtil.GetLstAutoReborn();
            if (listZone != null)
            {
                for (int i = 0; i < listZone.Count; i++)
                {
                    // A zone applies only in its own instance. The host is inside it when
                    // MagnitudeH of its offset from the zone point is below the zone's Distance.
                    if (listZone[i].InstanceId == UEGlobal.GetCurWorld().InstanceID)
                    {
                        UnityEngine.Vector3 point = new UnityEngine.Vector3(listZone[i].x, listZone[i].y, listZone[i].z);
                        if (BelraVex.UEMathUtil.MagnitudeH(point - p.GetPos()) < listZone[i].Distance)
                            return false;
                    }
                }
            }
        }

        // success
        return true;
    }
}
