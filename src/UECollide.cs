/// <summary>
/// Convex collision data of a map or model, saved and loaded by UEConvexSaveTool after its header.
/// </summary>
public class UECollide
{
    public COLLIDE_DATA_FLAG DataFlag;

    public bool Load(BelraVex.UEBinaryFile fs, uint version)
    {
        throw new System.NotImplementedException();
    }

    public bool Save(BelraVex.UEBinaryFile fs)
    {
        throw new System.NotImplementedException();
    }
}
