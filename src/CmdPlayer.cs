/*
 * Defines command classes derived from UEGSCmd. Each one fills its public fields by reading values
 * from an OctetsStreamLE in one fixed order, and base.UnMarshal always runs first. Most payloads
 * are flat runs of ints, bytes and longs. Variable parts follow a count read just before them, and
 * that many records come next. Names arrive as a byte length followed by UTF-16 bytes with
 * trailing NUL characters trimmed. The furniture record types nested in the home snapshot command
 * are reused by the buy, put and upgrade replies, so a change to their layout affects all four
 * commands.
 */
using System;
using System.Collections.Generic;
using GNET.Common;
using GNET;

#region 家园装修
/// <summary>
/// Reads a home snapshot in this order: owner identity, a counted list of placed furniture, a
/// counted list of maids, and then one more maid record that is always read.
/// </summary>
public class UEGSS2CSyncFurnitureInfo : UEGSCmd
{
    public int landmark_tid;
    public int home_tid;
    public long owner_id;
    /// <summary>
    /// name_size counts bytes, not characters. The name is UTF-16, so a value of 8 gives at most
    /// four characters before trailing NULs are trimmed.
    /// </summary>
    public int name_size;
    public string owner_name;
    public int gender;

    /// <summary>
    /// size and maid_size keep the counts read from the stream, and after UnMarshal each equals the
    /// length of its matching array.
    /// </summary>
    public int size;
    public Furniture_Info_GS_AddPreViewInfo[] infos;

    // npc女仆
    
    //已拥有的女仆
    public int maid_size;
    /// <summary>
    /// _active is read as its own record after this list, so it is filled in even when maid_size is
    /// zero.
    /// </summary>
    public Maid_Info[] maids;
    //当前激活的女仆
    public Maid_Info _active;

    public UEGSS2CSyncFurnitureInfo() : base(299) { }
    /// <summary>
    /// A maid record is two ints, index then tid, and that read order is the layout on the stream.
    /// </summary>
    public class Maid_Info
    {
        public int index;
        public int tid;
        
        public Maid_Info() { }

        public void UnMarshal(OctetsStreamLE os)
        {
            index = os.unmarshal_int();
            tid = os.unmarshal_int();
        }
    }
    /// <summary>
    /// One placed-furniture record of six ints, read in declared field order; Clone copies the same
    /// six fields from another instance.
    /// </summary>
    public class Furniture_Info_GS
    {
        public int index;
        public int dir;
        public int cellX;
        public int cellZ;
        public int statu;
        public int tid;

        public Furniture_Info_GS(){}

        public virtual void UnMarshal(OctetsStreamLE os)
        {
            index = os.unmarshal_int();
            dir = os.unmarshal_int();
            cellX = os.unmarshal_int();
            cellZ = os.unmarshal_int();
            statu = os.unmarshal_int();
            tid = os.unmarshal_int();
        }

        /// <summary>
        /// cloneInfo must not be null, because its fields are read directly without a check.
        /// </summary>
        public virtual void Clone(Furniture_Info_GS cloneInfo)
        {
            index = cloneInfo.index;
            dir = cloneInfo.dir;
            cellX = cloneInfo.cellX;
            cellZ = cloneInfo.cellZ;
            statu = cloneInfo.statu;
            tid = cloneInfo.tid;
        }
    }

    /// <summary>
    /// Extends the base record with a seventh int read after the six base ints. Decoding such a
    /// record with the base class would leave that int unread and shift every later read.
    /// </summary>
    public class Furniture_Info_GS_AddPreViewInfo:Furniture_Info_GS
    {
        public int previewId;

        public Furniture_Info_GS_AddPreViewInfo() { }

        public override void UnMarshal(OctetsStreamLE os)
        {
            base.UnMarshal(os);

            previewId = os.unmarshal_int();
            // Values below 10000 become -1. For example, a stream value of 9999 or 0 is stored as
            // -1, while 10000 or 12345 is kept unchanged.
            previewId = previewId >= 10000 ? previewId : -1;
        }

        public override void Clone(Furniture_Info_GS cloneInfo)
        {
            base.Clone(cloneInfo);
            // If the source is a plain Furniture_Info_GS, previewId is not touched and keeps
            // whatever value this instance already held.
            if (cloneInfo is Furniture_Info_GS_AddPreViewInfo)
            {
                this.previewId = (cloneInfo as Furniture_Info_GS_AddPreViewInfo).previewId;
            }
        }
    }

    /// <summary>
    /// Each count is read immediately before its records, so this order must match the stream
    /// exactly. The owner fields come first, then the furniture list, the maid list and the active
    /// maid.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.landmark_tid = os.unmarshal_int();
        this.home_tid = os.unmarshal_int();
        this.owner_id = os.unmarshal_long();
        this.name_size = os.unmarshal_int();
        // A negative name_size makes the array creation throw, and zero gives an empty owner_name.
        byte[] tempByte = new byte[this.name_size];
        for (int i = 0; i < tempByte.Length; i++)
        {
            tempByte[i] = os.unmarshal_byte();
        }
        // Encoding.Unicode decodes UTF-16 little-endian, and TrimEnd removes NUL padding. For
        // example, the bytes 41 00 42 00 00 00 decode to "AB".
        this.owner_name = System.Text.Encoding.Unicode.GetString(tempByte).TrimEnd('\0');
        this.gender = os.unmarshal_int();

        this.size = os.unmarshal_int();
        // A size of zero yields an empty array rather than null, so callers can loop over infos
        // without a null check.
        this.infos = new Furniture_Info_GS_AddPreViewInfo[this.size];
        for (int i = 0; i < this.infos.Length; i++)
        {
            this.infos[i] = new Furniture_Info_GS_AddPreViewInfo();
            this.infos[i].UnMarshal(os);
        }
        // 女仆数据
        this.maid_size = os.unmarshal_int();
        this.maids = new Maid_Info[this.maid_size];
        for (int i = 0; i < this.maids.Length; i++)
        {
            this.maids[i] = new Maid_Info();
            this.maids[i].UnMarshal(os);
        }
        this._active = new Maid_Info();
        this._active.UnMarshal(os);
    }
}

/// <summary>
/// Purchase reply: buyType, then a counted list of seven-int furniture records laid out exactly as
/// in the home snapshot.
/// </summary>
public class UEGSS2CBuyFurnitureRe : UEGSCmd
{
    public int buyType;
    public int size;
    public UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo[] infos;

    public UEGSS2CBuyFurnitureRe() : base(297) { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.buyType = os.unmarshal_int();
        this.size = os.unmarshal_int();

        this.infos = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo[this.size];
        for (int i = 0; i < this.infos.Length; i++)
        {
            this.infos[i] = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo();
            this.infos[i].UnMarshal(os);
        }
    }
}

/// <summary>
/// Uses the six-int base record without previewId, so each entry here is one int shorter than in
/// the buy reply.
/// </summary>
public class UEGSS2CPutFurnitureRe : UEGSCmd
{
    public int size;
    public UEGSS2CSyncFurnitureInfo.Furniture_Info_GS[] infos;

    public UEGSS2CPutFurnitureRe() : base(298) {}

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);

        this.size = os.unmarshal_int();

        this.infos = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS[this.size];

        // Bounding the loop by size is equivalent to infos.Length, because the array was created
        // with that size.
        for (int i = 0; i < this.size; i++)
        {
            this.infos[i] = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS();
            this.infos[i].UnMarshal(os);
        }
    }
}

/// <summary>
/// Carries one int result read after the base fields.
/// </summary>
public class UEGSS2CHomeBeginDecorationRe : UEGSCmd
{
    public int result;
    public UEGSS2CHomeBeginDecorationRe() : base(305) { }
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
    }
}

/// <summary>
/// Two ints, index then tid, in the same layout as Maid_Info but read inline.
/// </summary>
public class UEGSS2CHomeGetMaidRe : UEGSCmd
{
    public int index;
    public int tid;

    public UEGSS2CHomeGetMaidRe() : base(311)
    {}

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.index= os.unmarshal_int();
        this.tid = os.unmarshal_int();
    }

}

/// <summary>
/// Same two-int layout as the maid reply above, index first and then tid.
/// </summary>
public class UEGSS2CHomeActiveMaidRe : UEGSCmd
{
    public int index;
    public int tid;

    public UEGSS2CHomeActiveMaidRe() : base(312)
    {}

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.index= os.unmarshal_int();
        this.tid = os.unmarshal_int();
    }
}

/// <summary>
/// A boolean read through unmarshal_boolean, followed by an int money.
/// </summary>
public class UEGSS2CHomeMainTainChangeMoneyRe : UEGSCmd
{
    public bool result;
    public int money;

    public UEGSS2CHomeMainTainChangeMoneyRe() : base(314)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.result = os.unmarshal_boolean();
        this.money = os.unmarshal_int();
    }
}

/// <summary>
/// The indexes come before roleId here, while the end reply below reads roleId first. Swapping the
/// two layouts would misread every field.
/// </summary>
public class UEGSS2CHomeInteractionRe : UEGSCmd
{
    public int furniture_index;
    public int interaction_index;
    public long roleId;
    public bool isEnter;

    public UEGSS2CHomeInteractionRe() : base(313)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.furniture_index = os.unmarshal_int();
        this.interaction_index = os.unmarshal_int();
        this.roleId = os.unmarshal_long();
        this.isEnter = os.unmarshal_boolean();
    }
}

/// <summary>
/// roleId is a long read first, followed by the two int indexes.
/// </summary>
public class UEGSS2CHomeInteractionEndRe : UEGSCmd
{
    public long roleId;
    public int furniture_index;
    public int interaction_index;

    public UEGSS2CHomeInteractionEndRe() : base(315)
    {}

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.roleId = os.unmarshal_long();
        this.furniture_index = os.unmarshal_int();
        this.interaction_index = os.unmarshal_int();
    }
}

#endregion

/// <summary>
/// Mixed widths in this order: byte mode, int, int, byte result. Each read must use the matching
/// width or the following fields shift.
/// </summary>
public class UEGSS2CMegreEquipmentResutl : UEGSCmd
{
    public byte mode;
    public int main_equip_index;
    public int assist_equip_index;
    public byte result;

    public UEGSS2CMegreEquipmentResutl() : base(300) { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);

        mode = os.unmarshal_byte();
        main_equip_index = os.unmarshal_int();
        assist_equip_index = os.unmarshal_int();
        result = os.unmarshal_byte();
    }
}

#region 限时战场
/// <summary>
/// Field widths in order are long, short, byte, int, int, long, long, int. The byte-sized prof sits
/// between the short and the ints.
/// </summary>
public class UEGSS2CPlayerCompetitionInfo : UEGSCmd
{
    public long player_id;					//玩家ID
    public short player_lvl;				//玩家等级
    public byte prof;						//玩家职业
    public int hp;							//角色血量
    public int max_hp;						//角色最大血量
    public long target_id;					//所在战场ID
    public long team_id;					//所在队伍,此值为0标识无队伍
    public int buff_id;					//玩家战场buff

    public UEGSS2CPlayerCompetitionInfo() : base(995) { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);

        player_id = os.unmarshal_long();
        player_lvl = os.unmarshal_short();
        prof = os.unmarshal_byte();
        hp = os.unmarshal_int();
        max_hp = os.unmarshal_int();
        target_id = os.unmarshal_long();
        team_id = os.unmarshal_long();
        buff_id = os.unmarshal_int();
    }
}
#endregion

#region 武魂系统
/// <summary>
/// A uint tid and a byte flag, followed by records only when the flag equals 1.
/// </summary>
public class UEGSS2CHorcruxInfo:UEGSCmd
{
    public uint tid;
    public byte readnext;
    public short num;
    public HorcruxInfo[] attrs; 

    public UEGSS2CHorcruxInfo():base(316)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        tid = os.unmarshal_uint();
        readnext = os.unmarshal_byte();
        // When readnext is not 1, nothing more is consumed, and num and attrs keep their previous
        // values (zero and null on a new instance).
        if (readnext == 1)
        {
            this.num = os.unmarshal_short();
            this.attrs = new HorcruxInfo[this.num];
            for(int i=0;i<this.attrs.Length;i++)
            {
                this.attrs[i] = new HorcruxInfo();
                // Writing attrs[i].HorcruxID changes the element in place because array elements
                // of a struct type are variables; the same code on a List of structs would not
                // compile.
                this.attrs[i].HorcruxID = os.unmarshal_uint();
                this.attrs[i].HorcruxLevel = os.unmarshal_byte();
                // Each record ends with exactly eight star bytes and a float, with no count for
                // the stars on the stream.
                this.attrs[i].HorcruxStar = new byte[8];
                for(int j=0;j<8;j++)
                {
                    this.attrs[i].HorcruxStar[j] = os.unmarshal_byte();
                }
                this.attrs[i].breakPro = os.unmarshal_float();
            }
        }
    }

    /// <summary>
    /// This is a value type, but HorcruxStar is an array reference, so a copied HorcruxInfo shares
    /// the same star bytes.
    /// </summary>
    public struct HorcruxInfo
    {
        public uint  HorcruxID;          //武魂ID
        public byte  HorcruxLevel;       //武魂等级
        public byte[] HorcruxStar;    //武魂星级probabilty
        public float breakPro;
    }

}

public class UEGSS2CHorcruxUnlockRe:UEGSCmd
{
    public uint horcruxId;

    public UEGSS2CHorcruxUnlockRe() : base(317) { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.horcruxId = os.unmarshal_uint();
    }
}

/// <summary>
/// A uint id and a slot byte, followed by exactly eight star bytes with no length prefix.
/// </summary>
public class UEGSS2CHorcruxUpgrade : UEGSCmd
{
    public uint horcruxId;
    public byte slot;
    public byte[] horcruxStar;

    public UEGSS2CHorcruxUpgrade() : base(318) { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.horcruxId = os.unmarshal_uint();
        this.slot = os.unmarshal_byte();
        this.horcruxStar = new byte[8];
        for(int i=0;i<8;i++)
        {
            this.horcruxStar[i] = os.unmarshal_byte();
        }
    }
}

/// <summary>
/// Reads two bytes, then eight star bytes, then a float bless, so its layout differs from the
/// upgrade reply by the leading result and level.
/// </summary>
public class UEGSS2CHorcruxBreak : UEGSCmd
{
    public uint horcruxId;
    public byte result;
    public byte level;
    public byte[] horcruxStar;
    public float bless;

    public UEGSS2CHorcruxBreak() : base(319) { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.horcruxId = os.unmarshal_uint();
        this.result = os.unmarshal_byte();
        this.level = os.unmarshal_byte();
        this.horcruxStar = new byte[8];
        for(int i=0;i<8;i++)
        {
            this.horcruxStar[i] = os.unmarshal_byte();
        }
        this.bless = os.unmarshal_float();
    }

}

/// <summary>
/// A long playerId, a uint horcruxId and a single byte activeType, read in that order.
/// </summary>
public class UEGSS2CHorcruxActiveRe : UEGSCmd
{
    public long playerId;
    public uint horcruxId;
    public byte activeType;

    public UEGSS2CHorcruxActiveRe() : base(320) { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.playerId = os.unmarshal_long();
        this.horcruxId = os.unmarshal_uint();
        this.activeType = os.unmarshal_byte();
    }
}
#endregion

/// <summary>
/// One int after the base fields.
/// </summary>
public class UEGSS2CWIPEOUTTASKINFO : UEGSCmd
{
    public int week_wipeout_times;	// 本周剩余的扫荡次数

    public UEGSS2CWIPEOUTTASKINFO() : base(323) { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.week_wipeout_times = os.unmarshal_int();
    }
}

#region 坐骑装备

/// <summary>
/// Four ints read in declared field order.
/// </summary>
public class UEGSS2CMountEquipSlotCultivateRe:UEGSCmd
{
    public int mountId;//坐骑ID
    public int slot;//那个槽被培养
    public int cultivate_num;//培养的次数百分比
    public int quality;//和那个次数百分比相对应的品质

    public UEGSS2CMountEquipSlotCultivateRe() : base(324) {}

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.mountId = os.unmarshal_int();
        this.slot = os.unmarshal_int();
        this.cultivate_num = os.unmarshal_int();
        this.quality = os.unmarshal_int();
    }
}

#endregion

public class UEGSS2CHomeVistorGatherResult : UEGSCmd
{
    /// <summary>
    /// A gift record is a uint tid followed by an int cnt.
    /// </summary>
    public class gift_info
    {
        public uint tid;
        public int cnt;
        public gift_info()
        {
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            this.tid = os.unmarshal_uint();
            this.cnt = os.unmarshal_int();
        }
    }
    public int size;
    public gift_info[] infos;
    public int giftbag_type;//1礼包 2女仆筹款 -1失败

    public UEGSS2CHomeVistorGatherResult() : base(325)
    {
    }

    /// <summary>
    /// giftbag_type follows the whole gift list, so it is only reached after every counted gift has
    /// been consumed. A size of zero still reads it right after the count.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.size = os.unmarshal_int();
        this.infos = new gift_info[this.size];
        for (int i = 0; i < this.infos.Length; i++)
        {
            this.infos[i] = new gift_info();
            this.infos[i].UnMarshal(os);
        }
        this.giftbag_type = os.unmarshal_int();
    }
}

public class UEGSS2CHomeOwnerObtainResult : UEGSCmd
{
    public int result;
    public UEGSS2CHomeOwnerObtainResult() : base(326)
    {
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.result = os.unmarshal_int();
    }
}

public class UEGSS2CFurnitureUpgradeRe : UEGSCmd
{
	public int deleteId; //删除掉的家具Index
	/// <summary>
	/// info is created together with the command and is refilled on each UnMarshal, so it is never
	/// null.
	/// </summary>
	public UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo info = new UEGSS2CSyncFurnitureInfo.Furniture_Info_GS_AddPreViewInfo();
	
	public UEGSS2CFurnitureUpgradeRe() : base(328) { }

	public override void UnMarshal(OctetsStreamLE os)
	{
		base.UnMarshal(os);

		// The seven-int furniture record comes before deleteId on the stream.
		info.UnMarshal(os);
		deleteId = os.unmarshal_int();
	}
}

/// <summary>
/// Six ints read in declared field order.
/// </summary>
public class UEGSS2CBloodPerfusionInfo : UEGSCmd
{
    public int cur_skill_type;//当前绝技类型
    public int choose_skill_type;//选择的绝技类型
    public int choose_skill_addon;// 选择的绝技洗练的ID
    public int choose_skill_perfusion_times;//绝技洗练的次数
	public int cur_perfusion_value; //洗练值(能量值)
    public int last_refresh_skill_time;  // 上次洗练了绝技
    public UEGSS2CBloodPerfusionInfo() : base(327) { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);

        cur_skill_type = os.unmarshal_int();
        choose_skill_type = os.unmarshal_int();
        choose_skill_addon = os.unmarshal_int();
        choose_skill_perfusion_times = os.unmarshal_int();
		cur_perfusion_value = os.unmarshal_int();
        last_refresh_skill_time = os.unmarshal_int();
    }
}

/// <summary>
/// There is no count on the stream: exactly five ints are read, matching the array created at
/// construction, and each call overwrites that same array.
/// </summary>
public class UEGSS2CBloodPerfusionInfoAll : UEGSCmd
{
    public int[] skill_addons = new int[5];
    public UEGSS2CBloodPerfusionInfoAll() : base(332)
    {}

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);

        for (int i = 0; i < skill_addons.Length; i++)
        {
            skill_addons[i] = os.unmarshal_int();
        }
    }
}

/// <summary>
/// Reads an int, a byte, then four ints. success is a single byte, not a boolean read.
/// </summary>
public class UEGSS2CWingQuenchRe : UEGSCmd
{
    public int wing_tid;
    public byte success;//是否温养成功
    public int success_times;//这次成功还是失败的连续的次数 负数是失败 正数是成功
    public int pointIndex;
    public int type;
    public int value;

    public UEGSS2CWingQuenchRe() : base(329)
    {
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.wing_tid = os.unmarshal_int();
        this.success = os.unmarshal_byte();
        this.success_times = os.unmarshal_int();
        this.pointIndex = os.unmarshal_int();
        this.type = os.unmarshal_int();
        this.value = os.unmarshal_int();
    }
}


/// <summary>
/// isSave is a boolean read between the ints pointIndex and type.
/// </summary>
public class UEGSS2CWingQuenchResultConfirmRe : UEGSCmd
{
    public int wing_tid;
    public int pointIndex;
    public bool isSave;
    public int type;
    public int value;

    public UEGSS2CWingQuenchResultConfirmRe() : base(330) {}

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.wing_tid = os.unmarshal_int();
        this.pointIndex = os.unmarshal_int();
        this.isSave = os.unmarshal_boolean();
        this.type = os.unmarshal_int();
        this.value = os.unmarshal_int();
    }
}

/// <summary>
/// Two int scores, camp A first.
/// </summary>
public class UEGSS2CCampWarCampInfoRe : UEGSCmd
{
    public int campAScore;
    public int campBScore;

    public UEGSS2CCampWarCampInfoRe() : base(331) { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.campAScore = os.unmarshal_int();
        this.campBScore = os.unmarshal_int();
    }
}

public class UEGSS2CTowerRe : UEGSCmd
{
    /// <summary>
    /// One fastest-time int per tower layer.
    /// </summary>
    public class TowerLayerInfo
    {
        public int fasttime;
    }

    public byte mode;						//1-返回信息;2-复活;3-开始挑战;4-挑战退出(成功)5-挑战失败
    public int challenge_resist_time;		//玩家剩余的挑战次数（为负数表示挑战购买次数）
    public int challenge_buy_limit;			//玩家今日剩余次数购买
    public int Layer_num;                 //返回层数
    public TowerLayerInfo[] TowerInfos;
    public UEGSS2CTowerRe() : base(333)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.mode = os.unmarshal_byte();
        this.challenge_resist_time = os.unmarshal_int();
        this.challenge_buy_limit = os.unmarshal_int();
        this.Layer_num = os.unmarshal_int();
        // When Layer_num is zero or negative, no layer records are read and TowerInfos stays as it
        // was (null on a new instance), so callers must check it.
        if (this.Layer_num > 0)
        {
            this.TowerInfos = new TowerLayerInfo[Layer_num];
            for (int i = 0; i < TowerInfos.Length; i++)
            {
                this.TowerInfos[i] = new TowerLayerInfo();
                this.TowerInfos[i].fasttime = os.unmarshal_int();
            }
        }
    }
}

/// <summary>
/// Fixed fields, then a uint byte count and a UTF-16 name decoded as in the home snapshot.
/// </summary>
public class UEGSS2CTowerLayerRe : UEGSCmd
{
    public byte mode;					//1-挑战失败返回;2-挑战成功;3-扫荡
    public int layer;					//层数
    public int self_time;				//自己花费的时间
    public long short_roleid;				//最速玩家的ID
    public byte short_gender;				//最速玩家的性别
    public byte short_prof;					//最速玩家的职业
    public int short_time;				//最速玩家的用时
    public uint name_size;				//名字大小
    public string owner_name;			//名字

    public UEGSS2CTowerLayerRe() : base(334)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        mode = os.unmarshal_byte();				//1-挑战失败返回;2-挑战成功;3-扫荡
        layer = os.unmarshal_int();				//层数
        self_time = os.unmarshal_int();				//自己花费的时间
        short_roleid = os.unmarshal_long();			//最速玩家的ID
        short_gender = os.unmarshal_byte();			//最速玩家的性别
        short_prof = os.unmarshal_byte();			//最速玩家的职业
        short_time = os.unmarshal_int();				//最速玩家的用时
        name_size = os.unmarshal_uint();				//名字大小
        // name_size is unsigned here, so it cannot be negative; zero gives an empty owner_name
        // after decoding.
        byte[] tempByte = new byte[this.name_size];
        for (int i = 0; i < tempByte.Length; i++)
        {
            tempByte[i] = os.unmarshal_byte();
        }
        this.owner_name = System.Text.Encoding.Unicode.GetString(tempByte).TrimEnd('\0');
    }
}

public class UEGSS2CBuyTowerChallengeTimeRe : UEGSCmd
{
    public int retcode;
    public int challenge_resist_time;
    public int challenge_buy_limit;
    public UEGSS2CBuyTowerChallengeTimeRe() : base(349)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.retcode = os.unmarshal_int();
        this.challenge_resist_time = os.unmarshal_int();
        this.challenge_buy_limit = os.unmarshal_int();
    }
}

/// <summary>
/// Four ints in declared order, starting with retcode.
/// </summary>
public class UEGSS2CSendRedPacket_Re : UEGSCmd 			//推荐好友发送红包
{
    public int retcode;								
    public int id;									
    public int type;								
    public int send_amout;							
    public UEGSS2CSendRedPacket_Re() : base(337)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.retcode = os.unmarshal_int();
        this.id = os.unmarshal_int();
        this.type = os.unmarshal_int();
        this.send_amout = os.unmarshal_int();
    }
}

/// <summary>
/// An int retcode, then a uint packet_id, then two ints.
/// </summary>
public class UEGSS2CReceiveRedPacket_Re : UEGSCmd 			//玩家领取红包列表
{
    public int retcode;
    public uint packet_id;
    public int received_amout;
    public int packet_status;
    public UEGSS2CReceiveRedPacket_Re() : base(338)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.retcode = os.unmarshal_int();
        this.packet_id = os.unmarshal_uint();
        this.received_amout = os.unmarshal_int();
        this.packet_status = os.unmarshal_int();
    }
}

/// <summary>
/// An int for the current skin, then a counted list of skin entries.
/// </summary>
public class UEGSS2CChatSkin_RE : UEGSCmd //聊天皮肤信息
{
    public int cur_skin_id;
    public int size;
    /// <summary>
    /// The list is created once per instance and only appended to, so calling UnMarshal twice on
    /// the same instance keeps the entries from both calls.
    /// </summary>
    public List<info> infos = new List<info>();
    public UEGSS2CChatSkin_RE() : base(336)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        cur_skin_id = os.unmarshal_int();
        size = os.unmarshal_int();
        // Each entry is two ints, skin id then lose_timestamp. They are read into locals and
        // stored as a new info value.
        for (int i = 0; i < size; ++i) {
            int skin_id = os.unmarshal_int();
            int lose_timestamp = os.unmarshal_int();
            infos.Add(new info(skin_id, lose_timestamp));
        }
    }

    public struct info {
        public int skin_id;
        public int lose_timestamp;
        public info(int _skin_id,int _lose_timestamp) {
            skin_id = _skin_id;
            lose_timestamp = _lose_timestamp;
        }
    }
}

/// <summary>
/// skin_id comes before retcode on the stream.
/// </summary>
public class UEGSS2CUseChatSkin_RE : UEGSCmd //发送使用聊天皮肤请求
{
    public int skin_id;
    public int retcode;
    public UEGSS2CUseChatSkin_RE() : base(340)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.skin_id = os.unmarshal_int();
        this.retcode = os.unmarshal_int();
    }
}

/// <summary>
/// Three bytes, prof, branch and gender, then an int retcode.
/// </summary>
public class UEGSS2CSwitchProf_Re : UEGSCmd // 玩家转职
{
    public byte prof;
    public byte branch;
    public byte gender;
    public int retcode;
    public UEGSS2CSwitchProf_Re() : base(335)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.prof = os.unmarshal_byte();
        this.branch = os.unmarshal_byte();
        this.gender = os.unmarshal_byte();
        this.retcode = os.unmarshal_int();
    }
}

/// <summary>
/// Four ints in declared order, starting with the gem count.
/// </summary>
public class UEGSS2CGemConvert_Re : UEGSCmd // 镶嵌宝石转换响应
{
    public int num; // 参与转换的宝石数量
    public int src_gem_tid;
    public int dst_gem_tid;
    public int retcode;
    public UEGSS2CGemConvert_Re() : base(339)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.num = os.unmarshal_int();
        this.src_gem_tid = os.unmarshal_int();
        this.dst_gem_tid = os.unmarshal_int();
        this.retcode = os.unmarshal_int();
    }
}

public class UEGSS2CAwakeInfo_Re : UEGSCmd // 玩家觉醒信息
{
    public int size;
    public info[] infos;//有这么多个觉醒现在的幸运信息
    public UEGSS2CAwakeInfo_Re() : base(341)
    { }

    /// <summary>
    /// A size of zero gives an empty array. info is a class, so each element is allocated before
    /// its three ints are assigned.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.size = os.unmarshal_int();
        this.infos = new info[this.size];
        for (int i = 0; i < this.size; ++i) {
            this.infos[i] = new info();
            this.infos[i].lucky_id = os.unmarshal_int();
            this.infos[i].star = os.unmarshal_int();
            this.infos[i].advance = os.unmarshal_int();
        }
    }

    public class info {
        public int lucky_id;
        public int star;
        public int advance;
    }
}

/// <summary>
/// Two ints, the lucky point id then retCode.
/// </summary>
public class UEGSS2CAwakeLucky_Re : UEGSCmd // 觉醒锁定
{
    public int luckyID;//哪个幸运点被锁定
    public int retCode;
    public UEGSS2CAwakeLucky_Re() : base(342)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.luckyID = os.unmarshal_int();
        this.retCode = os.unmarshal_int();
    }
}

/// <summary>
/// Three ints, luckyID, star and retCode, in that order.
/// </summary>
public class UEGSS2CAwakeStar_Re : UEGSCmd // 觉醒激活幸运命星
{
    public int luckyID;//哪个幸运点被激活
    public int star;  //点亮到第几星
    public int retCode;
    public UEGSS2CAwakeStar_Re() : base(343)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.luckyID = os.unmarshal_int();
        this.star = os.unmarshal_int();
        this.retCode = os.unmarshal_int();
    }
}

/// <summary>
/// Three ints, luckyID, advance and retCode, in that order.
/// </summary>
public class UEGSS2CAwakeAdvance_Re : UEGSCmd // 觉醒强化
{
    public int luckyID; // 哪个幸运点的 强化
    public int advance; // 强化到第几级
    public int retCode;
    public UEGSS2CAwakeAdvance_Re() : base(344)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.luckyID = os.unmarshal_int();
        this.advance = os.unmarshal_int();
        this.retCode = os.unmarshal_int();
    }
}

/// <summary>
/// packType is one byte cast to IVTR_TYPE, so a value with no named enum member is still stored.
/// index is a 16-bit short widened to int, giving a range of -32768 to 32767.
/// </summary>
public class UEGSS2CEquipSoulInlay_Re : UEGSCmd // 装备魂镶嵌/替换
{
    public int retcode;
    public IVTR_TYPE packType;
    public int index;// 装备的索引
    public UEGSS2CEquipSoulInlay_Re() : base(345)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.retcode = os.unmarshal_int();
        this.packType = (IVTR_TYPE)os.unmarshal_byte();
        this.index = os.unmarshal_short();
    }
}

/// <summary>
/// Same int, byte, short layout as the inlay reply.
/// </summary>
public class UEGSS2CEquipSoulRemove_Re : UEGSCmd // 装备魂移除响应
{
    public int retcode;
    public IVTR_TYPE packType;
    public int index;// 装备的索引
    public UEGSS2CEquipSoulRemove_Re() : base(346)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.retcode = os.unmarshal_int();
        this.packType = (IVTR_TYPE)os.unmarshal_byte();
        this.index = os.unmarshal_short();
    }
}

/// <summary>
/// Same int, byte, short layout as the inlay and remove replies.
/// </summary>
public class UEGSS2CEquipSoulReinforce_Re : UEGSCmd // 装备魂强化响应
{
    public int retcode;
    public IVTR_TYPE packType;
    public int index;// 装备的索引
    public UEGSS2CEquipSoulReinforce_Re() : base(347)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.retcode = os.unmarshal_int();
        this.packType = (IVTR_TYPE)os.unmarshal_byte();
        this.index = os.unmarshal_short();
    }
}

public class UEGSS2CEquipSoulDecompose_Re : UEGSCmd // 装备魂分解
{
    public int retcode;
    public int count;
    public List<DecomposeInfo> Lst = new List<DecomposeInfo>();

    public UEGSS2CEquipSoulDecompose_Re() : base(348)
    { }

    /// <summary>
    /// Entries are appended to Lst, which is never cleared, so repeated calls on one instance add
    /// up. Each entry is a uint tid and an int num.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.retcode = os.unmarshal_int();
        this.count = os.unmarshal_int();
        for (int i = 0; i < this.count; ++i)
        {
            DecomposeInfo info;
            info = new DecomposeInfo();
            info.tid = os.unmarshal_uint();
            info.num = os.unmarshal_int();
            // DecomposeInfo is a struct, so Add stores a copy, and later changes to the local info
            // would not reach the list.
            this.Lst.Add(info);
        }
    }

    public struct DecomposeInfo {
        public uint tid;
        public int num;
    }
}

/// <summary>
/// Carries exactly one dropped-item record after the base fields.
/// </summary>
public class UEGSS2CInstanceItemDrop : UEGSCmd
{
    public class DropItemInfo
    {
        public uint version;
        public int tid;
        public int expire_date;
        public int state;
        public uint count;
        public ushort content_length;
        public byte[] content;

        public DropItemInfo() { }
        public void UnMarshal(OctetsStreamLE os)
        {
            this.version = os.unmarshal_uint();
            this.tid = os.unmarshal_int();
            // When tid is zero or negative, only version and tid are read. The remaining fields
            // keep their defaults and content stays null.
            if (this.tid > 0)
            {
                this.expire_date = os.unmarshal_int();
                this.state = os.unmarshal_int();
                this.count = os.unmarshal_uint();
                // The content length is an unsigned 16-bit prefix, so content holds at most 65535
                // bytes.
                this.content_length = os.unmarshal_ushort();
                this.content = new byte[this.content_length];

                for (ushort i = 0; i < this.content.Length; i++)
                {
                    this.content[i] = os.unmarshal_byte();
                }
            }
        }
    }

    public DropItemInfo itemInfo;
    public UEGSS2CInstanceItemDrop() : base(350) {}

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);

        itemInfo = new DropItemInfo();
        itemInfo.UnMarshal(os);
    }
}

/// <summary>
/// A countdown int, a byte player count, then that many player records.
/// </summary>
public class UEGSS2CPlayerTransformInstStart : UEGSCmd
{
    public class Player_Transform_Start_Player_Info
    {
        public long roleId;
        public uint name_len;
        public string name;
        public byte level;
        public byte prof;
        public byte gender;
        public int src_cluster_id;
        public Player_Transform_Start_Player_Info() { }

        public void UnMarshal(OctetsStreamLE os)
        {
            this.roleId = os.unmarshal_long();
            this.name_len = os.unmarshal_uint();

            // A zero length sets name to string.Empty without decoding anything.
            if (this.name_len > 0)
            {
                byte[] tempByte = new byte[this.name_len];
                for (int i = 0; i < tempByte.Length; i++)
                    tempByte[i] = os.unmarshal_byte();
                this.name = System.Text.Encoding.Unicode.GetString(tempByte).TrimEnd('\0');
            }
            else
            {
                this.name = string.Empty;
            }
            this.level = os.unmarshal_byte();
            this.prof = os.unmarshal_byte();
            this.gender = os.unmarshal_byte();
            this.src_cluster_id = os.unmarshal_int();
        }
    }

    public int count_down;
    public byte player_count;

    public Player_Transform_Start_Player_Info[] playerInfos;

    public UEGSS2CPlayerTransformInstStart() : base(352) {}

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);

        count_down = os.unmarshal_int();
        player_count = os.unmarshal_byte();
        // player_count is a byte, so it ranges from 0 to 255. At zero, playerInfos is left as it
        // was (null on a new instance).
        if (player_count > 0)
        {
            playerInfos = new Player_Transform_Start_Player_Info[player_count];
            for (int i = 0; i < playerInfos.Length; i++)
            {
                playerInfos[i] = new Player_Transform_Start_Player_Info();
                playerInfos[i].UnMarshal(os);
            }
        }
    }
}
