/*
 * Multi-bar HP display where maxHp is split into totalHPNum equal bars and the slider shows the
 * fill of the current bar. SetValue works out the bar index and fill, sets the slider, and when HP
 * drops with showTween on, drains a red bar and plays a falling-fill tween from the old value. It
 * also sets an "xN" count label, the colour of the next bar underneath, and the foreground colour
 * picked from colors. mCurHp holds the last value so the next call can tell damage from healing.
 * Awake hooks the tween finish events that hide the tween sprites again.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// 血条进度条
/// 注意：血量的增减减均由该控件内部控制。调用该类型的控件也只能调用SetValue，不能直接赋值，
/// </summary>
public class DlgHPProgress : DlgWidget
{
    /// <summary>
    /// 血条
    /// </summary>
    public UISlider _Slider;
    /// <summary>
    /// 当前前景
    /// </summary>
    public UISprite _hpForeground;
    /// <summary>
    /// 后一滴前景（需要时填写， 资源点isTransparent需要勾上）
    /// </summary>
    public UISprite NextHp;
    /// <summary>
    /// 数量label
    /// </summary>
    public UILabel _barNumlabel;
    /// <summary>
    /// 闪动动画
    /// </summary>
    public UISprite _tweenShineSp;
    /// <summary>
    /// 血条掉落动画组件
    /// </summary>
    public UEDialog.TweenFillAmount _tweenShine;
    /// <summary>
    /// 血条掉落动画对象
    /// </summary>
    public UISprite _tweenSp;
    public UEDialog.TweenFillAmount _tween;
    /// <summary>
    /// 红血条
    /// </summary>
    public UISprite _redHp;
    /// <summary>
    /// 红血条掉落动画组件
    /// </summary>
    public UEDialog.TweenFillAmount _tweenRedHp;

    /// <summary>
    /// 颜色数组
    /// </summary>
    public Color32[] colors;
    /// <summary>
    /// 最后一点的颜色
    /// </summary>
    public Color32 LastColor=new Color32(255,255,255,255);
    /// <summary>
    /// 普通掉血底色
    /// </summary>
    public Color32 tweenNormalColor = new Color32(210, 0, 0, 255);
    /// <summary>
    /// 最后一滴掉血底色
    /// </summary>
    public Color32 tweenLastColor = new Color32(255, 255, 255, 255);

    /// <summary>
    /// 上一次生命值
    /// </summary>
    private int mCurHp;

    /// <summary>
    /// Bar index from the last SetValue; 1 at full HP, rising to totalHPNum on the last bar.
    /// </summary>
    public int CurHpIndex { get; private set; }

    protected void Awake()
    {
        if (_tweenShine != null && _tweenShineSp != null)
        {
            // Finished tweens set their sprite alpha back to 0.
            _tweenShine.AddOnFinished(ShineFillAmountFinish);
            _tweenShineSp.alpha = 0;
        }

        if(_tween != null && _tweenSp != null)
        {
            _tween.AddOnFinished(FillAmountFinish);
            _tweenSp.alpha = 0;
        }

        if (_redHp != null)
        {
            _redHp.fillAmount = 0.1f;
        }
    }

    /// <summary>
    /// 设置血的显示
    /// </summary>
    /// <param name="curHp">当前的生命值</param>
    /// <param name="maxHp">生命值的总值</param>
    /// <param name="showTween">刷新时是否显示特效</param>
    public void SetValue(int curHp, int maxHp, int totalHPNum = 1, bool showTween = true)
    {
        // Zero or negative bar count or maxHp, and negative HP, are ignored with no change.
        if (totalHPNum <= 0 || maxHp <= 0 || curHp < 0)
        {
            return;
        }

        float maxHPProgressValue = (float)maxHp / totalHPNum;
        //获取当前处于哪一滴血
        /*         
         * 例子
         * 血量队列 50 100 100， 当前血量 80， 则显示第二滴血
         * 血量队列 50 100 100， 当前血量 160， 则显示第三滴血
         */
        int curNum = totalHPNum - (int)(curHp / maxHPProgressValue);
        // For example, maxHp 300 over 3 bars gives 100 per bar: curHp 80 gives curNum 3, 160 gives
        // 2, and 300 gives 0, which is raised to 1.
        if (curNum == 0)
            curNum = 1;
        CurHpIndex = curNum;

        // HP left inside the current bar; 160 on bar 2 gives 160 - 100 = 60, so the fill is 0.6.
        float curProgressValue = curHp - (totalHPNum - curNum) * maxHPProgressValue;
        float oldValue = _Slider.value;
        float curValue = Mathf.Clamp(curProgressValue / maxHPProgressValue, 0.0f, 1.0f);

        // A higher fill means a bar boundary was crossed, so the red bar drains from full; for
        // example, going from 210 to 190 moves the fill from 0.1 to 0.9, and the red tween runs
        // from 1 to 0.9.
        if (oldValue < curValue)
            oldValue = 1;

        if (_Slider != null)
        {   
            if (_Slider.value != curValue)
            {
                // Tweens run only on damage, measured against the previous call's HP.
                if (showTween && curHp < mCurHp)
                {
                    if (_tweenRedHp != null && _redHp != null)
                    {
                        _redHp.fillAmount = oldValue;
                        _tweenRedHp.from = oldValue;
                        _tweenRedHp.to = curValue;

                        _tweenRedHp.Play(true);
                    }

                    if (_tweenSp != null && _tween != null)
                    {
                        _tweenSp.alpha = 1;
                        _tween.from = _Slider.value;
                        _tween.to = curValue;
                        UEUITools.ResetTween(_tweenSp.gameObject, -1, true, true);
                        UEUITools.PlayTween(_tweenSp.gameObject, -1, true, false);
                        // With 3 bars, curNum 1 uses the normal colour and curNum 2 or 3 uses
                        // tweenLastColor.
                        if (curNum < totalHPNum - 1)
                            _tweenSp.color = tweenNormalColor;
                        else
                            _tweenSp.color = tweenLastColor;
                    }
                }

                _Slider.value = curValue;
                // With healing or with tweens off, the red bar snaps to the new fill instead of
                // draining.
                if (!showTween || curHp > mCurHp)
                {
                    if (_redHp != null)
                    {
                        _redHp.fillAmount = curValue;
                    }
                }
            }
        }

        // Starts at 0, so the first call with positive HP is treated as healing.
        mCurHp = curHp;
        
        if (_barNumlabel != null)
        {
            //第一下不显示次数文本
            if (totalHPNum > 1 && curNum < totalHPNum)
            {
                _barNumlabel.alpha = 1;
                StringBuilder text = new StringBuilder("x");
                text.Append((totalHPNum - curNum + 1).ToString());
                string str = text.ToString();
                if (!_barNumlabel.text.Equals(str))
                {
                    _barNumlabel.text = str;
                }
               
            }
            else
            {
                _barNumlabel.alpha = 0;
            }
        }

        if (NextHp != null)
        {
            if (totalHPNum > 1 && curNum < totalHPNum && colors != null && colors.Length > 0)
            {
                NextHp.alpha = 1;
                // When the bar underneath is the last one, it uses LastColor.
                if (curNum < totalHPNum - 1)
                    NextHp.color = GetColorByIndex(curNum + 1, totalHPNum);
                else
                    NextHp.color = LastColor;

            }
            else
            {
                NextHp.alpha = 0;
            }
        }
        
        if (_hpForeground != null)
        {
            if (totalHPNum > 1 && colors != null && colors.Length > 0)
            {
                // The last bar, or a single bar, always uses LastColor.
                if (curNum < totalHPNum)
                    _hpForeground.color = GetColorByIndex(curNum, totalHPNum);
                else
                    _hpForeground.color = LastColor;
            }
            else
                _hpForeground.color = LastColor;
        }
        
    }

    public float GetValue()
    {
        return _Slider.value;
    }

    void FillAmountFinish()
    {
        _tweenSp.alpha = 0;
    }

    void ShineFillAmountFinish()
    {
        _tweenShineSp.alpha = 0;
    }

    Color32 GetColorByIndex(int curNum, int totalNum)
    {
        if (colors == null || colors.Length == 0)
            return new Color32();

        // Colours cycle from the second-to-last bar backwards; with 5 bars, curNum 1 and 2
        // colours, the index is 3 % 2 = 1.
        int index = (totalNum - curNum - 1) % colors.Length;

        return colors[index];
    }

    /// <summary>
    /// 清理
    /// </summary>
    public void Clear()
    {
        if (_tweenShineSp != null)
        {
            _tweenShineSp.alpha = 0f;
        }
    }
}
