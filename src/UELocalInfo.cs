using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The status bar's figures: device clock, battery, link ping and network. Dirty tells the bar a
/// figure changed (or the minute turned) since it last drew.
/// </summary>
public class UELocalInfo
{
    // pings averaged over the last few answers
    private const int PING_COUNT = 5;
    // ping (ms) at which the bar is empty
    private const float PING_EMPTY = 1000f;
    // upper bounds (ms) of GOOD, NORMAL and MIDDLE_LOWER
    private const float PING_GOOD = 100f;
    private const float PING_NORMAL = 200f;
    private const float PING_MIDDLE_LOWER = 400f;

    private Queue<float> mPings = new Queue<float>();
    private float mPower = 1f;
    private bool mDirty = true;
    private int mShownMinute = -1;

    public bool Dirty
    {
        get { return mDirty || DateTime.Now.Minute != mShownMinute; }
        set { mDirty = value; }
    }

    /// <summary>
    /// A ping answer came back after ping milliseconds.
    /// </summary>
    public void AddPing(float ping)
    {
        mPings.Enqueue(ping);
        while (mPings.Count > PING_COUNT)
        {
            mPings.Dequeue();
        }
        mDirty = true;
    }

    /// <summary>
    /// The battery level the SDK reports: a fraction (0.8) or a percent (80).
    /// </summary>
    public void SetPower(string msg)
    {
        float level;
        if (!float.TryParse(msg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out level))
            return;

        if (level > 1f)
            level /= 100f;
        mPower = Mathf.Clamp01(level);
        mDirty = true;
    }

    public string GetLocalTimeStr()
    {
        DateTime now = DateTime.Now;
        mShownMinute = now.Minute;
        return now.ToString("HH:mm");
    }

    /// <summary>
    /// The average ping as a fill (1 = no delay) and its grade; no answer yet counts as empty and
    /// BAD.
    /// </summary>
    public PING_STATE GetPingPercent(ref float percent)
    {
        if (mPings.Count == 0)
        {
            percent = 0f;
            return PING_STATE.BAD;
        }

        float sum = 0f;
        foreach (float p in mPings)
        {
            sum += p;
        }
        float avg = sum / mPings.Count;
        percent = Mathf.Clamp01(1f - avg / PING_EMPTY);

        if (avg < PING_GOOD)
            return PING_STATE.GOOD;
        if (avg < PING_NORMAL)
            return PING_STATE.NORMAL;
        if (avg < PING_MIDDLE_LOWER)
            return PING_STATE.MIDDLE_LOWER;
        return PING_STATE.BAD;
    }

    public POWER_STATE GetPowerPercent(out float percent)
    {
        percent = mPower;
        if (mPower < 0.2f)
            return POWER_STATE.LOW;
        if (mPower < 0.6f)
            return POWER_STATE.NORMAL;
        return POWER_STATE.HIGH;
    }

    public string GetWIFIText()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                return "WIFI";
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                return "4G";
            default:
                return string.Empty;
        }
    }
}
