/*
 * Drives an HP bar above another player or an NPC, created through UEHeadDlgMan. Show and the hide
 * timer toggle the bar's GameObject and then ask the manager to run UpdatePos again, so the
 * stacked head elements shift. ShowOnce shows the bar and arms a countdown that Tick runs down.
 * Tick also copies CurHP and MaxHP from the owner into the progress bar and sets the widget alpha.
 */
using System;
using UnityEngine;
using BelraVex;
using Object = System.Object;

/// <summary>
/// 头顶血条
/// </summary>
public class UEHeadDlgHp : UEHeadDlgBase
{
    /// <summary>
    /// When true, Show(false) and ShowOnce return without changing visibility; clear sets it back
    /// to false.
    /// </summary>
    public bool AlwaysShow;

    /// <summary>
    /// Normal bar alpha. A selected NPC gets full alpha, and an owner whose MaxHP is not positive
    /// gets zero.
    /// </summary>
    public const float HP_COMMON_ALP = 0.6f;
    private DlgHPProgress mProgress;
    private UIWidget mWidget;

    // 隐藏等待
    private bool mWaitToHide;
    private float mDelayTime;
    /// <summary>
    /// Seconds that ShowOnce waits before Tick hides the bar; the countdown uses Time.deltaTime.
    /// </summary>
    private float mHideDelay = 3f;

    // 自己选中
    private bool mIsCurrentSelect = false;

    public UEHeadDlgHp(UEHeadDlgMan lableMan)
        : base(lableMan)
    {
        mProgress   = lableMan.CreateDlgHp();
        mDlgObj     = mProgress.gameObject;
        
        mWidget     = mDlgObj.GetComponent<UIWidget>();
    }
    /// <summary>
    /// 获得高度
    /// </summary>
    /// <returns></returns>
    public override float GetHeight()
    {
        return 16f;
    }

    public override void Show(bool isShows)
    {
        if (isShows)
        {            
            // Show
            if (!IsShow())
            {
                mDlgObj.SetActive(true);

                mWaitToHide                 = false;

                HeadDlgMan.UpdatePos();

                // Tick runs at once, so the bar has current HP and alpha on its first visible
                // frame.
                Tick();
            }
                      
        }
        else
        {           
            if (!IsShow())
            {
                return;
            }

            // 常驻的不能隐藏
            if (AlwaysShow)
            {
                return;
            }

            //没有设置alpha为0，因为可能中间切换血条显示，会有闪一下
            mDlgObj.SetActive(false);

            mWaitToHide                 = false;

            HeadDlgMan.UpdatePos();
        }
    }
    /// <summary>
    /// 显示一次
    /// </summary>
    public void ShowOnce()
    {
        if (AlwaysShow)
        {
            return;
        }

        if (!IsShow())
        {
            Show(true);
        }

        // Each call re-arms the countdown, so repeated calls keep the bar visible until three
        // seconds after the last one.
        mWaitToHide = true;
        mDelayTime = mHideDelay;
    }

    public void SetSelect(bool select)
    {
        mIsCurrentSelect = select;
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public override void Tick()
    {
        base.Tick();

        if (!IsShow())
        {
            return;
        }

        if (mWaitToHide)
        {
            mDelayTime -= Time.deltaTime;
            // Example: after ShowOnce, mDelayTime is 3, and at 60 frames per second it drops below
            // zero after just over 180 ticks.
            if (mDelayTime < 0)
            {
                // The timer hides the object directly, then rebuilds positions as Show does.
                mDlgObj.SetActive(false);
                mWaitToHide = false;
                HeadDlgMan.UpdatePos();
            }
        }

        // 用户Obj类型
        if (HeadDlgMan.OwnerObj != null)
        {
            if (HeadDlgMan.OwnerObj is UEElsePlayer)
            {
                UEElsePlayer elseplayer = HeadDlgMan.OwnerObj as UEElsePlayer;

                // A MaxHP of zero skips SetValue, so the bar keeps its last value, and the alpha
                // branch below sets zero for any MaxHP that is not positive.
                if (elseplayer.MaxHP != 0)
                {
                    mProgress.SetValue(elseplayer.CurHP, elseplayer.MaxHP);
                }

                // alpha
                if (elseplayer.MaxHP > 0)
                {
                    mWidget.alpha                   = HP_COMMON_ALP;
                }
                else
                {
                    mWidget.alpha                   = 0;
                }
            }

            if(HeadDlgMan.OwnerObj is UENPC)
            {
                UENPC npc = HeadDlgMan.OwnerObj as UENPC;

                if (npc.MaxHP != 0)
                {
                    mProgress.SetValue(npc.CurHP, npc.MaxHP);
                }
                
                if(npc.MaxHP > 0)
                {
                    // Only NPCs use the selection flag; another player with positive MaxHP gets
                    // the common alpha.
                    if(mIsCurrentSelect)
                    {
                        mWidget.alpha           = 1;
                    }
                    else
                    {
                        mWidget.alpha = HP_COMMON_ALP;
                    }
                }
                else
                {
                    mWidget.alpha               = 0;
                }
            }
        }
    }

    public override void clear()
    {
        base.clear();
        AlwaysShow = false;

        // 取消选中
        SetSelect(false);

        if(mProgress != null)
        {
            mProgress.Clear();
        }
    }
}
