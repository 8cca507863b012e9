using UnityEngine;

/// <summary>
/// A camera animation a watch plays (UELoginCamCtrl.WatchParam.CamAnim): while it plays it gives
/// the camera's position and direction.
/// </summary>
public class UECamAnimPlay
{
    public void PlayAnim()
    {
        throw new System.NotImplementedException();
    }

    public void StopAnim()
    {
        throw new System.NotImplementedException();
    }

    public bool IsAnimPlaying()
    {
        throw new System.NotImplementedException();
    }

    public void GetCamPosDir(ref Vector3 pos, ref Vector3 dir)
    {
        throw new System.NotImplementedException();
    }
}
