using System;

namespace GNET.Common.Util
{
    /// <summary>
    /// Thrown when a stream holds too few bytes or malformed data for what is read from it.
    /// </summary>
    public class MarshalException : Exception
    {
        public MarshalException() : base("marshal error")
        {
        }

        public MarshalException(string message) : base(message)
        {
        }
    }
}
