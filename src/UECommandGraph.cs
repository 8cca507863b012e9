/// <summary>Return codes of protocol handlers.</summary>
public class UECommandGraph
{
    /// <summary>The handler keeps the request pending (an RPC to be answered later, or nothing to do).</summary>
    public const int PENDING = 2;
}
