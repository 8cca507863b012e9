/*
 * Draws one green label at the shared profiler cursor with the resource manager's loaded and
 * loading asset counts and its load-level debug text, then moves the cursor down.
 */
using UnityEngine;

/// <summary>
/// Shows how many assets the resource manager holds and loads, and its loading profile.
/// </summary>
public class UEAssetProfiler : UEProfilerBase
{
    public override void OnGUI()
    {
        BelraVex.UEResourceMan resMan = BelraVex.BelraVexRoot.ResMgr;
        // Without a resource or DLC manager, nothing is drawn and the cursor stays where it is.
        if (resMan == null || resMan.DLCMan == null)
        {
            return;
        }
        GUIStyle style = new GUIStyle();
        style.fontSize = UEProfiler.GetFontSize();
        style.alignment = TextAnchor.UpperLeft;
        style.normal.textColor = Color.green;
        string info = "Assets: " + resMan.DLCMan.GetLoadedAssetCount() + " loading: " + resMan.DLCMan.GetLoadingAssetCount()
            + "\n" + resMan.GetDebugLoadLevelInfo();
        GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * 2), info, style);
        // The label is two lines tall, but the cursor moves three lines, leaving one blank line
        // below it.
        UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * 3;
    }
}
