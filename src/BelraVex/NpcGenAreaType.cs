namespace BelraVex
{
    /// <summary>
    /// Shape of an NPC generation area of the scene data.
    /// </summary>
    public enum NpcGenAreaType
    {
        Circles = 0,
    }
}
