namespace GNET.IO
{
    /// <summary>
    /// Event bits a PollIO asks the poll loop for in UpdateEvent.
    /// </summary>
    public static class PollEvent
    {
        public const uint IO_POLLIN = 1u;
        public const uint IO_POLLOUT = 2u;
        public const uint IO_CLOSE = 4u;

        public static void AddEvent(ref uint events, uint e)
        {
            events |= e;
        }
    }
}
