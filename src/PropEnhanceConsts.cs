/// <summary>Limits of equipment enhancement.</summary>
public enum PropEnhanceConsts
{
    MAX_ENHANCE_LEVEL,
}
