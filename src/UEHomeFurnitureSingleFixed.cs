/// <summary>A piece of which a house shows one of its kind (floor, walls, door ...): changing it replaces the one shown.</summary>
public class UEHomeFurnitureSingleFixed : UEHomeFurnitureObjBase
{
    public bool mModelInited;
    public bool mModelLoadAll;

    public UEHomeFurnitureSingleFixed(UEHomeFurnitureMan man)
        : base(man)
    {
    }

    public FurnitureInitInfo GetFurnitureInitInfo()
    {
        return new FurnitureInitInfo { mid = MID, tid = TID };
    }
}
