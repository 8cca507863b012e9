namespace BelraVex
{
    /// <summary>
    /// Marks an object that asks others to detour around it (UEActorEntity.ClientDetour).
    /// </summary>
    public interface IDetourSender
    {
    }
}
