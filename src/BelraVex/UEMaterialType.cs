namespace BelraVex
{
    /// <summary>
    /// Material effects an entity can show (UEMaterialMan); one of each type runs at a time.
    /// </summary>
    public enum UEMaterialType
    {
        Blink,
        CHILL,
        Dissolve,
        Fade,
        GoldSilverRank,
        Gray,
        HighLight,
        Immune,
        Invincible,
        NoMaterialFade,
        ReflectDamage,
        Shield,
        Transparent,
        TransparentOneMinusAlpha,
        Voilent,
    }
}
