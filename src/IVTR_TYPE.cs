/// <summary>Host packs, by the location number the server sends.</summary>
public enum IVTR_TYPE
{
    IVTR_INVALID = -1,
    IVTR_NORMAL_PACK = 0,
    IVTR_EQUIPMENT = 1,
    IVTR_EQUIP_PACK = 2,
    IVTR_MINION_PACK = 3,
    IVTR_TYPE_COUNT = 4,
    // the main bag, under the name the task dice check uses
    IVTR_TYPE_PACK = IVTR_NORMAL_PACK,
    IVTR_NULL = 6,
}
