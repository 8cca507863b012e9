/// <summary>
/// Reads a home land object: type, model path, data id, then position and rotation components.
/// </summary>
public class UIDataHomeLandObj : UIDataBase
{
	public int type;
	public uint dateId;
	public string modelPath;
	public float px;
	public float py;
	public float pz;
	public float rx;
	public float ry;
	public float rz;


    protected override bool ReadData()
    {
		base.ReadData();
		type = ReadInt();
		// The stream holds modelPath before dateId, unlike the field declaration order.
		modelPath = ReadString();
		dateId = ReadUInt();
		px = ReadFloat();
		py = ReadFloat();
		pz = ReadFloat();
		rx = ReadFloat();
		ry = ReadFloat();
		rz = ReadFloat();

        return true;
    }
}
