/// <summary>Attribute kinds of an equipment.</summary>
public enum EQUIP_ATTR_TYPE
{
    EQUIP_MAGIC_ATTR_REFINE = 0,
}
