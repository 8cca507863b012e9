namespace BelraVex
{
    /// <summary>
    /// Status bits of an object (UEObject.DoHaveState): being controlled and being moved by
    /// force, the bits after UEPlayerDef.PLAYER_STATES.
    /// </summary>
    public static class StatusValueType
    {
        public static ulong SV_CONTROL
        {
            get { return 1ul << 7; }
        }

        public static ulong SV_FORCEMOVE
        {
            get { return 1ul << 8; }
        }
    }
}
