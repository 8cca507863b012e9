using System;

/// <summary>Blood arena sign-up (team platform rules of the base class) and its kill notices.</summary>
public class UEBloodArenaMan : UETeamPlatformBaseMan
{
    public UEBloodArenaMan()
        : base(PlatformType.BLOOD_INSTANCE)
    {
    }

    public static BLOOD_ARENA_CONFIG GetBloodArenaConfig()
    {
        return UEDataUtil.GetBloodArenaConfig();
    }

    /// <summary>The host is in the blood arena map (BloodMapId of the client settings).</summary>
    public bool IsInBloodArenaInstance()
    {
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        UEWorld world = UEGlobal.GetCurWorld();
        return conf != null && world != null && conf.BloodArenaSceneId != 0 && world.InstanceID == conf.BloodArenaSceneId;
    }

    // the server's last pass records of the blood arena
    private static UEGSS2CBloodArenaPASSDATA mPassData;

    public static void UpdatePassData(UEGSS2CBloodArenaPASSDATA data)
    {
        mPassData = data;
    }
}
