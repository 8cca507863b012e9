/*
 * Update counts frames and sums their delta times until a half-second window runs out, then stores
 * the ratio and starts a new window; OnGUI draws the last stored rate and moves the shared
 * profiler cursor down one line.
 */
using UnityEngine;

/// <summary>
/// Shows the frame rate, measured over half-second windows.
/// </summary>
public class UEFPSProfiler : UEProfilerBase
{
    const float UPDATE_INTERVAL = 0.5f;

    int mFrames;
    float mTimeLeft = UPDATE_INTERVAL;
    float mElapsed;
    float mFps;

    public override void Update()
    {
        mTimeLeft -= Time.deltaTime;
        mElapsed += Time.deltaTime;
        mFrames++;
        if (mTimeLeft <= 0.0f)
        {
            // For example, 31 frames over 0.52 seconds gives about 59.6; the guard keeps a zero
            // elapsed time from dividing.
            mFps = mElapsed > 0.0f ? mFrames / mElapsed : 0.0f;
            mTimeLeft = UPDATE_INTERVAL;
            mElapsed = 0.0f;
            mFrames = 0;
        }
    }

    public override void OnGUI()
    {
        GUIStyle style = new GUIStyle();
        style.fontSize = UEProfiler.GetFontSize();
        style.alignment = TextAnchor.UpperLeft;
        style.normal.textColor = Color.green;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight()), "FPS: " + mFps.ToString("F1"), style);
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight();
    }
}
