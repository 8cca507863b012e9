using UnityEngine;
using BelraVex;

/// <summary>
/// The game camera: it follows the host at a distance, turned by yaw and tilted by pitch. In 2D
/// mode (2.5D view) the pitch is fixed and the player only zooms.
/// </summary>
public class SyraTixCamCtrl : UECameraCtrl
{
    // metres from the host, and degrees
    private const float MIN_DISTANCE = 4f;
    private const float MAX_DISTANCE = 18f;
    private const float MIN_PITCH = -10f;
    private const float MAX_PITCH = 70f;
    private const float PITCH_2D = 45f;
    private const float DEFAULT_DISTANCE = 12f;

    private float mDestDistance;
    private float mDestYaw;
    private float mDestPitch;
    private bool m2DMode = false;

    public SyraTixCamCtrl()
    {
        CtrlType = CTRL_TYPE.GAME;
        ResetParam();
    }

    public override bool Reset()
    {
        bool reset = base.Reset();
        ResetParam();
        return reset;
    }

    private void ResetParam()
    {
        mDestDistance = DEFAULT_DISTANCE;
        mDestYaw = 0f;
        mDestPitch = PITCH_2D;
    }

    public float GetDestDistance() { return mDestDistance; }
    public float GetDestYaw() { return mDestYaw; }
    public float GetDestPitch() { return mDestPitch; }

    public float GetRealMaxDistance()
    {
        return MAX_DISTANCE;
    }

    /// <summary>
    /// Moves the camera to distance, yaw and pitch (kept within the camera's limits; the pitch
    /// stays fixed in 2D mode).
    /// </summary>
    public void SetGameCamParam(float distance, float yaw, float pitch)
    {
        mDestDistance = Mathf.Clamp(distance, MIN_DISTANCE, MAX_DISTANCE);
        mDestYaw = Mathf.Repeat(yaw, 360f);
        mDestPitch = m2DMode ? PITCH_2D : Mathf.Clamp(pitch, MIN_PITCH, MAX_PITCH);
    }

    /// <summary>
    /// 2D (2.5D) or 3D view; the choice is kept in the game settings.
    /// </summary>
    public void Set2DMode(bool is2D)
    {
        m2DMode = is2D;
        if (is2D)
        {
            mDestPitch = PITCH_2D;
        }
        UEConfig config = UEGlobal.GetConfig();
        if (config != null)
        {
            config.GameSet.isGameCam2DMode = is2D;
        }
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null)
        {
            main.UpdateViewLabel();
        }
    }
}
