/*
 * Runs the lottery dialog. OnInit binds each draw widget to a fund type and a one- or ten-draw
 * mode, starts the background effects and sets up the category tab grid. Choosing a category, by
 * grid click or OperateCall with 0 to 3, shows that category's widgets and hides all others. The
 * shown list is kept in mCurShowLotteryTypeLst for UpdateView, Tick and OnClose to walk. Tick acts
 * once per 1000 ms, ticking the shown widgets and refreshing red points on the first two tabs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DlgLottery : Dlg3DPanel
{

    public GameObject[] Dlg2DWidgets;
    public Transform EffectRootBall;
    public Transform EffectRootPrize; 
    public Transform EffectRootNormal;

    public DlgLotteryType MoneyOneLottery;
    public DlgLotteryType MoneyTenLottery;
    public DlgLotteryType CashOneLottery;
    public DlgLotteryType CashTenLottery;
    public DlgLotteryType HornorLottery;
    public DlgLotteryType JusticeLottery;
    public DlgLotteryType MountMoneyOneLottery;
    public DlgLotteryType MountMoneyTenLottery;
    public DlgLotteryType MountCashOneLottery;
    public DlgLotteryType MountCashTenLottery;
    public DlgLotteryType CampAOneLottery;
    public DlgLotteryType CampATenLottery;
    public DlgLotteryType CampBOneLottery;
    public DlgLotteryType CampBTenLottery;
    public DlgLotteryType MedalBindCashOneLottery;
    public DlgLotteryType MedalBindCashTenLottery;
    public DlgLotteryType MedalCashOneLottery;
    public DlgLotteryType MedalCashTenLottery;
    public DlgButton HelpBtn;

    public DlgSimpleGridView LotteryTypeView;

    public DlgButton JapanlinkBtn;
    public DlgButton Japanlink2Btn;
    

    /// <summary>
    /// Starts as LUCK while mCurShowLotteryTypeLst is still null, and ChangeLotteryType ignores a
    /// choice equal to this value. Picking LUCK from the grid before any other category is
    /// therefore ignored, and the list stays null.
    /// </summary>
    private SHOW_LOTTERY_TYPE mCurShowLotteryType = SHOW_LOTTERY_TYPE.LUCK;

    /// <summary>
    /// Null until ShowLotteryType first runs; every loop over it checks for null, and entries are
    /// null for unassigned widgets.
    /// </summary>
    private List<DlgLotteryType> mCurShowLotteryTypeLst;

    public string EffectPathBall = "Effect&UI&Prefabs&UI_10LianChou_Qiu";
    public string EffectPathPrize = "Effect&UI&Prefabs&UI_10LianChou_Qiu";
    public string EffectPathNormal = "Effect&UI&Prefabs&UI_10LianChou_FaZhen";
    public string EffectPathNormal1= "Effect&UI&Prefabs&UI_10LianChou_BeiJing";
    private UIEffect mBallEffect;
    private UIEffect mBgEffect;
    private UIEffect mBgEffect1;
    private bool haveInitEffects;

    /// <summary>
    /// In seconds; it is passed to WaitForSeconds in ShowResultDlg.
    /// </summary>
    public float ShowResultDlgTime = 3.0f;
    
    private UECounter mCounter ;
    
    public override void OnInit()
    {
        base.OnInit();

        mCounter = new UECounter();
        // In milliseconds, matching the delta that Tick feeds in.
        mCounter.period = 1000;

        if( null != MoneyOneLottery )
        {
            MoneyOneLottery.SetLotteryType(UELottery.FUND_TYPE.MONEY,UELottery.DRAW_TYPE.ONE_TIME );
        }

        if( null != MoneyTenLottery )
        {
            MoneyTenLottery.SetLotteryType(UELottery.FUND_TYPE.MONEY,UELottery.DRAW_TYPE.TEN_TIME );
        }

        if( null != CashOneLottery )
        {
            CashOneLottery.SetLotteryType(UELottery.FUND_TYPE.CASH,UELottery.DRAW_TYPE.ONE_TIME );
        }

        if( null != CashTenLottery )
        {
            CashTenLottery.SetLotteryType(UELottery.FUND_TYPE.CASH,UELottery.DRAW_TYPE.TEN_TIME );
        }

        if( null != HornorLottery )
        {
            HornorLottery.SetLotteryType(UELottery.FUND_TYPE.HONOR,UELottery.DRAW_TYPE.ONE_TIME );
        }

        if( null != JusticeLottery )
        {
            JusticeLottery.SetLotteryType(UELottery.FUND_TYPE.JUSTICE,UELottery.DRAW_TYPE.ONE_TIME );
        }
        if (null != MountMoneyOneLottery) 
        {
            MountMoneyOneLottery.SetLotteryType(UELottery.FUND_TYPE.MONEY_MOUNT,UELottery.DRAW_TYPE.ONE_TIME );
        }
        if (null != MountMoneyTenLottery) 
        {
            MountMoneyTenLottery.SetLotteryType(UELottery.FUND_TYPE.MONEY_MOUNT,UELottery.DRAW_TYPE.TEN_TIME );
        }
        if (null != MountCashOneLottery) 
        {
            MountCashOneLottery.SetLotteryType(UELottery.FUND_TYPE.CASH_MOUNT,UELottery.DRAW_TYPE.ONE_TIME );
        }
        if (null != MountCashTenLottery) 
        {
            MountCashTenLottery.SetLotteryType(UELottery.FUND_TYPE.CASH_MOUNT,UELottery.DRAW_TYPE.TEN_TIME );
        }
        if (null != CampAOneLottery) 
        {
            CampAOneLottery.SetLotteryType(UELottery.FUND_TYPE.CAMPA,UELottery.DRAW_TYPE.ONE_TIME );
        }
        if (null != CampATenLottery) 
        {
            CampATenLottery.SetLotteryType(UELottery.FUND_TYPE.CAMPA,UELottery.DRAW_TYPE.TEN_TIME );
        }
        if (null != CampBOneLottery) 
        {
            CampBOneLottery.SetLotteryType(UELottery.FUND_TYPE.CAMPB,UELottery.DRAW_TYPE.ONE_TIME );
        }
        if (null != CampBTenLottery) 
        {
            CampBTenLottery.SetLotteryType(UELottery.FUND_TYPE.CAMPB,UELottery.DRAW_TYPE.TEN_TIME );
        }
        if (null != MedalBindCashOneLottery) 
        {
            MedalBindCashOneLottery.SetLotteryType(UELottery.FUND_TYPE.MEDAL_BINDCASH,UELottery.DRAW_TYPE.ONE_TIME );
        }
        if (null != MedalBindCashTenLottery) 
        {
            MedalBindCashTenLottery.SetLotteryType(UELottery.FUND_TYPE.MEDAL_BINDCASH,UELottery.DRAW_TYPE.TEN_TIME );
        }
        if (null != MedalCashOneLottery) 
        {
            MedalCashOneLottery.SetLotteryType(UELottery.FUND_TYPE.MEDAL_CASH,UELottery.DRAW_TYPE.ONE_TIME );
        }
        if (null != MedalCashTenLottery) 
        {
            MedalCashTenLottery.SetLotteryType(UELottery.FUND_TYPE.MEDAL_CASH,UELottery.DRAW_TYPE.TEN_TIME );
        }

        if( null != HelpBtn )
        {
            HelpBtn.SetOnClickCallback( HelpBtnHandler );
        }

        if (null != EffectRootBall)
        {
            // Each AddUIEffect callback stores the created effect so that OnClose can destroy it.
            UEGlobal.AddUIEffect(this.EffectPathBall, EffectRootBall, AddEffectBallBack, null, -1);
        }


        if (null != EffectRootNormal)
        {
            UEGlobal.AddUIEffect(this.EffectPathNormal, EffectRootNormal, AddBgEffectBallBack, null, -1);
            UEGlobal.AddUIEffect(this.EffectPathNormal1, EffectRootNormal, AddFZEffectBallBack, null, -1);        
        }

        if (null != LotteryTypeView)
        {
            // The grid reports clicks to OnSelectLotteryTypeCell, which treats the cell index as a
            // SHOW_LOTTERY_TYPE value.
            LotteryTypeView.Init( null,OnSelectLotteryTypeCell  );
            LotteryTypeView.UpdateView( -1);
        }

        if (null != JapanlinkBtn)
        {
            JapanlinkBtn.Show(false);
        }

        if (null != Japanlink2Btn)
        {
            Japanlink2Btn.Show(false);
        }

        // ShowAll(true) also clears leftover prize effects and reactivates the ball root through
        // Reset3DState.
        ShowAll(true);
    }

    public void OnSelectLotteryTypeCell(DlgGridCell cell, int index)
    {
        // The cast assumes the grid cells follow enum order: index 0 is LUCK, 1 is MOUNT, 2 is
        // CAMP, 3 is MEDAL.
        ChangeLotteryType((SHOW_LOTTERY_TYPE)index);
    }

    public void UpdateView()
    {
        if ( null != this.mCurShowLotteryTypeLst )
        {
            for (int i = 0; i < this.mCurShowLotteryTypeLst.Count; i++)
            {
                if (null != mCurShowLotteryTypeLst[i])
                {
                    mCurShowLotteryTypeLst[i].Refresh();
                }
            }
        }
    }

    protected override void Tick()
    {
        base.Tick();

        // Truncating cast: at 30 fps, 0.0333 s becomes 33 ms, so the 1000 ms counter fires after
        // about 31 frames.
        uint delta = (uint)(Time.deltaTime * 1000);

        if (mCounter != null && mCounter.IncCounter(delta))
        {
            if (null != this.mCurShowLotteryTypeLst)
            {
                for (int i = 0; i < this.mCurShowLotteryTypeLst.Count; i++)
                {
                    if (null != mCurShowLotteryTypeLst[i])
                    {
                        mCurShowLotteryTypeLst[i].Tick();
                    }
                }
            }

            //刷红点
            RefreshRedPoint();
            mCounter.Reset(false);
        }
    }

    /// <summary>
    /// COUNT is only a loop bound equal to the four categories; OperateCall accepts 0 to 3 to
    /// match.
    /// </summary>
    public enum SHOW_LOTTERY_TYPE
    {
        LUCK,
        MOUNT,
        CAMP,
        MEDAL,
        COUNT,
    }

    public void ShowLotteryType( SHOW_LOTTERY_TYPE showType )
    {
        this.mCurShowLotteryType = showType;

        if (null != LotteryTypeView)
        {
            LotteryTypeView.UpdateView((int)mCurShowLotteryType);
        }

        int showTypeIdx = (int)showType;

        // Every category is visited, so all widgets outside the chosen one are hidden, not only
        // those of the previous category; each visit builds a fresh list.
        for (int i = 0; i < (int)(SHOW_LOTTERY_TYPE.COUNT); i++)
        {
            List<DlgLotteryType> typeLst = GetShowLotteryType((SHOW_LOTTERY_TYPE)i);
            if (i == showTypeIdx)
            {
                this.mCurShowLotteryTypeLst = typeLst;
            }

            for (int j = 0; j < typeLst.Count; j++)
            {
                if (null != typeLst[j])
                {
                    if (i == showTypeIdx)
                    {
                        // Init runs after Show(true), each time the category is shown, even when
                        // it was already current.
                        typeLst[j].Show(true);
                        typeLst[j].Init();
                    }
                    else
                    {
                        typeLst[j].Show(false);
                    }
                }
            }
        }

        // Re-applies the help button rule, since ShowAll(false) may have hidden it.
        ShowLotteryHelp(true);
        RefreshRedPoint();
    }

    /// <summary>
    /// Returns a new list on each call, in fixed field order, with unassigned fields added as null;
    /// COUNT yields an empty list.
    /// </summary>
    private List<DlgLotteryType> GetShowLotteryType(SHOW_LOTTERY_TYPE showType)
    {
        List<DlgLotteryType> typeLst = new List<DlgLotteryType>();

        if (showType == SHOW_LOTTERY_TYPE.LUCK)
        {
            typeLst.Add(MoneyOneLottery);
            typeLst.Add(MoneyTenLottery);
            typeLst.Add(CashOneLottery);
            typeLst.Add(CashTenLottery);
            typeLst.Add(HornorLottery);
            typeLst.Add(JusticeLottery);
        }

        if (showType == SHOW_LOTTERY_TYPE.MOUNT)
        {
            typeLst.Add(MountMoneyOneLottery);
            typeLst.Add(MountMoneyTenLottery);
            typeLst.Add(MountCashOneLottery);
            typeLst.Add(MountCashTenLottery);
        }

        if (showType == SHOW_LOTTERY_TYPE.CAMP)
        {
            typeLst.Add(CampAOneLottery);
            typeLst.Add(CampATenLottery);
            typeLst.Add(CampBOneLottery);
            typeLst.Add(CampBTenLottery);
        }

        if (showType == SHOW_LOTTERY_TYPE.MEDAL)
        {
            typeLst.Add(MedalBindCashOneLottery);
            typeLst.Add(MedalBindCashTenLottery);
            typeLst.Add(MedalCashOneLottery);
            typeLst.Add(MedalCashTenLottery);
        }

        return typeLst;
    }

    /// <summary>
    /// Order matters. Reset3DState first removes old prize effects and re-enables the ball root.
    /// ShowAll(false) hides the 2D widgets and help, the new prize effect is added, and only then
    /// is the ball root turned off. Any open result dialog is closed, and a new one opens after the
    /// delay.
    /// </summary>
    public void ShowLotteryResult()
    {
        this.Reset3DState();
        this.UpdateView();

        this.ShowAll(false);
        this.ShowResultEffect();
        EffectRootBall.gameObject.SetActive(false);

        UEGlobal.GetUIMan().CloseDialog<DlgLotteryResult>();

        // The coroutine runs on this component, so the result dialog opens only if this GameObject
        // stays active for the whole delay.
        StartCoroutine(this.ShowResultDlg());
		UEUITools.PlayTween(this.gameObject, 9, true, false);
    }


    private void ShowResultEffect()
    {
        // The prize effect is not kept in a field; Reset3DState removes it by destroying every
        // child of EffectRootPrize.
        UEGlobal.AddUIEffect(this.EffectPathPrize, this.EffectRootPrize, null, null, -1);
    }

    private IEnumerator ShowResultDlg()
    {
        yield return new WaitForSeconds(this.ShowResultDlgTime);
        UEGlobal.GetUIMan().OpenDialog<DlgLotteryResult>(false);
    }

    public void ShowAll(bool isShow)
    {
        // Each entry in Dlg2DWidgets is activated without a null check, so every entry must be
        // assigned.
        for (int i = 0; i < Dlg2DWidgets.Length; i++)
        {
            Dlg2DWidgets[i].SetActive(isShow);
        }

        if( isShow )
            this.Reset3DState();

        ShowLotteryHelp(isShow);
    }

    public void Reset3DState()
    {
        if (null != EffectRootPrize)
        {
            UEMonoTools.DestroyAllChildren(EffectRootPrize.gameObject, false);
        }

        if( null != this.EffectRootBall )
        {
            this.EffectRootBall.gameObject.SetActive(true);
        }
    }

    private void AddEffectBallBack(UIEffect effect)
    {
        this.mBallEffect = effect;
    }
    
    private void AddBgEffectBallBack(UIEffect effect)
    {
        this.mBgEffect = effect;
    }

    private void AddFZEffectBallBack(UIEffect effect) {
        this.mBgEffect1 = effect;
    }


    public override void OnClose()
    {
        base.OnClose();
        // Each stored effect is destroyed and its field cleared, so a second close does not touch
        // it again.
        if (null != this.mBallEffect)
        {
            this.mBallEffect.Destory();
            this.mBallEffect = null;
        }

        if (null != this.mBgEffect)
        {
            this.mBgEffect.Destory();
            this.mBgEffect = null;
        }

        if (null != this.mBgEffect1)
        {
            this.mBgEffect1.Destory();
            this.mBgEffect1 = null;
        }

        // Only the widgets of the currently shown category are closed.
        if ( null != this.mCurShowLotteryTypeLst )
        {
            for (int i = 0; i < this.mCurShowLotteryTypeLst.Count; i++)
            {
                if (null != mCurShowLotteryTypeLst[i])
                {
                    mCurShowLotteryTypeLst[i].Close();
                }
            }
        }
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        int val = 0;
        if( int.TryParse( str,out val))
        {
            // Values 0 to 3 select LUCK through MEDAL; COUNT, out-of-range numbers and non-numeric
            // strings are ignored. Unlike ChangeLotteryType, this path shows the category even if
            // it is already current, and it plays no switch tween.
            if (val >= 0 &&
                val < 4 )
            {
                this.ShowLotteryType( (SHOW_LOTTERY_TYPE)val );
            }
        }
    }

    private void HelpBtnHandler()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgLotteryHelp>(false);
    }

    private void ShowLotteryHelp(bool isShow = true )
    {
        // The help button shows only when the district allows it and isShow is true; in every
        // other case it is hidden.
        if (UEDistrictConf.IsShowLotteryHelp() && isShow )
        {
            if (null != HelpBtn)
            {

                HelpBtn.Show();

            }
        }
        else
        {
            if (null != HelpBtn)
            {

                HelpBtn.Show(false);

            }
        }
    }

    private void ChangeLotteryType(SHOW_LOTTERY_TYPE type)
    {
        // Choosing the current category again does nothing, so switch tween group 0 plays only on
        // a real change.
        if (type == mCurShowLotteryType)
            return;


        UEUITools.ResetTween(this, 0, true, false);
		UEUITools.PlayTween(this, 0, true, null, false);

        ShowLotteryType(type);
    }

    /// <summary>
    /// 刷新红点显示
    /// </summary>
    private void RefreshRedPoint()
    {
        // Returns quietly until both the lottery data and the tab grid exist.
        if (UEGlobal.GetLottery() == null)
            return;

        if (LotteryTypeView == null)
            return;

        // Cell 0 is marked from free lucky draws and cell 1 from free mount draws; the other tabs
        // get no red point here.
        DlgGridCell cell1 = LotteryTypeView.GetCell(0);
        if (cell1 != null)
        {
            cell1.ShowRedPoint(UEGlobal.GetLottery().CanFreeLuckyLottery(),DlgButton.RedPointType.Red);
        }

        DlgGridCell cell0 = LotteryTypeView.GetCell(1);
        if (cell0 != null)
        {
            cell0.ShowRedPoint(UEGlobal.GetLottery().CanFreeLotteryMount(), DlgButton.RedPointType.Red);
        }
    }

    #region Japan link

    private void OnJapanLinkBtnClick()
    {
     
    }

    private void OnJapanLink2BtnClick()
    {
       
    }
    #endregion
}
