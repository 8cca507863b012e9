/*
 * Runs the lucky-wheel welfare panel: it binds the lucky-wheel activity from the welfare manager,
 * fills the wheel cells and labels, and sends a paid draw to the server when the draw button is
 * pressed. The result comes back through OnActivityInfoChanged, which sets PLAYING and starts the
 * StartToRoll coroutine when an award is still unclaimed. iTween then calls OnStopWheel, which
 * plays a tween from the winning cell and ends in SuccessTween, which returns to IDLE and requests
 * the prize. mWheelState decides whether the draw button is usable, and Tick refreshes the time
 * and currency labels each time a counter with period mRefreshTime fills.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

//******************************
// Filename:    DlgWelfareLuckyWheel.cs
// Date:        2015/9/22
// Summary:     福利界面:转盘
//******************************
public class DlgWelfareLuckyWheel : DlgWelfareBase
{	
    /// <summary>
    /// LeftTimes shows remaining draws as "left/max"; LeftTime shows the activity's remaining time
    /// and is refreshed from Tick.
    /// </summary>
    public UILabel LeftTimes;
    public UILabel LeftTime;
    public UILabel CashLabel;
    public UILabel BindCashLabel;
    public UILabel CostLabel;
    public UISprite CostSprite;
    public DlgSimpleGridView WheelAwardView;
    public DlgScrollTextView GotenAwardView;
    public DlgButton DivinationBtn;
    public DlgButton PreviewBtn;
    public DlgButton HelpBtn;

    /// <summary>
    /// Wheel is rotated about its z axis by StartToRoll and then by iTween; OnShow resets its
    /// rotation.
    /// </summary>
    public GameObject Wheel;
    public UISprite TweenSprite;	// 转动用到的Sprite
    public TweenTransform AwardTween;
    public DlgAwardCell LastAward;

    // 特效
    public Transform EffectNode;
    /// <summary>
    /// Effect attached once to EffectNode in OnInit; skipped when EffectNode is null.
    /// </summary>
    public string EffectPath;
    
    //纹理
    public UITexture Texture1;
    public UITexture Texture2;
    public UITexture Texture3;
    public UITexture Texture4;

    /// <summary>
    /// Each path is loaded only when both it and the matching UITexture are set; the load callback
    /// puts the asset on that texture.
    /// </summary>
    public string TexturePath1;
    public string TexturePath2;
    public string TexturePath3;
    public string TexturePath4;

    // 不暴露给编辑器
    private float mV = 720f;
    private float mA = 500f;
    /// <summary>
    /// Full turns spun at constant speed after accelerating: 2 turns is 720 degrees, about 1 s at
    /// 720 degrees per second.
    /// </summary>
    private float mRollNumOnStage1 = 2.0f;
    /// <summary>
    /// The final tween target is lowered by this many full turns (1440 degrees for 4), which leaves
    /// the same final orientation.
    /// </summary>
    private float mRollNumOnStage2 = 4.0f;
    /// <summary>
    /// Length in seconds of the eased stop.
    /// </summary>
    private float mTweenTime = 3.5f;
    /// <summary>
    /// Counter period in milliseconds for refreshing time and currency labels.
    /// </summary>
    private uint mRefreshTime = 200;
    /// <summary>
    /// Effect added on the winning cell in OnPlayTween.
    /// </summary>
    private string mEffectName = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";


    /// <summary>
    /// Only IDLE, together with draws left, enables the draw button; PLAYING covers the spin, and
    /// WATING covers the award tween after the wheel stops.
    /// </summary>
    public enum WheelState
    {
        // 没有转动
        INVALID = -1,
        // 空闲
        IDLE,
        // 转动中
        PLAYING,
        // 转动完成，等待动画
        WATING,
        // 结束
        END,
    }

    /// <summary>
    /// Set only by ChangeWelfareType, and only for a lucky-wheel welfare; while it is null most
    /// methods return early.
    /// </summary>
    private UEWelfareLuckyWheel mWelfareLuckyWheel;

    /// <summary>
    /// Created in OnInit only when the wheel activity exists; Tick skips refreshing while it is
    /// null.
    /// </summary>
    private UECounter mCounter;

    // 物品奖励数组(只保存幸运转盘奖励)
    private List<UEWelfareLuckyWheel.WheelAward> mWheelAwardLst;
    /// <summary>
    /// Award picked when the server update arrives; its icon goes on TweenSprite in OnPlayTween.
    /// </summary>
    private UEWelfareLuckyWheel.WheelAward mCurAward;

    private WheelState mWheelState;
    private UEHostTreasure mTreasure;


    /// <summary>
    /// If no wheel activity is bound after InitActivity, nothing else is wired: no callbacks,
    /// counter, effect or textures.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

        mTreasure = UEGlobal.GetHostTreasure();

        InitActivity(UEGlobal.GetWelfareMan().GetWelfareByType(UEWelfare.WelfareType.WELFARE_LUCKYWHEEL, -1));

        if (mWelfareLuckyWheel == null)
        {
            return;
        }

        mWheelAwardLst = mWelfareLuckyWheel.GetWheelAwards();

        // Server updates of the activity reach OnActivityInfoChanged, which starts the spin.
        mWelfareLuckyWheel.SetOnInfoChangeCallback(OnActivityInfoChanged, false);

        if (PreviewBtn != null)
        {
            PreviewBtn.SetOnClickCallback(OnClickPreview);
        }

        if (HelpBtn != null)
        {
            HelpBtn.SetOnClickCallback(OnClickHelp);
        }

        mCounter = new UECounter();
        mCounter.period = mRefreshTime;
        mCounter.Reset(false);

        if (DivinationBtn != null)
        {
            DivinationBtn.SetOnClickCallback(OnClickDivination);
        }

        if (EffectNode != null)
        {
            UEGlobal.AddUIEffect(EffectPath, EffectNode);
        }

        if (Texture1 != null && TexturePath1 != null)
        {
            UEGlobal.GetUIAsset(TexturePath1, OnTextureLoaded1, false);
        }

        if (Texture2 != null && TexturePath2 != null)
        {
            UEGlobal.GetUIAsset(TexturePath2, OnTextureLoaded2, false);
        }

        if (Texture3 != null && TexturePath3 != null)
        {
            UEGlobal.GetUIAsset(TexturePath3, OnTextureLoaded3, false);
        }

        if (Texture4 != null && TexturePath4 != null)
        {
            UEGlobal.GetUIAsset(TexturePath4, OnTextureLoaded4, false);
        }
    }

    /// <summary>
    /// A null asset is ignored; the "as Texture" cast yields null for other asset types, which
    /// SetTexture then ignores.
    /// </summary>
    void OnTextureLoaded1(string str, object obj)
    {
        if (obj == null)
        {
            return;
        }
        if (Texture1 != null)
        {
            SetTexture(obj as Texture, Texture1);
        }
    }

    /// <summary>
    /// Same as the first texture callback, for Texture2.
    /// </summary>
    void OnTextureLoaded2(string str, object obj)
    {
        if (obj == null)
        {
            return;
        }
        if (Texture2 != null)
        {
            SetTexture(obj as Texture, Texture2);
        }
    }

    /// <summary>
    /// Same as the first texture callback, for Texture3.
    /// </summary>
    void OnTextureLoaded3(string str, object obj)
    {
        if (obj == null)
        {
            return;
        }
        if (Texture3 != null)
        {
            SetTexture(obj as Texture, Texture3);
        }
    }

    /// <summary>
    /// Same as the first texture callback, for Texture4.
    /// </summary>
    void OnTextureLoaded4(string str, object obj)
    {
        if (obj == null)
        {
            return;
        }
        if (Texture4 != null)
        {
            SetTexture(obj as Texture, Texture4);
        }
    }

    /// <summary>
    /// Assigns only when both the asset and the target are non-null.
    /// </summary>
    void SetTexture(Texture tex, UITexture texture)
    {
        if (tex == null || texture == null)
        {
            return;
        }
        texture.mainTexture = tex;
    }

    protected override void OnInitActivity()
    {
        base.OnInitActivity();
    }

    /// <summary>
    /// Casts only when the welfare is of lucky-wheel type; otherwise the field keeps its previous
    /// value.
    /// </summary>
    protected override void ChangeWelfareType()
    {
        if (mWelfare != null && mWelfare.GetWelfareType() == UEWelfare.WelfareType.WELFARE_LUCKYWHEEL)
        {
            mWelfareLuckyWheel = mWelfare as UEWelfareLuckyWheel;
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshTimeAndCash();
        if (WheelAwardView != null)
        {
            WheelAwardView.Init(OnCreateItemCell, null);
            WheelAwardView.UpdateView(0);
        }

        if (Wheel != null)
        {
            Wheel.transform.rotation = Quaternion.LookRotation(Vector3.zero);
        }
        // The state is set to IDLE before TryRequestPrize and SetBtnsState, so the button's gray
        // state then depends only on the draws left.
        mWheelState = WheelState.IDLE;
        
        TryRequestPrize();
        SetBtnsState();

        RefreshLeftTimes();
        RefreshView();
    }

    /// <summary>
    /// Cells whose index is past the award list are left untouched. Only the first ProfAwards entry
    /// gives the icon, amount and quality frame.
    /// </summary>
    private void OnCreateItemCell(DlgGridCell cell, int index)
    {
        DlgAwardCell awardCell = cell as DlgAwardCell;
        if (awardCell != null && index < mWheelAwardLst.Count)
        {
             UEWelfare.Award award = mWheelAwardLst[index].batchAward.ProfAwards[0];
             awardCell.InitAward(award.GetAwardType(), award.awardAmount, (uint)award.awardID);
             // 设置品质框
             awardCell.SetFrameSprite(mWheelAwardLst[index].quality);
             awardCell.AddQualityEffect(mWheelAwardLst[index].quality);
        }
    }

    /// <summary>
    /// Frame time is truncated to whole milliseconds; at 60 fps each frame adds 16, so a 200 ms
    /// period fills after about 13 frames.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        if (mCounter != null)
        {
            int dtMs = (int)(Time.deltaTime * 1000);
            mCounter.IncCounter((uint)dtMs);
            if (mCounter.IsFull())
            {
                // 刷新时间，魔晶，绑定魔晶
                RefreshTimeAndCash();
                mCounter.Reset(false);
            }
        }
    }

    /// <summary>
    /// Updates the last-award cell, with an empty award when there is none, then the list of won
    /// awards, the price and the cost icon.
    /// </summary>
    private void RefreshView()
    {
        if (mWelfareLuckyWheel == null)
        {
            return;
        }
        //1 刷新上一次获得奖励
        if (LastAward != null)
        {
            UEWelfareLuckyWheel.WheelAward awrad = mWelfareLuckyWheel.GetLastAward();
            if (awrad != null)
            {
                UEWelfare.Award award = awrad.batchAward.ProfAwards[0];
                LastAward.InitAward(award.GetAwardType(), award.awardAmount, (uint)award.awardID);
                LastAward.SetFrameSprite(awrad.quality);
                LastAward.AddQualityEffect(awrad.quality);
            }
            else
            {
                LastAward.InitAward(AwardType.None,0,0);
            }
            
        }

        //1 刷新获得奖励列表
        if (GotenAwardView != null)
        {
            string gotenAward = mWelfareLuckyWheel.GetGotenAwardListDesc();
            GotenAwardView.SetText(gotenAward);
        }

        //2 刷新价格

        uint itemID = 0;
        string spriteName = string.Empty;
        // itemID is filled through ref and only used for the Item cost type.
        UEWelfareActivity.CostType type = mWelfareLuckyWheel.GetCostType(ref itemID);
        if (CostLabel != null)
        {
            CostLabel.text = mWelfareLuckyWheel.GetPrice().ToString();
        }

        if (CostSprite != null)
        {
            // Both bind-cash types share the blue icon, cash uses the gold one, and an item uses
            // its own icon; any other type leaves the sprite name empty.
            switch (type)
            {
                case UEWelfareActivity.CostType.BindCash:
                case UEWelfareActivity.CostType.OnlyBindCash:
                spriteName = "common_ico_diamond_blue";
                    break;
                case UEWelfareActivity.CostType.Cash:
                spriteName = "common_ico_diamond_gold";
                    break;
                case UEWelfareActivity.CostType.Item:
                    {
                        UEIvtrItem item = UEDataUtil.GetIvrtInfo(itemID);
                        if (item != null)
                        {
                            spriteName = item.GetIconName();
                        }

                    }
                    break;
            }
            UEUITools.SetSpriteName(CostSprite, spriteName);
        }
    }

    /// <summary>
    /// Called from OnShow and from Tick, so the labels follow currency changes while the panel is
    /// open.
    /// </summary>
    private void RefreshTimeAndCash()
    {
        if (LeftTime != null && mWelfareLuckyWheel != null)
        {
            LeftTime.text = string.Format(UEGlobal.GetString("LUCKYWHEEL_LEFT_TIME"), mWelfareLuckyWheel.GetLeftTimeDesc(UEWelfareBase.LeftTimeFormart.Second));
        }
        if (mTreasure != null)
        {
            if (CashLabel != null)
            {
                CashLabel.text = mTreasure.GetCashStr();
            }
            if (BindCashLabel != null)
            {
                BindCashLabel.text = mTreasure.GetBindCashStr();
            }
        }
    }

    private void RefreshLeftTimes()
    {
        if (LeftTimes != null && mWelfareLuckyWheel != null)
        {
            // The format gets one string built as left/max, for example "3/5".
            LeftTimes.text = string.Format(UEGlobal.GetString("LUCKYWHEEL_LEFT_TIMES"), mWelfareLuckyWheel.GetLeftTimes() + "/" + mWelfareLuckyWheel.GetMaxTimes());
        }
    }

    // 点击了抽奖
    private void OnClickDivination()
    {
        // The button is grayed by SetBtnsState, so clicks during a spin or with no draws left stop
        // here.
        if (DivinationBtn.IsGray())
        {
            return;
        }
        if (mWelfareLuckyWheel == null)
        {
            return;
        }
        
        int price = mWelfareLuckyWheel.GetPrice();
        uint itemID = 0;
        UEWelfareActivity.CostType type = mWelfareLuckyWheel.GetCostType(ref itemID);
        // Stops when the player lacks the cost material for this cost type and price.
        if (!mWelfareLuckyWheel.CheckMaterial(type, price, itemID, true))
        {
            return;
        }
        // With double-check enabled, the draw is sent only after the player confirms in an
        // OK/Cancel box; otherwise it is sent at once. The wheel does not spin here; it starts
        // when the server update arrives.
        if (UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_CASHPAY_DOUBLECHECK))
        {
            string scriptNote;
            // 验证通过之后,判断是否双重确认
            if (type == UEWelfareActivity.CostType.Item)
            {
                string itemName = UEDataUtil.GetItemName(itemID);
                scriptNote = string.Format(UEGlobal.GetString("WELFARE_BUY_ITEM_CONFIRM"), itemName, price);
                
            }
            else
            {
                scriptNote = string.Format(UEGlobal.GetString("CASH_PAY_CONFIRM_WELFARE"), price);
            }

            // The activity ID and condition ride along as info1 and info2 and are cast back in the
            // callback.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, scriptNote, string.Empty,
                (whickBtn, info1, info2, info3) =>
                {
                    if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
                    {
                        UEC2SCmd.PayActivityAward((uint)info1, (UEWelfare.WelfareCondition)info2);
                    }
                }, (uint)mWelfareLuckyWheel.GetID(), mWelfareLuckyWheel.GetCondition(), null);
        }   
        else
        {
            UEC2SCmd.PayActivityAward((uint)mWelfareLuckyWheel.GetID(), mWelfareLuckyWheel.GetCondition());
        }
    }

    /// <summary>
    /// An unclaimed award starts the spin; without one the state goes back to IDLE. The buttons,
    /// draw count and view are refreshed either way.
    /// </summary>
    protected override void OnActivityInfoChanged()
    {
        base.OnActivityInfoChanged();

        if (mWelfareLuckyWheel != null)
        {
            // 通过请求获得的上一次获得的转盘奖励
            mCurAward = mWelfareLuckyWheel.GetFirstUngetedAward();
            if (mCurAward != null)
            {
                // 开始转动
                mWheelState = WheelState.PLAYING;
                // Started by name, and stopped by StopAllCoroutines in OnHide, Close and
                // CloseButtonOnClick.
                StartCoroutine("StartToRoll");
            }
            else
            {
                mWheelState = WheelState.IDLE;   
            }
        }

        // 设置按钮
        SetBtnsState();

        RefreshLeftTimes();
        RefreshView();
    }

    private void SetBtnsState()
    {
        if (mWelfareLuckyWheel != null && DivinationBtn != null)
        {
            // Gray whenever the wheel is not IDLE or no draws are left.
            DivinationBtn.SetGray(mWheelState != WheelState.IDLE || mWelfareLuckyWheel.GetLeftTimes() == 0);
        }
    }

    private void TryRequestPrize()
    {
        if (mWelfareLuckyWheel != null)
        {
            mWelfareLuckyWheel.TryRequestPrize();
        }
    }

    /// <summary>
    /// Spins in three phases: accelerating to mV, holding mV for mRollNumOnStage1 turns, then
    /// handing an eased stop on the target cell to iTween, which calls OnStopWheel.
    /// </summary>
    public IEnumerator StartToRoll()
    {
        if (mWelfareLuckyWheel == null || WheelAwardView == null || Wheel == null)
        {
            yield break;
        }

        // 当前转到的弧度
        int currIndex = 0;
        // 当前最大的转动index
        float maxIndex = mWheelAwardLst.Count < WheelAwardView.GetCellCount() ? mWheelAwardLst.Count : WheelAwardView.GetCellCount();
        // 目标转到的index
        int targetIndex = mWelfareLuckyWheel.GetFirstUngetedAwardIndex();

        float currV = 0.0f;
        // 需要转动的旋转量
        float angle = mRollNumOnStage1 * 360 + (targetIndex - currIndex) * (360f / maxIndex);

        while (true)
        {
            // Rotation uses the speed before it is increased, so the first frame does not move the
            // wheel.
            Wheel.transform.Rotate(0, 0, -currV * Time.deltaTime);
            currV += mA * Time.deltaTime;
            
            // Speed is clamped to mV, and the loop exits without yielding, so the constant phase
            // starts in the same frame.
            if (currV >= mV)
            {
                currV = mV;
                break;
            }

            yield return null;
        }
        // 匀速转动
        float currAngle = 0.0f;
        while (true)
        {
            // Counts only this phase's rotation to decide when the set number of turns is done.
            currAngle += currV * Time.deltaTime;

            Wheel.transform.Rotate(0, 0, -currV * Time.deltaTime);

            if (currAngle >= 360 * mRollNumOnStage1)
            {
                break;
            }
            yield return null;
        }

        // 缓慢停止转动
        angle = Quaternion.FromToRotation(Vector3.up, Wheel.transform.up).eulerAngles.z;

        // Euler then eulerAngles.z gives the cell angle in the range 0 to 360; for index 3 of 8
        // cells this is 135, and the tween target becomes 135 − 1440 = −1305.
        Quaternion preQua = Quaternion.Euler(0, 0, targetIndex * (360f / maxIndex));
        float target = preQua.eulerAngles.z;

        Hashtable hash = new Hashtable();
        hash["rotation"] = new Vector3(0, 0, target - 360 * mRollNumOnStage2);
        hash["time"] = mTweenTime;
        hash["easetype"] = iTween.EaseType.easeOutCubic;
        hash["oncomplete"] = "OnStopWheel";
        // iTween calls OnStopWheel by name on this object's components when the tween completes.
        hash["oncompletetarget"] = gameObject;

        iTween.RotateTo(Wheel, hash);
    }

    #region iTween Callbacks
    /// <summary>
    /// Public because iTween invokes it by message; it sets WATING so the button stays gray while
    /// the award tween plays.
    /// </summary>
    public void OnStopWheel()
    {
        mWheelState = WheelState.WATING;
        OnPlayTween();
        SetBtnsState();
    }
    #endregion

    // 转动一个用于抽奖的光点
    private void OnPlayTween()
    {
        // Only the first ProfAwards entry gives the tween sprite's icon.
        if (TweenSprite != null && mCurAward != null)
        {
            UEWelfare.Award award = mCurAward.batchAward.ProfAwards[0];
            
            UEUITools.SetSpriteName(TweenSprite,
                UECommonAward.GetCommonItemIcon(award.GetAwardType(), award.awardID), UEUITools.SpriteSetType.None);
        }

        DlgGridCell target = null;
        if (WheelAwardView != null)
        {
            target = WheelAwardView.GetCell(mWelfareLuckyWheel.GetFirstUngetedAwardIndex());
            UEGlobal.AddUIEffect(mEffectName, target.transform);
        }

        // Without a tween, winning cell or sprite, SuccessTween runs at once so the state still
        // returns to IDLE.
        if (AwardTween != null && target != null && TweenSprite != null)
        {
             AwardTween.from = target.transform;
             AwardTween.ResetToBeginning();

             // 清除之前的事件
             AwardTween.onFinished.Clear();
             // 绑定事件
             EventDelegate ed = new EventDelegate(SuccessTween);
             AwardTween.onFinished.Add(ed);

             TweenSprite.gameObject.SetActive(true);
             AwardTween.Play(true);
        }
        else
        {
            SuccessTween();
        }
    }

    /// <summary>
    /// Ends the draw: back to IDLE, sprite hidden, prize requested and view refreshed.
    /// </summary>
    private void SuccessTween()
    {
        mWheelState = WheelState.IDLE;
        if (TweenSprite != null)
        {
            TweenSprite.gameObject.SetActive(false);
        }
        TryRequestPrize();
        RefreshView();
    }

    //点击了奖励预览按钮
    private void OnClickPreview()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgWelfareLuckyWheelRewardPreview>(false);
    }
    
    //点击帮助按钮
    private void OnClickHelp()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgWelfareLuckyWheelHelp>(false);
    }


    // 进入隐藏状态时，停止协程和动画
    public override void OnHide()
    {
        // Stops the spin coroutine; iTween.Stop() with no arguments stops every iTween in the
        // scene. The award tween's handlers are cleared so SuccessTween cannot fire while hidden.
        // OnShow later resets the state to IDLE.
        StopAllCoroutines();
        iTween.Stop();

        //奖励动画
        if (AwardTween != null)
        {
            AwardTween.onFinished.Clear();
            AwardTween.enabled = false;
        }

        base.OnHide();
    }

    public override void Close()
    {
        // Stops the spin coroutine before the base close.
        StopAllCoroutines();
        base.Close();
    }

    protected override void CloseButtonOnClick()
    {
        // Stops the spin coroutine before the base close handling.
        StopAllCoroutines();
        base.CloseButtonOnClick();
    }

    public override void OnClose()
    {
        base.OnClose();
        // Asks for the prize after the base close.
        TryRequestPrize();
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // Closes the panel when no wheel activity is bound or the activity is out of date.
        if (mWelfareLuckyWheel == null || mWelfareLuckyWheel.GetState() == UEWelfareBase.ActivityState.OutofDate)
        {
            Close();
        }
    }
}
