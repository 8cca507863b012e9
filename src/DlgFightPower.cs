/*
 * Animated fight-power change popup. SetPower sets the target, picks the counting speed and hides
 * the gain and loss labels. Tick then moves the shown number toward the target each frame and
 * reveals the gain or loss labels near the end. After the number settles, Tick waits _waitTime
 * seconds before playing the closing tween, whose callback OnTweenOver closes the panel. mPeriod
 * tracks the running stage and decides how a new SetPower call during an animation is merged.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgFightPower : DlgPanel, UETipTweenMan.ITipTween
{
    public UILabel _lab;
    /// <summary>
    /// 动画持续时间
    /// </summary>
    public float _MaxTime = 2;
    /// <summary>
    /// Counting speed, in power per second, used when the change can finish within _MaxTime.
    /// </summary>
    public float _normalStep = 4;
    /// <summary>
    /// Seconds the settled number stays on screen before the closing tween starts.
    /// </summary>
    public float _waitTime = 3;

    public UILabel _addLabel;
    public UILabel _incValTweenLabel;
    public List<UISprite> Icons;

    public UILabel _decLabel;
    public UILabel _decValTweenLabel;
    public List<UISprite> Icons2;

    //当前增量
    private float mCurStep;
    /// <summary>
    /// The value currently shown, kept as a float so fractional steps add up. mPreBegin is the
    /// value the current run started from and mCurPower is the target.
    /// </summary>
    private float mPrePower;
    private float mPreBegin;
    private int mCurPower;
    private bool mPowerAdd;

    private float mWaiteTime;
    private float mLastTime;

    private enum PERIOD
    {
        PERIOD_DEFAULT = 0,
        PERIOD_ZERO = 1, //刚开始战力飞涨坠落阶段
        PERIOD_FIRST = 2, //变大阶段
        PERIOD_SECOND = 3, //等待消失阶段
    };

    PERIOD mPeriod;

    /// <summary>
    /// Equal values do nothing; otherwise mPowerAdd takes its direction from these two arguments.
    /// </summary>
    public void SetPower(int prePower, int curPower)
    {
        if (prePower == curPower)
        {
            return;
        }
        if (curPower > prePower)
        {
            mPowerAdd = true;
        }
        else
        {
            mPowerAdd = false;
        }
        Show();
        // Restarts both timers so a new change gets a full reveal and wait period.
        mWaiteTime = 0;
        mLastTime = 0;
        // From the idle state, the whole popup's tween 0 plays and counting starts at prePower.
        if (mPeriod == PERIOD.PERIOD_DEFAULT)
        {
            mPrePower = prePower;
            mCurPower = curPower;
            mPreBegin = prePower;
            mPeriod = PERIOD.PERIOD_ZERO;
            UEUITools.PlayTween(gameObject, 0, true);
        }
        else if (mPeriod == PERIOD.PERIOD_FIRST)
        {
            // Once the labels have been revealed, the run restarts from prePower and only the
            // label's tween 0 replays.
            mPrePower = prePower;
            mCurPower = curPower;
            mPreBegin = prePower;
            mPeriod = PERIOD.PERIOD_ZERO;
            UEUITools.PlayTween(_lab, 0, true,null,false);
        }
        else
        {
            // While still counting or fading out, the shown value and start value are kept and
            // only the target moves, so the gain label covers the whole run. E.g. counting
            // 100→120, then SetPower(120, 150) keeps mPreBegin at 100 and shows 50.
            mCurPower = curPower;
            mPeriod = PERIOD.PERIOD_ZERO;
            UEUITools.PlayTween(_lab, 0, true, null, false);
        }


        if (_addLabel != null)
        {
            _addLabel.gameObject.SetActive(false);
            // Both the gain and loss texts are prepared on every call but kept hidden; Tick shows
            // only the pair that matches mPowerAdd.
            _addLabel.text = (mCurPower - (int)mPreBegin).ToString();
        }

        if (_incValTweenLabel != null)
        {
            _incValTweenLabel.gameObject.SetActive(false);
            _incValTweenLabel.text = (mCurPower - (int)mPreBegin).ToString();
        }

        if (Icons != null)
        {
            for (int i = 0; i < Icons.Count; ++i)
            {
                if (Icons[i] != null)
                {
                    Icons[i].gameObject.SetActive(false);
                }
            }
        }

        if (_decLabel != null)
        {
            _decLabel.gameObject.SetActive(false);
            _decLabel.text = ((int)mPreBegin - mCurPower).ToString();
        }

        if (_decValTweenLabel != null)
        {
            _decValTweenLabel.gameObject.SetActive(false);
            _decValTweenLabel.text = ((int)mPreBegin - mCurPower).ToString();
            
        }

        if (Icons2 != null)
        {
            for (int i = 0; i < Icons2.Count; ++i)
            {
                if (Icons2[i] != null)
                {
                    Icons2[i].gameObject.SetActive(false);
                }
            }
        }

        // diff is the number of seconds counting would take at _normalStep. When it exceeds
        // _MaxTime, the speed is raised so the run finishes in _MaxTime. E.g. 100→120 at step 4
        // needs 5 s, more than 2, so the speed is 10 per second; 100→104 needs 1 s, so the plain 4
        // per second is used, negative when power falls.
        float diff = Mathf.Abs((mCurPower - (int)mPrePower) / _normalStep);
        if (diff > _MaxTime)
        {
            mCurStep = (mCurPower - (int)mPrePower) / (_MaxTime);
        }
        else if(mPowerAdd)
        {
            mCurStep = Mathf.Abs( _normalStep);
        }
        else
        {
            mCurStep = - Mathf.Abs( _normalStep);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        // While counting, advances by speed × frame time, clamped so the value never passes the
        // target in the run's direction.
        if (mPrePower != mCurPower)
        {
            mPrePower = mPrePower + mCurStep * Time.deltaTime;
            if (mPowerAdd)
            {
                mPrePower = mPrePower > mCurPower ? mCurPower : mPrePower;
            }
            else
            {
                mPrePower = mPrePower < mCurPower ? mCurPower : mPrePower;
            }

            if (_lab != null)
            {
                // Displayed as a truncated integer.
                _lab.text = ((int)mPrePower).ToString();
            }

            mLastTime += Time.deltaTime;
            // The gain or loss labels appear half a second before _MaxTime or once the target is
            // reached, and only once per run.
            if ((mLastTime > (_MaxTime - 0.5f) || mPrePower == mCurPower) && mPeriod != PERIOD.PERIOD_FIRST)
            {
                if (mPowerAdd)
                {
                    if (_incValTweenLabel != null)
                    {
                        _incValTweenLabel.gameObject.SetActive(true);
                    }

                    if (_addLabel != null)
                    {
                        _addLabel.gameObject.SetActive(true);
                    }

                    if (Icons != null)
                    {
                        for (int i = 0; i < Icons.Count; ++i)
                        {
                            if (Icons[i] != null)
                            {
                                Icons[i].gameObject.SetActive(true);
                            }
                        }
                    }

                    // Setting PERIOD_FIRST stops this reveal from repeating on later frames; tween
                    // 1 is reset and replayed from its start.
                    mPeriod = PERIOD.PERIOD_FIRST;
                    UEUITools.ResetTween(gameObject, 1, true);
                    UEUITools.PlayTween(gameObject, 1, true);

                }
                else
                {
                    if (_decLabel != null)
                    {
                        _decLabel.gameObject.SetActive(true);
                    }

                    if (_decValTweenLabel != null)
                    {
                        _decValTweenLabel.gameObject.SetActive(true);
                    }

                    if (Icons2 != null)
                    {
                        for (int i = 0; i < Icons2.Count; ++i)
                        {
                            if (Icons2[i] != null)
                            {
                                Icons2[i].gameObject.SetActive(true);
                            }
                        }
                    }

                    mPeriod = PERIOD.PERIOD_FIRST;
                    UEUITools.ResetTween(gameObject, 1, true);
                    UEUITools.PlayTween(gameObject, 1, true);
                }

            }
        }
        else
        {
            // Once settled, waits _waitTime, then starts tween 2 once; its completion calls
            // OnTweenOver by name.
            mWaiteTime += Time.deltaTime;
            if (mWaiteTime > _waitTime && mPeriod != PERIOD.PERIOD_SECOND)
            {
                mPeriod = PERIOD.PERIOD_SECOND;
                UEUITools.PlayTween(this, 2, true, "OnTweenOver");
            }
        }

    }

    public void OnTweenOver()
    {
        Close();
    }

    /// <summary>
    /// Delay value returned through the ITipTween GetNextTipTime method.
    /// </summary>
    public float  NextTipTime = 1.0f;
    public float GetNextTipTime()
    {
        return NextTipTime;
    }
}
