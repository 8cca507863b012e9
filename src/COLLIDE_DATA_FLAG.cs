/// <summary>
/// Which collision data a convex file holds (UEConvexSaveTool); stored as a number, and the code
/// names no value.
/// </summary>
public enum COLLIDE_DATA_FLAG
{
}
