namespace UEWelfare
{
    /// <summary>State of one award of a batch: not reached, ready to take, taken.</summary>
    public enum BatchAwardState
    {
        None = 0,
        Unfinished = 1,
        Ungeted = 2,
        Geted = 3,
    }
}
