/// <summary>
/// Reads three ints (level_diff, top_n and time), then 89 rows of six ints each, 12 + 89 × 24 =
/// 2148 bytes in all; the rows are STANDARD_LEVEL structs filled in place in the fixed array.
/// </summary>
public class STANDARD_LEVEL_PROP:DATA_CONFIG
{
  public int level_diff;
  public int top_n;
  public int time;
  public struct STANDARD_LEVEL
  {
    public int level;
    public int attack;
    public int defend;
    public int hp;
    public int hit;
    public int miss;
  }
  public STANDARD_LEVEL[] standards = new STANDARD_LEVEL[89];
  public STANDARD_LEVEL_PROP()
  {
    
  }
  public override void load_data(System.IO.BinaryReader br)
  {
    level_diff=br.ReadInt32();
    top_n=br.ReadInt32();
    time=br.ReadInt32();
    for(int i=0;i<standards.Length;i++)
    {
      standards[i].level = br.ReadInt32();
      standards[i].attack = br.ReadInt32();
      standards[i].defend = br.ReadInt32();
      standards[i].hp = br.ReadInt32();
      standards[i].hit = br.ReadInt32();
      standards[i].miss = br.ReadInt32();
    }
  }
}
