/// <summary>Component index of a common dialog cell.</summary>
public enum DLG_COMMON_CELL_COMP
{
    DCCC_LABEL = 0,
}
