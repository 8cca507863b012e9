namespace BelraVex
{
    /// <summary>
    /// Steps of a bundle or file load: waiting, loading, done, failed (dead), to be deleted.
    /// </summary>
    public enum LoadState
    {
        None = 0,
        Wait,
        Loading,
        Done,
        Dead,
        Delete,
    }
}
