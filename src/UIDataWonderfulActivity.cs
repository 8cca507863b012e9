/// <summary>
/// Reads an activity row: a texture path, two titles via ReadStringByID, a link id and an activity
/// id.
/// </summary>
public class UIDataWonderfulActivity : UIDataBase
{
	public string texturePath;
	public string title1;
	public string title2;
	public int linkId;
	public int activityId;


    protected override bool ReadData()
    {
		base.ReadData();
		texturePath = ReadString();
		title1 = ReadStringByID();
		title2 = ReadStringByID();
		linkId = ReadInt();
		activityId = ReadInt();

        return true;
    }
}
