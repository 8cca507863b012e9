/*
 * Reads one config record made of thirteen scalar fields followed, in turn, by a counted OPEN_TIME
 * list, one uncounted PremiseItem, counted premise dungeon and star goal lists, six
 * first-three-star reward ints and a counted reward item list. Every part comes from the same
 * reader in a fixed order. A field inserted anywhere but its file position shifts every later
 * read, and DataMan.ReadSection reports that as a size mismatch.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class DYNAMIC_INSTANCE_CONFIG : DATA_CONFIG
{
    /// <summary>
    /// What a star goal of eva_entry measures (eva_type).
    /// </summary>
    public enum InstanceStarEvaType
    {
        INSTANCE_STAR_EVA_TIME_LIMIT = 1,
        INSTANCE_STAR_EVA_DYING_TIMES = 2,
        INSTANCE_STAR_EVA_HURT = 3,
    }

    public int id_instance;
    public int type;
    public int difficulty;
    public int level;
    public int min_player_level;
    public int max_player_level;
    public int min_team_members;
    public int min_fight_value;
    public int daily_limit;
    public int last_seconds;
    public uint count_down_on_finish;
    public int reborn_times_max;
    public uint copy_wipeout_id;
    public OPEN_TIME[] openTimes;

    public class PremiseItem
    {
        public int id;
        public int count;
        public int cost;

        public void load_data(BinaryReader br)
        {
            id = br.ReadInt32();
            count = br.ReadInt32();
            cost = br.ReadInt32();
        }
    }

    public PremiseItem premise_item;

    public class PremiseDungeon
    {
        public int premise_dungeon_id;
        public int premise_dungeon_score;

        public void load_data(BinaryReader br)
        {
            premise_dungeon_id = br.ReadInt32();
            premise_dungeon_score = br.ReadInt32();
        }
    }

    public PremiseDungeon[] premise_dungeon;

    public class EvaEntry
    {
        /// <summary>
        /// Kept as a raw Int32; nothing here checks it against InstanceStarEvaType, so an unlisted
        /// number loads unchanged.
        /// </summary>
        public int eva_type;
        public int eva_param;

        public void load_data(BinaryReader br)
        {
            eva_type = br.ReadInt32();
            eva_param = br.ReadInt32();
        }
    }

    public EvaEntry[] eva_entry;
    public int first_3star_reward_exp;
    public int first_3star_reward_bind_money;
    public int first_3star_reward_bind_cash;
    public int first_3star_reward_repu_tid;
    public int first_3star_reward_repu_amount;
    public int first_3star_reward_repu_display_item_id;

    public class RewardItem
    {
        public uint tid;
        public int count;

        public void load_data(BinaryReader br)
        {
            // Each entry is eight bytes: an unsigned tid, then a signed count.
            tid = br.ReadUInt32();
            count = br.ReadInt32();
        }
    }

    public RewardItem[] first_3star_reward_item;

    public override void load_data(BinaryReader br)
    {
        id_instance = br.ReadInt32();
        type = br.ReadInt32();
        difficulty = br.ReadInt32();
        level = br.ReadInt32();
        min_player_level = br.ReadInt32();
        max_player_level = br.ReadInt32();
        min_team_members = br.ReadInt32();
        min_fight_value = br.ReadInt32();
        daily_limit = br.ReadInt32();
        last_seconds = br.ReadInt32();
        // Read as unsigned to match the uint field, so a value with the top bit set stays
        // positive.
        count_down_on_finish = br.ReadUInt32();
        reborn_times_max = br.ReadInt32();
        copy_wipeout_id = br.ReadUInt32();
        // The size of each OPEN_TIME entry depends on its own load_data, so this list fixes the
        // offset of everything after it.
        openTimes = new OPEN_TIME[br.ReadInt32()];
        for (int i = 0; i < openTimes.Length; i++)
        {
            openTimes[i] = new OPEN_TIME();
            openTimes[i].load_data(br);
        }
        // No count comes before this entry, so its 12 bytes are always read.
        premise_item = new PremiseItem();
        premise_item.load_data(br);
        premise_dungeon = new PremiseDungeon[br.ReadInt32()];
        for (int i = 0; i < premise_dungeon.Length; i++)
        {
            premise_dungeon[i] = new PremiseDungeon();
            premise_dungeon[i].load_data(br);
        }
        eva_entry = new EvaEntry[br.ReadInt32()];
        for (int i = 0; i < eva_entry.Length; i++)
        {
            eva_entry[i] = new EvaEntry();
            eva_entry[i].load_data(br);
        }
        first_3star_reward_exp = br.ReadInt32();
        first_3star_reward_bind_money = br.ReadInt32();
        first_3star_reward_bind_cash = br.ReadInt32();
        first_3star_reward_repu_tid = br.ReadInt32();
        first_3star_reward_repu_amount = br.ReadInt32();
        first_3star_reward_repu_display_item_id = br.ReadInt32();
        // With no open times, no premise dungeons, two star goals and one reward item, the body is
        // 52 + 4 + 12 + 4 + 20 + 24 + 12 = 128 bytes.
        first_3star_reward_item = new RewardItem[br.ReadInt32()];
        for (int i = 0; i < first_3star_reward_item.Length; i++)
        {
            first_3star_reward_item[i] = new RewardItem();
            first_3star_reward_item[i].load_data(br);
        }
    }
}
