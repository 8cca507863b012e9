using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Floating tips: notices (error / success / special) and gains of items, money, cash,
/// strength, reputation, achievement points and flowers. Tips queue and each shows for
/// TIP_TIME seconds; the dialog hides when none is left.
/// </summary>
public class DlgTipMan : DlgPanel
{
    public enum MessageType
    {
        ERROR = 0,
        SUCCES = 1,
        SPECIAL = 2,
    }

    public class TipInfo
    {
        public string Text;
        public MessageType Type;
        public string Icon;
    }

    /// <summary>
    /// Seconds one tip stays on screen.
    /// </summary>
    public const float TIP_TIME = 2f;
    /// <summary>
    /// Tips beyond this many waiting are dropped.
    /// </summary>
    public const int MAX_TIPS = 20;

    public UILabel _tipLabel;
    public UISprite _tipIcon;

    private readonly List<TipInfo> mTips = new List<TipInfo>();
    private TipInfo mCurTip;
    private float mCurTipEnd;

    /// <summary>
    /// Queues a notice; showImmediately replaces the tip on screen.
    /// </summary>
    public void ShowNotify(string msg, MessageType type, bool showImmediately = false)
    {
        AddTip(msg, type, null, showImmediately);
    }

    public void ShowItemTip(UEIvtrItem item, int count)
    {
        if (item == null)
        {
            return;
        }
        AddTip(count > 1 ? item.Name + " x" + count : item.Name, MessageType.SUCCES, null, false);
    }

    public void ShowMoneyTip(long amount)
    {
        AddTip(FormatChange(amount), MessageType.SUCCES, null, false);
    }

    public void ShowCashTip(long change)
    {
        AddTip(FormatChange(change), MessageType.SUCCES, null, false);
    }

    public void ShowBindCashTip(long change)
    {
        AddTip(FormatChange(change), MessageType.SUCCES, null, false);
    }

    public void ShowStrengthTip(long amount)
    {
        AddTip(FormatChange(amount), MessageType.SUCCES, null, false);
    }

    public void ShowAchievePointTip(long addPoint)
    {
        AddTip(FormatChange(addPoint), MessageType.SUCCES, null, false);
    }

    public void ShowReputationTip(long change, string icon)
    {
        AddTip(FormatChange(change), MessageType.SUCCES, icon, false);
    }

    public void ShowFlowerTip(string text)
    {
        AddTip(text, MessageType.SPECIAL, null, false);
    }

    /// <summary>
    /// A gain shows with its sign, e.g. 50 as "+50" and -3 as "-3".
    /// </summary>
    public static string FormatChange(long value)
    {
        return value >= 0 ? "+" + value : value.ToString();
    }

    private void AddTip(string text, MessageType type, string icon, bool showImmediately)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        TipInfo tip = new TipInfo();
        tip.Text = text;
        tip.Type = type;
        tip.Icon = icon;
        if (showImmediately || mCurTip == null)
        {
            ShowTip(tip);
        }
        else if (mTips.Count < MAX_TIPS)
        {
            mTips.Add(tip);
        }
    }

    private void ShowTip(TipInfo tip)
    {
        mCurTip = tip;
        mCurTipEnd = Time.realtimeSinceStartup + TIP_TIME;
        if (_tipLabel != null)
        {
            _tipLabel.text = tip.Text;
        }
        if (_tipIcon != null)
        {
            _tipIcon.gameObject.SetActive(!string.IsNullOrEmpty(tip.Icon));
            if (!string.IsNullOrEmpty(tip.Icon))
            {
                _tipIcon.spriteName = tip.Icon;
            }
        }
    }

    protected override void Tick()
    {
        base.Tick();
        if (mCurTip == null || Time.realtimeSinceStartup < mCurTipEnd)
        {
            return;
        }
        mCurTip = null;
        if (mTips.Count > 0)
        {
            TipInfo next = mTips[0];
            mTips.RemoveAt(0);
            ShowTip(next);
        }
        else
        {
            Hide();
        }
    }
}
