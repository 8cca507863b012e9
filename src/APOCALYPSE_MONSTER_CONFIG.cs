/*
 * Reads 600 pairs of unsigned ids, monster then boss, into a fixed table, 4,800 bytes in total.
 */
using System.IO;
public class APOCALYPSE_MONSTER_CONFIG : DATA_CONFIG
{
    public class FloorMonsterInfo
    {
        public uint monster_prop_standard_id;
        public uint BOSS_prop_standard_id;
    }

    public FloorMonsterInfo[] monsterInfos = new FloorMonsterInfo[600];

    public override void load_data(BinaryReader br)
    {
        for (int i = 0; i < monsterInfos.Length; i++)
        {
            // Slots start null, so each entry is created before its two fields are filled.
            monsterInfos[i] = new FloorMonsterInfo();
            monsterInfos[i].monster_prop_standard_id = br.ReadUInt32();
            monsterInfos[i].BOSS_prop_standard_id = br.ReadUInt32();
        }
    }
}
