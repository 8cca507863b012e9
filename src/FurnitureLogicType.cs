/// <summary>Logic of a home furniture.</summary>
public enum FurnitureLogicType
{
    Error = -1,
    Normal = 0,
    SingleFixed = 1,
}
