/*
 * Holds a per-level FP reference row. For each of six areas (equip, skill, servant, mount, wing,
 * gem) it keeps an FP int, a float weight and a star length int.
 */
using UnityEngine;
public class UIDataFPHelper : UIDataBase
{
    public string name;
    public int level;
    public int equipFP;
    public float equipFPWeight;
    public int equipFPStarLength;
    public int skillFP;
    public float skillFPWeight;
    public int skillFPStarLength;
    public int servantFP;
    public float servantFPWeight;
    public int servantFPStarLength;
    public int mountFP;
    public float mountFPWeight;
    public int mountFPStarLength;
    public int wingFP;
    public float wingFPWeight;
    public int wingFPStarLength;
    public int gemFP;
    public float gemFPWeight;
    public int gemFPStarLength;

    public UIDataFPHelper() : base() { }

    /// <summary>
    /// Each area is read as int, float, int, starting with equip and ending with gem. Dropping or
    /// reordering one triple in the data misaligns every area after it.
    /// </summary>
    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        level = ReadInt();
        equipFP = ReadInt();
        equipFPWeight = ReadFloat();
        equipFPStarLength = ReadInt();
        skillFP = ReadInt();
        skillFPWeight = ReadFloat();
        skillFPStarLength = ReadInt();
        servantFP = ReadInt();
        servantFPWeight = ReadFloat();
        servantFPStarLength = ReadInt();
        mountFP = ReadInt();
        mountFPWeight = ReadFloat();
        mountFPStarLength = ReadInt();
        wingFP = ReadInt();
        wingFPWeight = ReadFloat();
        wingFPStarLength = ReadInt();
        gemFP = ReadInt();
        gemFPWeight = ReadFloat();
        gemFPStarLength = ReadInt();

        return true;
    }
}
