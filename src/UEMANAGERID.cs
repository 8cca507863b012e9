/// <summary>Ids of the id-allocating managers.</summary>
public enum UEMANAGERID
{
    HOMEFURNITURE = 1,
}
