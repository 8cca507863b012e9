/// <summary>Property ids of an equipment prop.</summary>
public enum PropType
{
    PROPERTY_MAXHP = 1,
    PROPERTY_DMG_MIN = 2,
    PROPERTY_DMG_MAX = 3,
    PROPERTY_DEF = 4,
    PROPERTY_ARMOR = 5,
    PROPERTY_FAKE_DODGE = 6,
    PROPERTY_GEM_MAX_NUM = 7,
}
