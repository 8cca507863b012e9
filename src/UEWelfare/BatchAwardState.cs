namespace UEWelfare
{
    /// <summary>State of one award of a batch: not reached (None, also named Unfinished), ready to take, taken; the value is the award cell's state node.</summary>
    public enum BatchAwardState
    {
        None = 0,
        Unfinished = 0,
        Ungeted = 1,
        Geted = 2,
    }
}
