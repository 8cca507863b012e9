/// <summary>Common property kinds.</summary>
public enum COMMON_PROP_TYPE_VALUE
{
    COMMON_PROP_TYPE_EQUIP_POWER = 0,
}
