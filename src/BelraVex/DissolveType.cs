namespace BelraVex
{
    /// <summary>
    /// Pattern of a dissolve effect; the code passes the value through without naming one.
    /// </summary>
    public enum DissolveType
    {
    }
}
