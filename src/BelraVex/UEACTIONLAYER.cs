namespace BelraVex
{
    /// <summary>
    /// Channels an entity's actions play on; one action is active per channel.
    /// </summary>
    public enum UEACTIONLAYER
    {
        STANDBY_LAYER = 0,
        MOVE_LAYER = 1,
        SKILL_LAYER = 2,
        DEATH_LAYER = 3,
    }
}
