/*
 * Reads the arena template from one binary stream in a fixed order: the reset id, the cash award
 * tiers, the money award tiers, then the open windows, each list led by its Int32 count. Each
 * nested class reads its own fields from the same reader, so the outer load_data only allocates
 * elements and hands the reader on.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class ARENA_CONFIG : DATA_CONFIG
{
    public int cash_reset_tid;

    public class Award
    {
        public int id;
        public int num;
        public int mount;

        public void load_data(BinaryReader br)
        {
            id = br.ReadInt32();
            num = br.ReadInt32();
            mount = br.ReadInt32();
        }
    }

    public class Arena_Award
    {
        public Award[] awards;

        public void load_data(BinaryReader br)
        {
            awards = new Award[br.ReadInt32()];
            for (int i = 0; i < awards.Length; i++)
            {
                awards[i] = new Award();
                awards[i].load_data(br);
            }
        }
    }

    public Arena_Award[] cashAwards;
    public Arena_Award[] moneyAwards;

    public class OpenTime
    {
        public WEEKDAY_TIME start;
        public WEEKDAY_TIME end;

        /// <summary>
        /// Start is read before end, so each window takes two WEEKDAY_TIME records back to back.
        /// </summary>
        public void load_data(BinaryReader br)
        {
            start = new WEEKDAY_TIME();
            start.load_data(br);
            end = new WEEKDAY_TIME();
            end.load_data(br);
        }
    }

    public OpenTime[] openTimes;

    public override void load_data(BinaryReader br)
    {
        cash_reset_tid = br.ReadInt32();
        // A count of zero gives an empty array rather than null; if the stream is out of step
        // here, every later count and field is misread.
        cashAwards = new Arena_Award[br.ReadInt32()];
        for (int i = 0; i < cashAwards.Length; i++)
        {
            cashAwards[i] = new Arena_Award();
            cashAwards[i].load_data(br);
        }
        moneyAwards = new Arena_Award[br.ReadInt32()];
        for (int i = 0; i < moneyAwards.Length; i++)
        {
            moneyAwards[i] = new Arena_Award();
            moneyAwards[i].load_data(br);
        }
        openTimes = new OpenTime[br.ReadInt32()];
        for (int i = 0; i < openTimes.Length; i++)
        {
            openTimes[i] = new OpenTime();
            openTimes[i].load_data(br);
        }
    }
}
