namespace GNET.Common
{
    /// <summary>
    /// Shared definitions of the link.
    /// </summary>
    public static class Def
    {
        /// <summary>
        /// NPC service types (the sevType a service request starts with).
        /// </summary>
        public enum TYPESEV
        {
            TYPE_TRANSMIT = 1
        }
    }
}
