/*
 * Reads five fashion ids, then 89 display levels, each with its level and four ten-slot lists of
 * fashion ids, lucky skills, mount ids and wing ids.
 */
using System.IO;
public class ROBOT_DISPLAY_CONFIG:DATA_CONFIG
{
  public struct LUCK_SKILL
  {
    public int id;
    public int level;
  }
  public struct DISPLAY
  {
    public int level;
    public int []fasion_id;
    public LUCK_SKILL[] lucky_skills;
    public int [] mount_id;
    public int [] wing_id;
  }
  public int [] prof_fasion_id;
  public DISPLAY[] display = new DISPLAY[89];
  public ROBOT_DISPLAY_CONFIG()
  {
    // This array is allocated here and not in load_data, so its five slots persist and are
    // overwritten on each load.
    prof_fasion_id=new int[5];
  }
  /// <summary>
  /// Consumes 20 + 89 × 204 = 18176 bytes; each display takes 4 + 40 + 80 + 40 + 40 bytes, the 80
  /// being ten lucky skill (id, level) pairs. The inner arrays are reallocated on every call.
  /// </summary>
  public override void load_data(BinaryReader br)
  {
    for(int i=0;i<prof_fasion_id.Length;i++)
    {
      prof_fasion_id[i]=br.ReadInt32();
    }
    for(int i=0;i<display.Length;i++)
    {
      display[i].level=br.ReadInt32();
      display[i].fasion_id=new int[10];
      for(int j=0;j<display[i].fasion_id.Length;j++)
      {
         display[i].fasion_id[j]=br.ReadInt32();
      }
      display[i].lucky_skills=new LUCK_SKILL[10];
      for(int j=0;j<display[i].lucky_skills.Length;j++)
      {
        display[i].lucky_skills[j].id=br.ReadInt32();
        display[i].lucky_skills[j].level=br.ReadInt32();
      }
      display[i].mount_id=new int[10];
      for(int j=0;j<display[i].mount_id.Length;j++)
      {
         display[i].mount_id[j]=br.ReadInt32();
      }
      display[i].wing_id=new int[10];
      for(int j=0;j<display[i].wing_id.Length;j++)
      {
        display[i].wing_id[j]=br.ReadInt32();
      }
    }
  }
}
