using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using BelraVex;

/// <summary>
/// UI helpers: tween groups, sprites, gray state, assets and prefabs by path, screen sizes,
/// text clean-up.
/// </summary>
public static class UEUITools
{
    /// <summary>
    /// None: an empty sprite name is not applied. Always: the name is applied even when empty.
    /// </summary>
    public enum SpriteSetType
    {
        None = 0,
        Always = 1,
    }

    #region Tweens

    private static List<UITweener> GetTweens(GameObject go, int tweenGroupID)
    {
        List<UITweener> list = new List<UITweener>();
        if (go == null)
        {
            return list;
        }
        UITweener[] tweens = UEMonoTools.GetComponentsInChildren<UITweener>(go, true, true);
        for (int i = 0; i < tweens.Length; i++)
        {
            if (tweens[i] != null && tweens[i].tweenGroup == tweenGroupID)
            {
                list.Add(tweens[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Plays every tween of the group below the object (forward or reverse); the one that ends last
    /// sends callback to the parent's object when it finishes. Returns false when the group is empty.
    /// </summary>
    public static bool PlayTween(GameObject go, int tweenGroupID = -1, bool playForward = true, string callback = null, bool resetToBeginning = false)
    {
        List<UITweener> tweens = GetTweens(go, tweenGroupID);
        if (tweens.Count == 0)
        {
            return false;
        }
        UITweener last = null;
        for (int i = 0; i < tweens.Count; i++)
        {
            UITweener tw = tweens[i];
            if (resetToBeginning)
            {
                tw.ForceResetToBeginning(true, playForward);
            }
            if (last == null || tw.delay + tw.duration > last.delay + last.duration)
            {
                last = tw;
            }
        }
        if (!string.IsNullOrEmpty(callback))
        {
            last.eventReceiver = go;
            last.callWhenFinished = callback;
        }
        for (int i = 0; i < tweens.Count; i++)
        {
            tweens[i].Play(playForward);
        }
        return true;
    }

    public static bool PlayTween(GameObject go, int tweenGroupID, bool playForward, bool resetToBeginning)
    {
        return PlayTween(go, tweenGroupID, playForward, null, resetToBeginning);
    }

    public static bool PlayTween(Component parent, int tweenGroupID, bool playForward = true, string callback = null, bool resetToBeginning = false)
    {
        return parent != null && PlayTween(parent.gameObject, tweenGroupID, playForward, callback, resetToBeginning);
    }

    public static bool PlayTween(Component parent, int tweenGroupID, bool playForward, bool resetToBeginning)
    {
        return parent != null && PlayTween(parent.gameObject, tweenGroupID, playForward, null, resetToBeginning);
    }

    /// <summary>
    /// Stops the group's tweens and puts them back at their start (of the forward direction when
    /// forward is set); sampleNow applies the start values at once.
    /// </summary>
    public static void ResetTween(GameObject go, int tweenGroupID, bool forward = true, bool sampleNow = false)
    {
        List<UITweener> tweens = GetTweens(go, tweenGroupID);
        for (int i = 0; i < tweens.Count; i++)
        {
            tweens[i].enabled = false;
            tweens[i].ForceResetToBeginning(sampleNow, forward);
        }
    }

    public static void ResetTween(Component parent, int tweenGroupID, bool forward = true, bool sampleNow = false)
    {
        if (parent != null)
        {
            ResetTween(parent.gameObject, tweenGroupID, forward, sampleNow);
        }
    }

    /// <summary>
    /// Moves the object along the cubic curve begin-control0-control1-end in time seconds after delay.
    /// </summary>
    public static void MoveOnRandomBezier(GameObject go, Vector3 begin, Vector3 end, Vector3 control0, Vector3 control1, float time, float delay, iTween.EaseType easeType = iTween.EaseType.linear)
    {
        iTween.MoveOnBezier(go, begin, control0, control1, end, time, delay, easeType);
    }

    #endregion

    #region Sprites, gray, buttons

    public static void SetSpriteName(UISprite sprite, string spriteName, SpriteSetType setType = SpriteSetType.None)
    {
        if (sprite == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(spriteName) && setType == SpriteSetType.None)
        {
            return;
        }
        sprite.spriteName = spriteName ?? string.Empty;
    }

    public static void SetGameObjectGray(GameObject go, bool isGray)
    {
        if (go == null)
        {
            return;
        }
        UIWidget[] widgets = UEMonoTools.GetComponentsInChildren<UIWidget>(go, true, true);
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].SetGray(isGray);
        }
    }

    public static void SetBtnsOnClickCallback(DlgButton[] buttons, DlgButton.ButtonDelegate callback)
    {
        if (buttons == null)
        {
            return;
        }
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i] != null)
            {
                buttons[i].SetOnClickCallback(callback);
            }
        }
    }

    public static void SnapSprite(UISprite sprite, bool snap)
    {
        if (sprite != null && snap)
        {
            sprite.MakePixelPerfect();
        }
    }

    public static void SnapTexure(UITexture texture)
    {
        if (texture != null)
        {
            texture.MakePixelPerfect();
        }
    }

    /// <summary>
    /// "RRGGBB" or "RRGGBBAA" (with or without '#') to a colour; white when it cannot be read.
    /// </summary>
    public static Color CovertStringToColor(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return Color.white;
        }
        string hex = str.Trim().TrimStart('#');
        if (hex.Length != 6 && hex.Length != 8)
        {
            return Color.white;
        }
        uint value;
        if (!uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out value))
        {
            return Color.white;
        }
        if (hex.Length == 6)
        {
            value = (value << 8) | 0xFF;
        }
        return new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
    }

    /// <summary>
    /// The object's path from its root, e.g. "DlgRoot/DlgLogin/_loginButton".
    /// </summary>
    public static string GetHierarchy(GameObject go)
    {
        if (go == null)
        {
            return string.Empty;
        }
        string path = go.name;
        Transform t = go.transform.parent;
        while (t != null)
        {
            path = t.name + "/" + path;
            t = t.parent;
        }
        return path;
    }

    #endregion

    #region Assets

    /// <summary>
    /// Loads the asset through the resource manager; the callback gets it (or null).
    /// </summary>
    public static bool GetAsset(string path, Action<string, object> callback)
    {
        return BelraVexRoot.ResMgr.GetAsset(path, callback, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
    }

    /// <summary>
    /// Drops the callback's hold on the asset; releaseAsset also unloads it.
    /// </summary>
    public static void ReleaseAsset(string path, Action<string, object> callback, bool releaseAsset = false)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        BelraVexRoot.ResMgr.ReleaseAssetCallback(path, callback);
        if (releaseAsset)
        {
            BelraVexRoot.ResMgr.ReleaseAsset(path, false);
        }
    }

    /// <summary>
    /// A prefab by its '&amp;'-separated path (e.g. "Interface&amp;Dialog&amp;DlgLogin"), loaded at once
    /// through the resource manager, or from Resources before the engine side is up.
    /// </summary>
    public static GameObject GetPrefab(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        if (BelraVexRoot.ResMgr != null)
        {
            return BelraVexRoot.ResMgr.GetAsset(path) as GameObject;
        }
        return Resources.Load(path.Replace('&', '/')) as GameObject;
    }

    #endregion

    #region Screen

    public static int GetScreenSafeWidth()
    {
        return Screen.width;
    }

    public static int GetScreenSafeHeight()
    {
        return Screen.height;
    }

    public static int GetScreenOriHeight()
    {
        return Screen.height;
    }

    /// <summary>
    /// Screen diagonal in inches (from the dpi; 96 dpi when the device gives none).
    /// </summary>
    public static float GetScreenSize()
    {
        float dpi = Screen.dpi > 0f ? Screen.dpi : 96f;
        return Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / dpi;
    }

    /// <summary>
    /// World position under a screen point, through the 2D UI camera.
    /// </summary>
    public static Vector3 GetWorldPos(Vector3 screenPos)
    {
        Camera cam = DlgRoot.Instance.Camera2D;
        return cam != null ? cam.ScreenToWorldPoint(screenPos) : screenPos;
    }

    /// <summary>
    /// Captures into the screenshot file of that kind (see GetScreenShotPathByWay): the screen for
    /// SST_FULL, what the main camera sees for SST_MAINCAMERA, the watermark camera for
    /// SST_WATERMARK and the share page's camera for SST_SHARE.
    /// </summary>
    public static void CaptureScreenByWay(UEConfig.ScreenShotType type)
    {
        Camera cam = null;
        switch (type)
        {
            case UEConfig.ScreenShotType.SST_MAINCAMERA:
                cam = BelraVexRoot.UECamera != null ? BelraVexRoot.UECamera.Camera : null;
                break;
            case UEConfig.ScreenShotType.SST_WATERMARK:
                cam = UEWaterMark.GetCamera(UEWaterMarkType.WMT_FLEX);
                break;
            case UEConfig.ScreenShotType.SST_SHARE:
                cam = UEWaterMark.GetCamera(UEWaterMarkType.WMT_SHARE);
                break;
        }
        int width = Screen.width;
        int height = Screen.height;
        RenderTexture rt = null;
        if (cam != null)
        {
            rt = new RenderTexture(width, height, 24);
            cam.targetTexture = rt;
            RenderTexture.active = rt;
            cam.Render();
        }
        Texture2D shot = new Texture2D(width, height, TextureFormat.RGB24, false);
        shot.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
        shot.Apply();
        if (cam != null)
        {
            cam.targetTexture = null;
            RenderTexture.active = null;
            rt.Release();
            UnityEngine.Object.Destroy(rt);
        }
        string path;
        GetScreenShotPathByWay(type, out path);
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, shot.EncodeToJPG());
        }
        catch (Exception e)
        {
            UELogMan.LogError("CaptureScreenByWay " + type + " to " + path + ": " + e.Message, LoggerFile.LF_DEFAULT);
        }
        UnityEngine.Object.Destroy(shot);
    }

    /// <summary>
    /// Path of the screenshot of that kind; true when the file exists.
    /// </summary>
    public static bool GetScreenShotPathByWay(UEConfig.ScreenShotType type, out string path)
    {
        if (type == UEConfig.ScreenShotType.SST_SHARE)
        {
            path = UEWaterMark.ScreenShotPath + "/" + UEWaterMark.SCREEN_SHOT_SHARE_NAME;
        }
        else
        {
            path = UEWaterMark.GetScreenShotPathName(type);
        }
        return File.Exists(path);
    }

    #endregion

    #region Text

    /// <summary>
    /// The text for the running platform; texts in this build carry no per-platform variants.
    /// </summary>
    public static string GetTextByPlatfrom(string text)
    {
        return text;
    }

    public static string RemoveNewLine(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        return text.Replace("\r", string.Empty).Replace("\n", string.Empty);
    }

    /// <summary>
    /// Keeps letters, digits and spaces only.
    /// </summary>
    public static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (char.IsLetterOrDigit(c) || c == ' ')
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Puts the text on the system clipboard.
    /// </summary>
    public static void CopyText(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            UEPlatform.UEPlatformUtil.Get().CopyTextToSystemClipboard(text);
        }
    }

    #endregion
}
