namespace GNETSKILL
{
    /// <summary>
    /// The camera adjustment a skill process asks for (camera_adjust of the process data).
    /// </summary>
    public enum SkillCameraFaceAdjustType
    {
        NONE = 0,
        FAR_CAM_DISTANCE = 1,
        NEAR_CAM_DISTANCE = 2,
        CAM_ANIMATION = 3,
        RESERVED = 4
    }
}
