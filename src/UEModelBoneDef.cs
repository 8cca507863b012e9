/// <summary>
/// Bone (hang point) names of the models.
/// </summary>
public static class UEModelBoneDef
{
    // the models name no hang points of the furniture: a blank name finds no bone, so nothing is
    // attached, one name a hang point of a piece (FURNITURE_CONFIG.interation_infos)
    private static readonly string[] msNoHangPoints = { string.Empty, string.Empty, string.Empty };

    /// <summary>
    /// The attacher of home furniture that holds the player who sits or lies on it, by hang index.
    /// </summary>
    public static string[] HomeFurnitureHanger
    {
        get { return msNoHangPoints; }
    }

    /// <summary>
    /// The furniture's bone that the player's CC_Ride goes onto, by hang index.
    /// </summary>
    public static string[] HHHomeFurniture
    {
        get { return msNoHangPoints; }
    }
}
