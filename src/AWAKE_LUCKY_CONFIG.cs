/*
 * Parses one fixed-layout binary record into nested arrays of plain objects: a lucky_id, five
 * servant triples, two awake item pairs, two task ids, two scalars and ten advance blocks.
 * load_data is the only logic. It fills every slot in declaration order and creates a fresh object
 * for each element, so no entry is null after a call.
 */
using System.IO;

public class AWAKE_LUCKY_CONFIG : DATA_CONFIG
{
    public class servant
    {
        public int id;
        public int level;
        public int star;
    }
    public class AwakeItem
    {
        public int id;
        public int count;
    }
    public class advance
    {
        public class star_item
        {
            public int id;
            public int count;
        }
        public class advance_item
        {
            public int id;
            public int count;
        }
        public int star_num;
        public star_item[] starItems = new star_item[3];
        /// <summary>
        /// The array lengths here define the record layout, so changing one (for example the 11
        /// percent slots) changes how many bytes each block consumes.
        /// </summary>
        public int[] percent = new int[11];
        public advance_item[] advanceItems = new advance_item[6];
    }
    public int lucky_id;

    public servant[] servants = new servant[5];
    public AwakeItem[] awakeItems = new AwakeItem[2];
    public int[] task_id = new int[2];
    public int advance_num;
    public int advance_skill_id;
    public advance[] advances = new advance[10];

    /// <summary>
    /// Reads 1296 bytes, each value a 4-byte little-endian int: 4 for lucky_id, 60 for servants, 16
    /// for awake items, 8 for task ids, 8 for the two scalars, and 10 advances of 120 bytes each (4
    /// star_num, 24 star items, 44 percent, 48 advance items). Reordering any read shifts every
    /// later field.
    /// </summary>
    public override void load_data(BinaryReader br)
    {
        lucky_id = br.ReadInt32();
        for (int i = 0; i < servants.Length; i++)
        {
            servants[i] = new servant();
            servants[i].id = br.ReadInt32();
            servants[i].level = br.ReadInt32();
            servants[i].star = br.ReadInt32();
        }
        for (int i = 0; i < awakeItems.Length; i++)
        {
            awakeItems[i] = new AwakeItem();
            awakeItems[i].id = br.ReadInt32();
            awakeItems[i].count = br.ReadInt32();
        }
        for (int i = 0; i < task_id.Length; i++)
            task_id[i] = br.ReadInt32();
        // advance_num is only stored; the advances loop below still reads all ten blocks whatever
        // value it holds.
        advance_num = br.ReadInt32();
        advance_skill_id = br.ReadInt32();
        for (int i = 0; i < advances.Length; i++)
        {
            advances[i] = new advance();
            advances[i].star_num = br.ReadInt32();
            for (int j = 0; j < advances[i].starItems.Length; j++)
            {
                advances[i].starItems[j] = new advance.star_item();
                advances[i].starItems[j].id = br.ReadInt32();
                advances[i].starItems[j].count = br.ReadInt32();
            }
            for (int j = 0; j < advances[i].percent.Length; j++)
                advances[i].percent[j] = br.ReadInt32();
            for (int j = 0; j < advances[i].advanceItems.Length; j++)
            {
                advances[i].advanceItems[j] = new advance.advance_item();
                advances[i].advanceItems[j].id = br.ReadInt32();
                advances[i].advanceItems[j].count = br.ReadInt32();
            }
        }
    }

}
