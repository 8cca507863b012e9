/// <summary>
/// Reads ten (type, param) int pairs, 80 bytes, into a fixed array of value-type entries whose
/// fields are set in place.
/// </summary>
public class ROBOT_CRUISIONG_CONFIG:DATA_CONFIG
{
  public struct CRUISING
  {
        public int type;
        public int param;
  }
  public CRUISING[] cruis = new CRUISING[10];
  public ROBOT_CRUISIONG_CONFIG()
  {
    
  }
  public override void load_data(System.IO.BinaryReader br)
  {
    for(int i=0;i<cruis.Length;i++) 
    {
      cruis[i].type = br.ReadInt32();
      cruis[i].param = br.ReadInt32();
    }
  }
}
