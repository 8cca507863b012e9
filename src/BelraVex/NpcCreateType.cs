namespace BelraVex
{
    /// <summary>
    /// Kind of NPC an area of the scene data creates.
    /// </summary>
    public enum NpcCreateType
    {
        Monster = 0,
    }
}
