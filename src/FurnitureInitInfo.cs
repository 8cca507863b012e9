/// <summary>Where a furniture piece is: its object id, template, cell and direction.</summary>
public class FurnitureInitInfo
{
    public int mid;
    public uint tid;
    public int cellX;
    public int cellZ;
    public int dir;
}
