/*
 * Draws one green line with the managed heap size in kilobytes at the profiler's current draw
 * position, then moves that position down a line so the next panel draws below it.
 */
using UnityEngine;

/// <summary>
/// Shows the managed memory in use.
/// </summary>
public class UEStatProfiler : UEProfilerBase
{
    public override void OnGUI()
    {
        GUIStyle style = new GUIStyle();
        style.fontSize = UEProfiler.GetFontSize();
        style.alignment = TextAnchor.UpperLeft;
        style.normal.textColor = Color.green;
        // false reads the size without forcing a collection first; the integer division drops any
        // remainder below one kilobyte.
        long kb = System.GC.GetTotalMemory(false) / 1024;
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight()), "Mem: " + kb + " KB", style);
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight();
    }
}
