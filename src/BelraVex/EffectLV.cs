namespace BelraVex
{
    /// <summary>
    /// Display level of an effect; LESS hides the effect's low-level parts (UEEffectSetting).
    /// </summary>
    public enum EffectLV
    {
        NORMAL = 0,
        LESS = 1,
    }
}
