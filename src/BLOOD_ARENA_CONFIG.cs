using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class BLOOD_ARENA_CONFIG : DATA_CONFIG
{
    public int section_num;
    public int[] blood_NPC_tid;
    public int[] pl_NPC_tid;

    public override void load_data(BinaryReader br)
    {
        section_num = br.ReadInt32();
        blood_NPC_tid = new int[br.ReadInt32()];
        for (int i = 0; i < blood_NPC_tid.Length; i++)
        {
            blood_NPC_tid[i] = br.ReadInt32();
        }
        pl_NPC_tid = new int[br.ReadInt32()];
        for (int i = 0; i < pl_NPC_tid.Length; i++)
        {
            pl_NPC_tid[i] = br.ReadInt32();
        }
    }
}
