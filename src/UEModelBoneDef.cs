/// <summary>
/// Bone (hang point) names of the models.
/// </summary>
public static class UEModelBoneDef
{
    /// <summary>
    /// Hang points of home furniture that a player sits or lies on, by hang index.
    /// </summary>
    public static string[] HomeFurnitureHanger
    {
        get { throw new System.NotImplementedException(); }
    }

    /// <summary>
    /// The player's bone that goes onto the furniture hang point, by hang index.
    /// </summary>
    public static string[] HHHomeFurniture
    {
        get { throw new System.NotImplementedException(); }
    }
}
