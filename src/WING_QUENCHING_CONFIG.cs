/*
 * Reads wing quenching settings: fees, a point count, ten screen points and a selected point, then
 * five quality ranges with five probabilities. Two success floats follow, then the mutate id and
 * flag, five mutate sections and a consumed item. Each nested object is allocated during load_data
 * except selectedQuenchingPoint, which exists already. The record is 12 + 80 + 8 + 40 + 20 + 8 + 8
 * + 60 + 8 = 244 bytes.
 */
using System.IO;

public class WING_QUENCHING_CONFIG : DATA_CONFIG
{
    public int fee;
    public int type_only_fee;

    /// <summary>
    /// quench_point_count is read, but all ten screen points are loaded whatever it holds.
    /// </summary>
    public int quench_point_count;

    public class QuenchingPointPosition
    {
        public float x;
        public float y;
    }

    public QuenchingPointPosition[] quenchingScreenPoints = new QuenchingPointPosition[10];

    /// <summary>
    /// Created with the object, so load_data writes its x and y in place rather than allocating it.
    /// </summary>
    public QuenchingPointPosition selectedQuenchingPoint = new QuenchingPointPosition();

    public class WingQuenchingQuality
    {
        public int lowerLimit;
        public int upperLimit;
    }

    public WingQuenchingQuality[] quenchingQualities = new WingQuenchingQuality[5];
    public float[] quality_probs = new float[5];

    /// <summary>
    /// The two success floats come after the five quality_probs and before mutate_mode_id.
    /// </summary>
    public float suc_prob_uint;
    public float type_only_suc_prob_uint;

    public uint mutate_mode_id;

    public class WingMutateSection
    {
        public int min_count;
        public int max_count;
        public float prob;
    }

    /// <summary>
    /// can_mutate is read right after mutate_mode_id and before the five sections.
    /// </summary>
    public int can_mutate;

    public WingMutateSection[] mutateSections = new WingMutateSection[5];

    public int consumeItemTid;
    public int consumeItemNum;

    public override void load_data(BinaryReader br)
    {
        fee = br.ReadInt32();
        type_only_fee = br.ReadInt32();
        quench_point_count = br.ReadInt32();
        for(int i = 0; i < quenchingScreenPoints.Length; ++i)
        {
            quenchingScreenPoints[i] = new QuenchingPointPosition();
            quenchingScreenPoints[i].x = br.ReadSingle();
            quenchingScreenPoints[i].y = br.ReadSingle();
        }
        selectedQuenchingPoint.x = br.ReadSingle();
        selectedQuenchingPoint.y = br.ReadSingle();
        for(int i = 0; i < quenchingQualities.Length; ++i)
        {
            quenchingQualities[i] = new WingQuenchingQuality();
            quenchingQualities[i].lowerLimit = br.ReadInt32();
            quenchingQualities[i].upperLimit = br.ReadInt32();
        }
        for(int i = 0; i < quality_probs.Length; ++i)
        {
            quality_probs[i] = br.ReadSingle();
        }
        suc_prob_uint = br.ReadSingle();
        type_only_suc_prob_uint = br.ReadSingle();

        mutate_mode_id = br.ReadUInt32();
        can_mutate = br.ReadInt32();
        for(int i = 0; i < mutateSections.Length; ++i)
        {
            mutateSections[i] = new WingMutateSection();
            // Each section reads min_count, max_count and prob, 12 bytes, five of them.
            mutateSections[i].min_count = br.ReadInt32();
            mutateSections[i].max_count = br.ReadInt32();
            mutateSections[i].prob = br.ReadSingle();
        }

        consumeItemTid = br.ReadInt32();
        consumeItemNum = br.ReadInt32();
    }
}
