/// <summary>Kind of a help hint.</summary>
public enum HINT_TYPE
{
    HINT_GRID = 0,
    HINT_RECT = 1,
    HINT_MODEL = 2,
    HINT_GUID = 3,
    HINT_GUID_ATK = 4,
    HINT_GUID_OPEN_DLG = 5,
}
