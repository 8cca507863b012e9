namespace BelraVex
{
    /// <summary>
    /// Status bits of an object (UEObject.DoHaveState): being controlled and being moved by
    /// force; their bit values are not written yet.
    /// </summary>
    public static class StatusValueType
    {
        public static ulong SV_CONTROL
        {
            get { throw new System.NotImplementedException(); }
        }

        public static ulong SV_FORCEMOVE
        {
            get { throw new System.NotImplementedException(); }
        }
    }
}
