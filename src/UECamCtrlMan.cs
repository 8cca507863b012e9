using System.Collections.Generic;

/// <summary>
/// The camera controllers of the game run, one per CTRL_TYPE; the current one drives the camera
/// each tick.
/// </summary>
public class UECamCtrlMan
{
    Dictionary<UECameraCtrl.CTRL_TYPE, UECameraCtrl> mDicCtrl = new Dictionary<UECameraCtrl.CTRL_TYPE, UECameraCtrl>();
    UECameraCtrl mCurCtrl;

    /// <summary>
    /// Adds (or replaces) the controller of its type.
    /// </summary>
    public void AddCamCtrl(UECameraCtrl ctrl)
    {
        if (ctrl != null)
        {
            mDicCtrl[ctrl.CtrlType] = ctrl;
        }
    }

    /// <summary>
    /// Makes the controller of that type current, resetting it when asked.
    /// </summary>
    public bool SetCurCamCtrl(UECameraCtrl.CTRL_TYPE type, bool reset)
    {
        UECameraCtrl ctrl;
        if (!mDicCtrl.TryGetValue(type, out ctrl))
        {
            return false;
        }
        mCurCtrl = ctrl;
        if (reset)
        {
            ctrl.Reset();
        }
        return true;
    }

    public UECameraCtrl GetCurCamCtrl()
    {
        return mCurCtrl;
    }

    public SyraTixCamCtrl GetGameCamCtrl()
    {
        UECameraCtrl ctrl;
        mDicCtrl.TryGetValue(UECameraCtrl.CTRL_TYPE.GAME, out ctrl);
        return ctrl as SyraTixCamCtrl;
    }

    /// <summary>
    /// The current controller when it is the game one, else null.
    /// </summary>
    public SyraTixCamCtrl GetCurCtrlAsGame()
    {
        return GetCurAs(UECameraCtrl.CTRL_TYPE.GAME) as SyraTixCamCtrl;
    }

    public UECameraCtrl GetCurCtrlAsHome()
    {
        return GetCurAs(UECameraCtrl.CTRL_TYPE.HOME);
    }

    /// <summary>
    /// The current controller when a camera animation drives the camera, else null.
    /// </summary>
    public UECameraCtrl GetCurCtrlAsAnim()
    {
        return GetCurAs(UECameraCtrl.CTRL_TYPE.ANIM);
    }

    UECameraCtrl GetCurAs(UECameraCtrl.CTRL_TYPE type)
    {
        if (mCurCtrl != null && mCurCtrl.CtrlType == type)
        {
            return mCurCtrl;
        }
        return null;
    }

    /// <summary>
    /// Plays camera animations (by name) around the host player.
    /// </summary>
    public void PlayCamAnimation(List<string> names, UEHostPlayer host)
    {
        UECameraCtrl anim;
        if (names == null || names.Count == 0 || !mDicCtrl.TryGetValue(UECameraCtrl.CTRL_TYPE.ANIM, out anim))
        {
            BelraVex.UELogMan.LogWarning("no camera animation controller to play: " + (names != null ? string.Join(",", names) : string.Empty), BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Ends a camera animation: the game controller drives the camera again.
    /// </summary>
    public void StopCamAnimation()
    {
        if (GetCurCtrlAsAnim() != null)
        {
            SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.GAME, true);
        }
    }

    public void Tick(uint deltime)
    {
        if (mCurCtrl != null)
        {
            mCurCtrl.Tick(deltime);
        }
    }
}
