/*
 * Loads a military title table: three header values, five stage records, five 100-entry Int32
 * arrays, then nine medal slot unlock pairs. Each array is read as one contiguous block in the
 * listed order, so index i of need_exploit, need_money, add_atk, add_def and add_hp line up only
 * by position. Nested class instances start null and are created just before their fields are
 * read. The full record is 2,184 bytes.
 */
using System.IO;
public class MILITARY_TITLE_CONFIG : DATA_CONFIG
{
    /// <summary>
    /// Five 4-byte values per stage, 20 bytes, read as name, low, high, icon, meritorious.
    /// </summary>
    public class MilitaryStage
    {
        public uint name;
        public int low_level;
        public int high_level;
        public uint icon_path_id;
        public int upgrade_meritorious;
    }

    public class UnlockMilitaryMedalSlot
    {
        public int need_level;
        public int need_money;
    }
    public int big_military_level;
    public int high_level;
    public int stage_max;
    /// <summary>
    /// The stage count is fixed at five; stage_max is read, but the loop always fills all five.
    /// </summary>
    public MilitaryStage[] stage = new MilitaryStage[5];
    public int[] need_exploit = new int[100];
    public int[] need_money = new int[100];
    public int[] add_atk = new int[100];
    public int[] add_def = new int[100];
    public int[] add_hp = new int[100];
    public UnlockMilitaryMedalSlot[] unlock_medal_slot = new UnlockMilitaryMedalSlot[9];

    public override void load_data(BinaryReader br)
    {
        big_military_level = br.ReadInt32();
        high_level = br.ReadInt32();
        stage_max = br.ReadInt32();
        for (int i = 0; i < stage.Length; i++)
        {
            stage[i] = new MilitaryStage();
            stage[i].name = br.ReadUInt32();
            stage[i].low_level = br.ReadInt32();
            stage[i].high_level = br.ReadInt32();
            stage[i].icon_path_id = br.ReadUInt32();
            stage[i].upgrade_meritorious = br.ReadInt32();
        }
        for (int i = 0; i < need_exploit.Length; i++)
        {
            need_exploit[i] = br.ReadInt32();
        }
        for (int i = 0; i < need_money.Length; i++)
        {
            need_money[i] = br.ReadInt32();
        }
        for (int i = 0; i < add_atk.Length; i++)
        {
            add_atk[i] = br.ReadInt32();
        }
        for (int i = 0; i < add_def.Length; i++)
        {
            add_def[i] = br.ReadInt32();
        }
        for (int i = 0; i < add_hp.Length; i++)
        {
            add_hp[i] = br.ReadInt32();
        }
        // Slot entries are classes, so each needs new before need_level and need_money are set.
        for (int i = 0; i < unlock_medal_slot.Length; i++)
        {
            unlock_medal_slot[i] = new UnlockMilitaryMedalSlot();
            unlock_medal_slot[i].need_level = br.ReadInt32();
            unlock_medal_slot[i].need_money = br.ReadInt32();
        }
    }
}
