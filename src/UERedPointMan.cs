/*
 * Collects every red-point rule object and, on a throttled tick, turns their answers into one
 * show/hide call per UI button. The constructor fills mNewPointDic with the toggled new-type
 * points, copies them into mPoints, then appends the rest. Each refresh rebuilds mBtnDic from
 * scratch: for every point it reads the buttons, asks CanShow and GetRedPointType, and merges the
 * answer into that button's BtnState, because many points share buttons such as the main-screen
 * opener. Only after all points are merged is the final state pushed to the buttons, so no point's
 * answer overwrites another's.
 */
using System.Collections.Generic;

public class UERedPointMan
{
    /// <summary>
    /// Minimum gap in milliseconds between refreshes, compared against UETimeUtil.GetMilliSecond in
    /// Tick.
    /// </summary>
    public const uint TICK_INTERVAL = 800;
    /// <summary>
    /// All rule objects evaluated by Tick, both the new-type points and the others.
    /// </summary>
    List<UERedPointBase> mPoints;
    /// <summary>
    /// Merged state per button for the current refresh; cleared at the start of each one.
    /// </summary>
    Dictionary<DlgButton, BtnState> mBtnDic;
    /// <summary>
    /// Time of the last refresh; it starts at zero, so the first refresh runs once the clock is
    /// past 800 ms.
    /// </summary>
    uint mLastTickTime;
    /// <summary>
    /// Lookup used by ShowNewRedPoint; the same objects are also held in mPoints.
    /// </summary>
    Dictionary<RedPointNewType, UERedPointNewBase> mNewPointDic;

    public enum RedPointNewType
    {
        Title,
        LeagueApply,
        Activity,
        PVPActivity,
        FeederTask,
        Welfare,
        WelfareRecharge,
        Battle,
        ChaosWar,
        Sacrifice,
        RandomShop,
        FullExpExchange,
        ServerLevel,
        CampBattle,
        HomeMainTain,
        Horcrux,
        ChatSkin,
    }

    public UERedPointMan()
    {
        mBtnDic = new Dictionary<DlgButton, BtnState>();
        mPoints = new List<UERedPointBase>();
        mNewPointDic = new Dictionary<RedPointNewType, UERedPointNewBase>();
        AddNewRedPoints();
        var it = mNewPointDic.GetEnumerator();
        while (it.MoveNext())
        {
            mPoints.Add(it.Current.Value);
        }
        AddOtherRedPoints();
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so each type can be registered once; only types
    /// registered here can be toggled through ShowNewRedPoint, and any other value is ignored
    /// there.
    /// </summary>
    void AddNewRedPoints()
    {
        mNewPointDic.Add(RedPointNewType.Title, new UERedPointTitle());
        mNewPointDic.Add(RedPointNewType.LeagueApply, new UERedPointNewLeagueApply());
        mNewPointDic.Add(RedPointNewType.Activity, new UERedPointNewActivity());
        mNewPointDic.Add(RedPointNewType.PVPActivity, new UERedPointNewPVPActivity());
        mNewPointDic.Add(RedPointNewType.FeederTask, new UERedPointNewFeederTask());
        mNewPointDic.Add(RedPointNewType.Welfare, new UERedPointNewWelfare());
        mNewPointDic.Add(RedPointNewType.WelfareRecharge, new UERedPointNewWelfareRecharge());
        mNewPointDic.Add(RedPointNewType.Battle, new UERedPointNewBattle());
        mNewPointDic.Add(RedPointNewType.ChaosWar, new UERedPointNewChaosWar());
        mNewPointDic.Add(RedPointNewType.Sacrifice, new UERedPointNewSacrifice());
        mNewPointDic.Add(RedPointNewType.RandomShop, new UERedPointNewRandomShop());
        mNewPointDic.Add(RedPointNewType.FullExpExchange, new UERedPointNewFullExp());
        mNewPointDic.Add(RedPointNewType.ServerLevel, new UERedPointNewServerLevel());
        mNewPointDic.Add(RedPointNewType.CampBattle, new UERedPointNewCampBattle());
        mNewPointDic.Add(RedPointNewType.Horcrux, new UERedPointNewHorcrux());
        mNewPointDic.Add(RedPointNewType.ChatSkin, new UERedPointNewChatSkin());
    }

    /// <summary>
    /// Points added here are evaluated by Tick but cannot be reached by type through
    /// ShowNewRedPoint.
    /// </summary>
    void AddOtherRedPoints()
    {
        if (mPoints != null)
        {
            mPoints.Add(new UERedPointFreeLottery());
            mPoints.Add(new UERedPointSkillRune());
            mPoints.Add(new UERedPointActiveServant());
            mPoints.Add(new UERedPointUnlockSkin());
            mPoints.Add(new UERedPointUnlockFashion());
            mPoints.Add(new UERedPointUnlockFlash());
            mPoints.Add(new UERedPointFinishedAchievement());
            mPoints.Add(new UERedPointSkillPassive());
            mPoints.Add(new UERedPointEquipCompose());
            mPoints.Add(new UERedPointReinforce());
            mPoints.Add(new UERedPointServantSkillActive());
            mPoints.Add(new UERedPointSignIn());
            mPoints.Add(new UeRedPointMount());
            mPoints.Add(new UERedPointFeederTaskGetAward());
            mPoints.Add(new UERedPointArena3V3());
            mPoints.Add(new UERedPointAreanOffLineSettlement());
            mPoints.Add(new UERedPointLeagueActivity());
            mPoints.Add(new UERedPointSevenDays());
            mPoints.Add(new UERedPointWelfareOther());
            mPoints.Add(new UERedPointWelfareRecharge());
            mPoints.Add(new UERedPointAuctionSell());
            mPoints.Add(new UERedPointUpgradeAdventrueGold());
            mPoints.Add(new UERedPointUpgradeAdventrueNormal());
            mPoints.Add(new UERedPointMountUpgrade());
            mPoints.Add(new UERedPointWingUpgrade());
            mPoints.Add(new UERedPointWing());
            mPoints.Add(new UERedPointWingQuenching());
            mPoints.Add(new UERedPointTimeLimtiActivity());
            mPoints.Add(new UERedPointDailyTask());
            mPoints.Add(new UERedPointVipGift());
            mPoints.Add(new UERedPointServantSummonSlot());
            mPoints.Add(new UERedPointGemInlay());
            mPoints.Add(new UERedPointServantUpgradeLevel());
            mPoints.Add(new UERedPointSkillBlood());
            mPoints.Add(new UERedPointSacrifice());
            mPoints.Add(new UERedPointWeeklyTask());
            mPoints.Add(new UERedPointSkillLeague());
            mPoints.Add(new UERedPointSkillPerfusion());
            mPoints.Add(new UERedPointLeagueWelfare());
            mPoints.Add(new UERedPointMountEquip());
            mPoints.Add(new UERedPointMountEquipUpgrade());
            mPoints.Add(new UERedPointFreeMountLottery());
            mPoints.Add(new UERedPointCampBattle());
            mPoints.Add(new UERedPointNewHomeMainTain());
            mPoints.Add(new UERedPointHorcrux());
            mPoints.Add(new UERedPointHorcruxLattice());
            mPoints.Add(new UERedPointHorcruxYellow());
            mPoints.Add(new UERedPointHomeCompose());
            mPoints.Add(new UERedPointHomeGift());
            mPoints.Add(new UERedPointHomeUpgrade());
            mPoints.Add(new UERedPointRedPacket());
            mPoints.Add(new UERedPointChatSkin());
            mPoints.Add(new UERedPointEquipSoulInlay());
            mPoints.Add(new UERedPointMedalUpgrade());
            mPoints.Add(new UERedPointMilitaryTitleLevel());
            mPoints.Add(new UERedPointServantEquip());
            mPoints.Add(new UERedPointCommonCultivateSkin());
            mPoints.Add(new UERedPointCommonCultivateHorcrux());
            mPoints.Add(new UERedPointCommonCultivateHorcrux1());
            mPoints.Add(new UERedPointCommonCultivateFlash());
            mPoints.Add(new UERedPointCommonCultivateMount());
            mPoints.Add(new UERedPointCommonCultivateMount1());
            mPoints.Add(new UERedPointCommonCultivateMount2());
            mPoints.Add(new UERedPointCommonCultivateWing());
            mPoints.Add(new UERedPointCommonCultivateWing1());
            mPoints.Add(new UERedPointCommonCultivateWing2());
            mPoints.Add(new UERedPointCommonCultivateTitle());
        }
    }

    public void Tick(uint deltime)
    {

        // Throttle: with the last refresh at 1000 ms, a call at 1800 ms (gap 800) returns early
        // and a call at 1801 ms refreshes.
        if (UETimeUtil.GetMilliSecond() - mLastTickTime <= TICK_INTERVAL)
        {
            return;
        }
        mLastTickTime = UETimeUtil.GetMilliSecond();

        
        if (mPoints != null)
        {
            // Clearing first means a button that no point lists any more gets no further
            // ShowRedPoint call from here.
            mBtnDic.Clear();
            for (int i = 0; i < mPoints.Count; i++)
            {
                if (mPoints[i] != null)
                {
                    List<DlgButton> btns = mPoints[i].GetRedPointBtns();
                    // Points with a null or empty button list are skipped without calling CanShow.
                    if (btns != null && btns.Count > 0)
                    {
                        SetBtns(btns, mPoints[i].CanShow(), mPoints[i].GetRedPointType());
                    }
                }
            }
            // Applying after the loop gives each button one ShowRedPoint call carrying the merged
            // result of every point that lists it.
            var it = mBtnDic.GetEnumerator();
            while (it.MoveNext())
            {
                if (it.Current.Key != null)
                {
                    it.Current.Key.ShowRedPoint(it.Current.Value.isShow, it.Current.Value.redPointType);
                }
            }
        }
    }

    /// <summary>
    /// Merges one point's answer into each listed button. A button shows if any point wants it
    /// shown, and among showing points the larger RedPointType enum value wins. For example, hidden
    /// A, then shown A, then shown B with B greater than A ends shown with B; a later hidden point
    /// changes nothing.
    /// </summary>
    void SetBtns(List<DlgButton> btns, bool isShow, DlgButton.RedPointType type)
    {
        for (int i = 0; i < btns.Count; i++)
        {
            if (btns[i] != null)
            {
                BtnState state;
                // BtnState is a class, so changes made to state here update the entry already
                // stored in mBtnDic without writing it back.
                if (mBtnDic.TryGetValue(btns[i], out state))
                {
                    if (isShow)
                    {
                        if (state.isShow)
                        {
                            if (type > state.redPointType)
                            {
                                state.redPointType = type;
                            }
                        }
                        else
                        {
                            // A stored state that was hidden takes the type of the first point
                            // that wants it shown, whatever its value.
                            state.redPointType = type;
                        }
                        state.isShow = true;
                    }
                }
                else
                {
                    // The first point to list a button sets its state, shown or not; a hidden
                    // state keeps this type until a showing point replaces it.
                    state = new BtnState();
                    state.isShow = isShow;
                    state.redPointType = type;
                    mBtnDic.Add(btns[i], state);
                }
            }
        }
    }

    /// <summary>
    /// Forwards a visibility flag to the registered new-type point; unregistered types and a null
    /// dictionary do nothing.
    /// </summary>
    public void ShowNewRedPoint(RedPointNewType type, bool isShow)
    {
        UERedPointNewBase point;
        if (mNewPointDic != null && mNewPointDic.TryGetValue(type, out point))
        {
            point.ShowRedPoint(isShow);
        }
    }

    public class BtnState
    {
        public bool isShow;
        public DlgButton.RedPointType redPointType;
    }
}
