/// <summary>
/// Reads a type name, kept private, and a public float ValueToFightPower.
/// </summary>
public class UIDataPropValueToFightPower : UIDataBase
{
	private string TypeName;
	public float ValueToFightPower;


    protected override bool ReadData()
    {
		base.ReadData();
		TypeName = ReadString();
		ValueToFightPower = ReadFloat();

        return true;
    }
}
