/*
 * Row types for individual UI data tables, each a UIDataBase subclass whose ReadData fills public
 * fields from one row's cells in a fixed order. The base LoadData reads the id column before
 * calling ReadData, so each method here starts at the row's second column. The order of the Read
 * calls must match the table's column order: inserting, removing or reordering a call shifts every
 * later field. Columns read with ReadStringByID hold numeric text IDs resolved through UIDataMan's
 * text maps for the row's dataType, while ReadString columns are kept as written.
 */
using UnityEngine;
using BelraVex;

/// <summary>
/// Dungeon row. name is resolved from a text ID while name_en is the raw cell; six prize IDs follow
/// in column order. Empty or non-numeric numeric cells become 0 through ReadInt.
/// </summary>
public class UIDataDungeon : UIDataBase
{
    public string name;
    public string name_en;
    public int level_req;
    public int level_mp_req;
    public int sp_id;
    public int mp_id;
    public string img_bg;
    public int prizeId1;
    public int prizeId2;
    public int prizeId3;
    public int prizeId4;
    public int prizeId5;
    public int prizeId6;
    public int dungeonType;

    protected override bool ReadData()
    {
        // The base implementation reads nothing, so this call leaves the column cursor where
        // ReadBase left it.
        base.ReadData();

        name = ReadStringByID();
        name_en = ReadString();
        level_req = ReadInt();
        level_mp_req = ReadInt();
        sp_id = ReadInt();
        mp_id = ReadInt();
        img_bg = ReadString();
        prizeId1 = ReadInt();
        prizeId2 = ReadInt();
        prizeId3 = ReadInt();
        prizeId4 = ReadInt();
        prizeId5 = ReadInt();
        prizeId6 = ReadInt();
        dungeonType = ReadInt();

        return true;
    }
}

/// <summary>
/// Prize row: a raw name, twelve prize columns, then raw notes. Unlike the dungeon row, name here
/// is not resolved through the text maps.
/// </summary>
public class UIDataDungeonPrize : UIDataBase
{
    public string name;
    public int prize_1;
    public int prize_2;
    public int prize_3;
    public int prize_4;
    public int prize_5;
    public int prize_6;
    public int prize_7;
    public int prize_8;
    public int prize_9;
    public int prize_10;
    public int prize_11;
    public int prize_12;
    public string notes;

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        prize_1 = ReadInt();
        prize_2 = ReadInt();
        prize_3 = ReadInt();
        prize_4 = ReadInt();
        prize_5 = ReadInt();
        prize_6 = ReadInt();
        prize_7 = ReadInt();
        prize_8 = ReadInt();
        prize_9 = ReadInt();
        prize_10 = ReadInt();
        prize_11 = ReadInt();
        prize_12 = ReadInt();
        notes = ReadString();

        return true;
    }
}

/// <summary>
/// Adventure row with a simple and a hard variant, each an ID followed by three award descriptions
/// given as text IDs. The two fp columns come last, after both variants.
/// </summary>
public class UIDataAdventure : UIDataBase
{
    public string name;
    public string bg_name;
    public int simple_id;
    public string simple_award_des1;
    public string simple_award_des2;
    public string simple_award_des3;
    public int hard_id;
    public string hard_award_des1;
    public string hard_award_des2;
    public string hard_award_des3;
    public int simple_award_fp;
    public int hard_award_fp;

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadString();
        bg_name = ReadString();
        simple_id = ReadInt();
        simple_award_des1 = ReadStringByID();
        simple_award_des2 = ReadStringByID();
        simple_award_des3 = ReadStringByID();
        hard_id = ReadInt();
        hard_award_des1 = ReadStringByID();
        hard_award_des2 = ReadStringByID();
        hard_award_des3 = ReadStringByID();
        simple_award_fp = ReadInt();
        hard_award_fp = ReadInt();

        return true;
    }
}

/// <summary>
/// Skin row. tid and level are read as unsigned, so a negative, empty or non-numeric cell yields 0.
/// </summary>
public class UIDataSkin : UIDataBase
{
    public string name;
    public uint tid;
    public uint level;

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        tid = ReadUInt();
        level = ReadUInt();

        return true;
    }
}

/// <summary>
/// Skill row that mixes text-ID columns (name, attackType and the descriptions) with raw columns
/// such as descNum, compDescNum and actionName.
/// </summary>
public class UIDataSkill : UIDataBase
{
    public string name;
    public uint tid;
    public string attackType;
    public string useDesc;
    public string descNum;
    public string compDesc;
    public string compDescNum;
    public string actionName;
    public string postion;
    public int resultType;
    public int useDetail;
    public string useDescDetail;

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        tid = ReadUInt();
        attackType = ReadStringByID();
        useDesc = ReadStringByID();
        descNum = ReadString();
        compDesc = ReadStringByID();
        compDescNum = ReadString();
        actionName = ReadString();
        postion = ReadString();
        resultType = ReadInt();
        useDetail = ReadInt();
        useDescDetail = ReadStringByID();

        return true;
    }
}

/// <summary>
/// Grade-up row. All six image-name columns come before all six operation-ID columns, so adding a
/// seventh pair means inserting columns in two places.
/// </summary>
public class UIDataGradeUp : UIDataBase
{
    public string name;
    public int level;
    public string imgName0;
    public string imgName1;
    public string imgName2;
    public string imgName3;
    public string imgName4;
    public string imgName5;
    public int operationID0;
    public int operationID1;
    public int operationID2;
    public int operationID3;
    public int operationID4;
    public int operationID5;

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        level = ReadInt();
        imgName0 = ReadString();
        imgName1 = ReadString();
        imgName2 = ReadString();
        imgName3 = ReadString();
        imgName4 = ReadString();
        imgName5 = ReadString();
        operationID0 = ReadInt();
        operationID1 = ReadInt();
        operationID2 = ReadInt();
        operationID3 = ReadInt();
        operationID4 = ReadInt();
        operationID5 = ReadInt();

        return true;
    }
}

/// <summary>
/// Achievement row. The two included_ columns are stored as the raw cell text, with no splitting
/// done here.
/// </summary>
public class UIDataAchievement : UIDataBase
{
    public string name;
    public string typeIcon;
    public int type;
    public string included_sub_category;
    public string included_achievements;

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        typeIcon = ReadString();
        type = ReadInt();
        included_sub_category = ReadString();
        included_achievements = ReadString();

        return true;
    }
}
