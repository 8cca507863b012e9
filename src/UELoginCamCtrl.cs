/*
 * Drives the camera on the login screen. It either holds a fixed pose or runs a watch in two
 * stages: a glide to a target pose over the counter's 500 period, then an optional camera
 * animation that sets position and direction on every tick until it stops. Reset moves the camera
 * toward the selected role's configured pose. StartWatch, FixPosDir and EndCurWatch change the
 * state, and Tick advances it.
 */
using UnityEngine;
using BelraVex;
/// <summary>
/// 登录相机控制器
/// </summary>
public class UELoginCamCtrl : UECameraCtrl
{
    public class WatchParam
    {
        public Vector3 CamPos;
        public Vector3 CamDir;
        public UECamAnimPlay CamAnim;
    }

	public enum WATCH_STATE
	{
		FIXED,
        CHANGE_POS,
        PLAY_ANIM,
	}

    private WATCH_STATE mWatchState;
    /// <summary>
    /// Its period is also passed as the move duration in StartWatch, so the switch to animation
    /// comes when the glide should have finished.
    /// </summary>
    UECounter mCntTrans = null;

    WatchParam mCurWatch;
    /// <summary>
    /// 是否输出镜头位置信息
    /// </summary>
    bool mPrintFirstFrameInfo;

    #region IUECameraCtrl
    public UELoginCamCtrl()
	{
        CtrlType = CTRL_TYPE.LOGIN;

		mCntTrans = new UECounter();
		mCntTrans.period = 500;
		mCntTrans.Reset();
	}

	public override bool Reset()
	{
		bool reset = base.Reset();

        // The camera moves only when both the login config and a selected role exist; otherwise
        // only the base reset applies.
        UELoginRoleConf loginConf = UELogin.Get().LoginConf;
        if (loginConf != null && loginConf.GetSelectRoleInfo() != null)
        {
            FixPosDir(loginConf.GetSelectRoleInfo().camPos,
                loginConf.GetSelectRoleInfo().camDir);
        }

		return reset;
	}

    #endregion

    #region 外部接口
    public void FixPosDir(Vector3 pos, Vector3 dir)
    {
        EndCurWatch();
        // This uses a fixed duration of 100, shorter than the 500 watch transition.
        SetDestPos(pos, 100);
        SetDestDir(dir, 100);
        mWatchState = WATCH_STATE.FIXED;
    }

    /// <summary>
    /// mCurWatch is not cleared here. Tick keeps seeing a watch, but in the FIXED state it does
    /// nothing more.
    /// </summary>
    public void EndCurWatch()
    {
        if (mCurWatch == null)
            return;

        mWatchState = WATCH_STATE.FIXED;
        if (mCurWatch.CamAnim != null)
        {
            mCurWatch.CamAnim.StopAnim();
        }
    }

    public void StartWatch(WatchParam param)
    {
        EndCurWatch();
        // A null parameter still ends the current watch, leaving the previous param stored and the
        // state FIXED.
        if (param == null)
            return;

        mCurWatch = param;
        // Resetting the counter makes the transition time count from this call.
        mCntTrans.Reset();
        SetDestPos(mCurWatch.CamPos, mCntTrans.period);
        SetDestDir(mCurWatch.CamDir, mCntTrans.period);
        mWatchState = WATCH_STATE.CHANGE_POS;
    }

    public override void Tick(uint deltime)
    {
        base.Tick(deltime);
        if (mCurWatch == null)
            return;

        if (mWatchState == WATCH_STATE.CHANGE_POS)
        {
            // Once IncCounter returns true, the animation starts. A watch with no animation passes
            // through PLAY_ANIM and reaches FIXED on the following tick.
            if (mCntTrans.IncCounter(deltime))
            {
                mWatchState = WATCH_STATE.PLAY_ANIM;
                if (mCurWatch.CamAnim != null)
                {
                    mCurWatch.CamAnim.PlayAnim();
                }
            }
        }
        else if (mWatchState == WATCH_STATE.PLAY_ANIM)
        {

            // When the animation is missing or has finished, the camera stays at the last pose it
            // was given.
            if (mCurWatch.CamAnim == null || !mCurWatch.CamAnim.IsAnimPlaying())
            {
                mWatchState = WATCH_STATE.FIXED;
            }
            else
            {
                // The current pose goes in by ref, and the animation writes its pose for this
                // frame into these variables.
                Vector3 pos = Pos;
                Vector3 dir = Dir;
                mCurWatch.CamAnim.GetCamPosDir(ref pos, ref dir);
                SetPos(pos);
                SetDir(dir);

                if (mPrintFirstFrameInfo)
                {
                    UELogMan.LogMsg("CamInitPos: " + pos.ToString("f4"));
                    // The direction is turned into a rotation from world forward for logging. A
                    // shortest-arc rotation like this carries no roll.
                    Quaternion rot = Quaternion.FromToRotation(Vector3.forward, dir);
                    UELogMan.LogMsg("CamInitRotRot: " + rot.eulerAngles.ToString("f4"));
                    mPrintFirstFrameInfo = false;
                }
            }
        }
    }
    #endregion

}
