/// <summary>Return codes of protocol handlers.</summary>
public class UECommandGraph
{
    /// <summary>
    /// The handler keeps the request pending (an RPC to be answered later, or nothing to do). Not
    /// the session's 2, which queues the message to be handled again.
    /// </summary>
    public const int PENDING = 3;
}
