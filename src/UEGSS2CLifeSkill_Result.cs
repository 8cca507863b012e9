/*
 * Decodes server-to-client game messages from a little-endian octet stream into public fields.
 * Each class passes its protocol code to the UEGSCmd base constructor. Its UnMarshal calls the
 * base UnMarshal first and then reads fields in a fixed wire order, so reordering any read shifts
 * every later field. Variable-length sections read a count and then that many records, and most
 * counts are checked against the bytes left before anything is allocated. Fixed-size sections,
 * such as the medal grid, maze buffs and grids, growth train values and fight values, always read
 * the same number of entries whatever the stream holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GNET.Common;

/// <summary>
/// Result list for a player-transform instance, one record per player. The record carries rank and
/// item count on top of the fields sent in the instance info message.
/// </summary>
public class UEGSS2CPlayerTransformInstResult : UEGSCmd
{
    public byte player_count; // 玩家数量,按照结果从小到大排序
    /// <summary>
    /// Assigned only when player_count is above zero, so on a freshly built message it stays null
    /// for an empty result.
    /// </summary>
    public Player_Transform_Result_Player_Info[] playerInfos;
    public UEGSS2CPlayerTransformInstResult()
        : base(UEPROTOCOL.UEGSS2C_PLAYERTRANSFORM_INST_RESULT)
    {

    }

    /// <summary>
    /// Reads a one-byte count, then that many records. Each record consumes a variable number of
    /// bytes because of its name, so records can only be read in sequence.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        player_count = os.unmarshal_byte();

        if (player_count > 0)
        {
            playerInfos = new Player_Transform_Result_Player_Info[player_count];
            for (int i = 0; i < playerInfos.Length; ++i)
            {
                playerInfos[i] = new Player_Transform_Result_Player_Info();
                playerInfos[i].UnMarshal(os);
            }
        }
    }

    /// <summary>
    /// Wire layout: 8-byte role id, 4-byte name length, the name bytes, three bytes, two ints,
    /// three bytes and one int. That is 30 fixed bytes plus the name.
    /// </summary>
    public class Player_Transform_Result_Player_Info
    {
        public long roleId; // 角色ID
        /// <summary>
        /// Counts bytes, not characters: the name is UTF-16, so a BMP name of 4 characters has
        /// name_len 8.
        /// </summary>
        public uint name_len;// 名字长度
        public string name;
        public byte level;// 等级 
        public byte prof;// 职业
        public byte gender;// 性别
        public int src_cluster_id;// 原服ID
        public int score;// 积分竞技分
        public byte kill_player_num;// 击杀玩家数
        public byte death_num;// 死亡数
        public byte rank;// 副本排名
        public int item_num;// 获得道具数

        public Player_Transform_Result_Player_Info()
        {
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            roleId = os.unmarshal_long();
            name_len = os.unmarshal_uint();
            // Rejects a length larger than the bytes still unread before the buffer is allocated,
            // so a corrupt length fails with InvalidDataException instead of allocating a huge
            // array.
            if (name_len > os.remain())
            {
                throw new InvalidDataException();
            }

            if (name_len > 0)
            {
                Byte[] nameByte = new Byte[name_len];
                for (int i = 0; i < nameByte.Length; ++i)
                {
                    nameByte[i] = os.unmarshal_byte();
                }
                // Decodes UTF-16 little-endian and drops trailing NUL characters. For example, the
                // bytes 41 00 42 00 00 00 decode to "AB" plus a NUL, which trims to "AB".
                name = Encoding.Unicode.GetString(nameByte).TrimEnd('\0');
            }
            else
            {
                // A zero length gives an empty string, so a decoded record never leaves name null.
                name = String.Empty;
            }
            // The fixed-width tail follows the name and must stay in this order.
            level = os.unmarshal_byte();
            prof = os.unmarshal_byte();
            gender = os.unmarshal_byte();
            src_cluster_id = os.unmarshal_int();
            score = os.unmarshal_int();
            kill_player_num = os.unmarshal_byte();
            death_num = os.unmarshal_byte();
            rank = os.unmarshal_byte();
            item_num = os.unmarshal_int();
        }
    }
}

/// <summary>
/// Live status list for a player-transform instance. Its records match the result records but end
/// after death_num, without rank or item count.
/// </summary>
public class UEGSS2CPlayerTransformInstInfo : UEGSCmd
{
    public byte player_count; // 玩家总数
    /// <summary>
    /// Like the result message, this stays null on a fresh instance when player_count is zero.
    /// </summary>
    public Player_Transform_Player_Info[] playerInfos;

    public UEGSS2CPlayerTransformInstInfo()
        : base(UEPROTOCOL.UEGSS2C_PLAYERATRANSFORM_INST_INFO)
    {

    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        player_count = os.unmarshal_byte();

        if (player_count > 0)
        {
            playerInfos = new Player_Transform_Player_Info[player_count];
            for (int i = 0; i < playerInfos.Length; ++i)
            {
                playerInfos[i] = new Player_Transform_Player_Info();
                playerInfos[i].UnMarshal(os);
            }
        }
    }

    /// <summary>
    /// Wire layout: 8-byte id, 4-byte name length, name bytes, three bytes, two ints and two bytes.
    /// That is 25 fixed bytes plus the name.
    /// </summary>
    public class Player_Transform_Player_Info
    {
        public long roleId; // 角色ID
        public uint name_len;// 名字长度
        public string name;
        public byte level;// 等级 
        public byte prof;// 职业
        public byte gender;// 性别
        public int src_cluster_id;// 原服ID
        public int score;// 积分竞技分
        public byte kill_player_num;// 击杀玩家数
        public byte death_num;// 死亡数

        public Player_Transform_Player_Info()
        {

        }

        /// <summary>
        /// Uses the same length-checked UTF-16 name decoding as the result record.
        /// </summary>
        public void UnMarshal(OctetsStreamLE os)
        {
            roleId = os.unmarshal_long();
            name_len = os.unmarshal_uint();
            if (name_len > os.remain())
            {
                throw new InvalidDataException();
            }

            if (name_len > 0)
            {
                Byte[] nameByte = new Byte[name_len];
                for (int i = 0; i < nameByte.Length; ++i)
                {
                    nameByte[i] = os.unmarshal_byte();
                }
                name = Encoding.Unicode.GetString(nameByte).TrimEnd('\0');
            }
            else
            {
                name = String.Empty;
            }
            level = os.unmarshal_byte();
            prof = os.unmarshal_byte();
            gender = os.unmarshal_byte();
            src_cluster_id = os.unmarshal_int();
            score = os.unmarshal_int();
            kill_player_num = os.unmarshal_byte();
            death_num = os.unmarshal_byte();
        }
    }
}

/// <summary>
/// Kill notice carrying two player records, read victim first and then killer, so swapping the two
/// calls swaps the roles.
/// </summary>
public class UEGSS2CPlayerTransformKillInfo : UEGSCmd
{
    /// <summary>
    /// Both records are created with the message and filled in place, so decoding into the same
    /// object again overwrites them.
    /// </summary>
    public Player_Transform_Kill_Info victim = new Player_Transform_Kill_Info();
    public Player_Transform_Kill_Info killer = new Player_Transform_Kill_Info();

    public UEGSS2CPlayerTransformKillInfo()
        : base(UEPROTOCOL.UEGSS2C_PLAYERATRANSFORM_INST_KILL_INFO)
    {
    }


    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        victim.UnMarshal(os);
        killer.UnMarshal(os);
    }

    /// <summary>
    /// Wire layout: 8-byte id, 4-byte name length, name bytes, three bytes and one int. That is 19
    /// fixed bytes plus the name.
    /// </summary>
    public class Player_Transform_Kill_Info
    {
        public long roleId; // 角色ID
        public uint name_len;// 名字长度
        public string name;
        public byte level;// 等级 
        public byte prof;// 职业
        public byte gender;// 性别
        public int src_cluster_id;// 原服ID

        public Player_Transform_Kill_Info()
        {

        }

        public void UnMarshal(OctetsStreamLE os)
        {
            roleId = os.unmarshal_long();
            name_len = os.unmarshal_uint();
            if (name_len > os.remain())
            {
                throw new InvalidDataException();
            }

            if (name_len > 0)
            {
                Byte[] nameByte = new Byte[name_len];
                for (int i = 0; i < nameByte.Length; ++i)
                {
                    nameByte[i] = os.unmarshal_byte();
                }
                name = Encoding.Unicode.GetString(nameByte).TrimEnd('\0');
            }
            else
            {
                name = String.Empty;
            }
            level = os.unmarshal_byte();
            prof = os.unmarshal_byte();
            gender = os.unmarshal_byte();
            src_cluster_id = os.unmarshal_int();
        }
    }
}

/// <summary>
/// Lattice state for a list of horcruxes. Each horcrux carries its unlocked nodes and its links,
/// and each link carries its own point list.
/// </summary>
public class UEGSS2CHorcruxLatticeInfo : UEGSCmd
{
    public int horcLatticeInfoSize;
    public HorcruxLatticeInfo[] theHorcLatticeInfo;

    public UEGSS2CHorcruxLatticeInfo()
        : base(UEPROTOCOL.UEGSS2C_HORCRUX_LATTICE_INFO)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        horcLatticeInfoSize=os.unmarshal_int();
        // A negative count is rejected outright. A count above the remaining byte total could
        // never be filled, so it is rejected before the array is allocated.
        if (horcLatticeInfoSize < 0 || horcLatticeInfoSize > os.remain())
        {
            throw new InvalidDataException();
        }
        theHorcLatticeInfo = new HorcruxLatticeInfo[horcLatticeInfoSize];
        for (int i = 0; i < theHorcLatticeInfo.Length;i++)
        {
            theHorcLatticeInfo[i]=new HorcruxLatticeInfo();
            theHorcLatticeInfo[i].UnMarshal(os);
        }
    }

    /// <summary>
    /// On the wire, each entry is two ints, id then level: 8 bytes.
    /// </summary>
    public class nodeInfo
    {
        public int nodeID; //开拓的节点ID
        public int nodePowerUpLevel;  //节点可强化等级
    }

    /// <summary>
    /// On the wire: link id, point count, then that many id and color int pairs. With edge_size 3,
    /// for example, 24 bytes of pairs follow.
    /// </summary>
    public class linkInfo
    {
        public int linkID; //开拓的线段ID
        public int edge_size; //点数量
        public edges[] edge = null;
        public class edges
        {
            public int edge_id; //点ID
            public int edge_color; //点颜色
        }
    }


    /// <summary>
    /// A single horcrux entry: an id, a counted node list and a counted link list. Each link nests
    /// its own counted point list.
    /// </summary>
    public class HorcruxLatticeInfo
    {
        public int horcrux_id; //魂器ID
        public int unlocked_node_size; //已开拓节点个数
        public nodeInfo[] unlocked_node_info;
        public int link_size; //开拓线段数量
        public linkInfo[] link_info;

        /// <summary>
        /// Reads the id, the node count and its pairs, then the link count and its links. Each
        /// count is checked for negatives and against the remaining bytes before its array is
        /// built. With unlocked_node_size 2, for example, 16 bytes of node pairs come before
        /// link_size.
        /// </summary>
        public void UnMarshal(OctetsStreamLE os)
        {
            horcrux_id = os.unmarshal_int(); //魂器ID
            unlocked_node_size = os.unmarshal_int(); //已开拓节点个数
            if (unlocked_node_size < 0 || unlocked_node_size > os.remain())
            {
                throw new InvalidDataException();
            }
            unlocked_node_info = new nodeInfo[unlocked_node_size];
            for (int i = 0; i < unlocked_node_info.Length; i++)
            {
                unlocked_node_info[i] = new nodeInfo();
                unlocked_node_info[i].nodeID = os.unmarshal_int();  //开拓的节点ID
                unlocked_node_info[i].nodePowerUpLevel = os.unmarshal_int(); //节点可强化等级
            }
            link_size = os.unmarshal_int(); //开拓线段数量
            if (link_size < 0 || link_size > os.remain())
            {
                throw new InvalidDataException();
            }
            link_info = new linkInfo[link_size];
            for (int i = 0; i < link_size; i++)
            {
                link_info[i] = new linkInfo();
                link_info[i].linkID = os.unmarshal_int(); //开拓的线段ID
                link_info[i].edge_size = os.unmarshal_int(); //点数量
                if (link_info[i].edge_size < 0 || link_info[i].edge_size > os.remain())
                {
                    throw new InvalidDataException();
                }
                // The point array always exists after decoding, and is empty when edge_size is
                // zero.
                link_info[i].edge = new linkInfo.edges[link_info[i].edge_size]; //对点数量的解析
                for (int j = 0; j < link_info[i].edge_size; j++)
                {
                    link_info[i].edge[j] = new linkInfo.edges();
                    link_info[i].edge[j].edge_id = os.unmarshal_int(); //点ID
                    link_info[i].edge[j].edge_color = os.unmarshal_int(); //点颜色
                }
            }
        }
    }
}


/// <summary>
/// Reply to a lattice operation: op type, return code, horcrux id and node id, followed by the same
/// node and link layout as the lattice info. It uses its own nested types with different field
/// names.
/// </summary>
public class UEGSS2CHorcruxLattice_Re : UEGSCmd
{
    public int op_type;
    public int retcode;
    public int horcrux_id;
    public int node_id;
    public int unlocked_node_size;
    public nodeInfo[] node_info;
    public int link_size;
    public linkInfo[] link_info;
    public UEGSS2CHorcruxLattice_Re()
        : base(UEPROTOCOL.UEGSS2C_HORCRUX_LATTICE_UP_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        op_type = os.unmarshal_int();
        retcode = os.unmarshal_int();
        horcrux_id = os.unmarshal_int();
        node_id = os.unmarshal_int();
        unlocked_node_size = os.unmarshal_int();
        // This count is compared only with the remaining bytes. A negative value passes this
        // check, and the loop below then does not run.
        if (unlocked_node_size > os.remain())
        {
            throw new InvalidDataException();
        }
        // node_info is allocated only for a positive count, so on a fresh instance it stays null
        // when no nodes are sent.
        if (unlocked_node_size > 0)
        {
            node_info = new nodeInfo[unlocked_node_size];
        }
        for (int i = 0; i < unlocked_node_size; i++)
        {
            node_info[i] = new nodeInfo();
            node_info[i].node_id = os.unmarshal_int();
            node_info[i].node_level = os.unmarshal_int();
        }
        link_size = os.unmarshal_int();
        if (link_size > os.remain())
        {
            throw new InvalidDataException();
        }
        // link_info follows the same rule: it stays null unless link_size is positive.
        if (link_size > 0)
        {
            link_info = new linkInfo[link_size];
        }
        for (int i = 0; i < link_size; i++)
        {
            link_info[i] = new linkInfo();
            link_info[i].link_id = os.unmarshal_int();
            link_info[i].edge_size = os.unmarshal_int();
            // Point counts are rejected when negative as well as when they exceed the remaining
            // bytes.
            if (link_info[i].edge_size < 0 || link_info[i].edge_size > os.remain())
            {
                throw new InvalidDataException();
            }
            link_info[i].edge = new linkInfo.edges[link_info[i].edge_size];
            for (int j = 0; j < link_info[i].edge_size; j++)
            {
                link_info[i].edge[j] = new linkInfo.edges();
                link_info[i].edge[j].edge_id = os.unmarshal_int();
                link_info[i].edge[j].edge_color = os.unmarshal_int();
            }
        }
    }

    /// <summary>
    /// Separate from the lattice info's nodeInfo but with the same 8-byte wire shape: id, then
    /// level.
    /// </summary>
    public class nodeInfo
    {
        public int node_id;
        public int node_level;
    }

    public class linkInfo
    {
        public int link_id;
        public int edge_size;
        public edges[] edge = null;
        public class edges
        {
            public int edge_id;
            public int edge_color;
        }
    }
}

/// <summary>
/// Honor entries: a refresh flag, a signed 16-bit count, then 16-byte records of four ints each.
/// </summary>
public class UEGSS2CReturnHonorInfo : UEGSCmd
{
    public bool isRefreshAll;
    public short count;
    public List<HonorInfo> HonorInfoLst = new List<HonorInfo>();

    public UEGSS2CReturnHonorInfo()
        : base(UEPROTOCOL.UEGSS2C_RETURN_HONOR_INFO)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // Only a byte equal to 1 sets the flag; 0, 2 and every other value read as false.
        isRefreshAll = os.unmarshal_byte() == 1;
        // The count is not bounded against the stream, so a zero or negative count leaves the list
        // empty.
        count = os.unmarshal_short();
        // Clearing first makes each decode replace the list contents instead of appending to the
        // previous message's entries.
        HonorInfoLst.Clear();
        for (short i = 0; i < count; ++i)
        {
            HonorInfo honor = new HonorInfo();
            honor.tid = os.unmarshal_int();
            honor.is_ctrl = os.unmarshal_int();
            honor.times = os.unmarshal_int();
            honor.update_time = os.unmarshal_int();
            HonorInfoLst.Add(honor);
        }
    }

    public class HonorInfo
    {
        public int tid;
        public int is_ctrl;
        public int times;
        public int update_time;
    }
}

/// <summary>
/// Two ints, read as value and then addVale.
/// </summary>
public class UEGSS2CReturnIntegral : UEGSCmd
{
    public int value;
    public int addVale;

    public UEGSS2CReturnIntegral()
        : base(UEPROTOCOL.UEGSS2C_RETURN_INTEGRAL)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        value = os.unmarshal_int();
        addVale = os.unmarshal_int();
    }
}


/// <summary>
/// Reads a boolean followed by an int timestamp field.
/// </summary>
public class UEGSS2CReturnStatus : UEGSCmd
{
    public bool is_return_role;
    public int last_return_time;

    public UEGSS2CReturnStatus()
        : base(UEPROTOCOL.UEGSS2C_RETURN_STATUS)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        is_return_role = os.unmarshal_boolean();
        last_return_time = os.unmarshal_int();
    }
}

/// <summary>
/// Reply layout: int retcode, one-byte location, two-byte index and int tid, 11 bytes after the
/// header.
/// </summary>
public class UEGSS2CEquipTrainRe : UEGSCmd
{
    public int retcode;
    public byte location;
    public ushort index;
    public int tid;

    public UEGSS2CEquipTrainRe()
        : base(UEPROTOCOL.UEGSS2C_EQUIP_TRAIN_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        retcode = os.unmarshal_int();
        location = os.unmarshal_byte();
        index = os.unmarshal_ushort();
        tid = os.unmarshal_int();
    }
}

/// <summary>
/// Same 11-byte layout as the equip train reply: retcode, location, index, tid.
/// </summary>
public class UEGSS2CEquipAdvanceRe : UEGSCmd
{
    public int retcode;
    public byte location;
    public ushort index;
    public int tid;

    public UEGSS2CEquipAdvanceRe()
        : base(UEPROTOCOL.UEGSS2C_EQUIP_ADVANCE_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        retcode = os.unmarshal_int();
        location = os.unmarshal_byte();
        index = os.unmarshal_ushort();
        tid = os.unmarshal_int();
    }
}

/// <summary>
/// Military title state: big and small level, then a 5 by 9 grid of medal slots read row by row.
/// Each slot is a lock byte, a 4-byte medal id and 28 content bytes, so 33 bytes per slot and 45
/// times 33, or 1485, bytes for the grid.
/// </summary>
public class UEGSS2CGetHostMedalInfo : UEGSCmd
{
    public int title_big_level;
    public int title_small_level;
    /// <summary>
    /// The loop bounds 5 and 9 are written separately from these array dimensions, so changing one
    /// without the other breaks decoding.
    /// </summary>
    public SlotInfo[,] hostMedalInfo = new SlotInfo[5, 9];
    public UEGSS2CGetHostMedalInfo()
        : base(UEPROTOCOL.UEGSS2C_MILITARY_TITLE_INFO)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        title_big_level = os.unmarshal_int();
        title_small_level = os.unmarshal_int();
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                hostMedalInfo[i, j] = new SlotInfo();
                // Any nonzero byte marks the slot locked.
                hostMedalInfo[i, j].isLock = os.unmarshal_byte() == 0 ? false : true;
                hostMedalInfo[i, j].medal_id = os.unmarshal_int();
                // The loop length comes from the 28-byte content array in SlotInfo, so resizing
                // that array changes how many bytes each slot reads.
                for (int k = 0; k < hostMedalInfo[i, j].content.Length; ++k)
                {
                    hostMedalInfo[i, j].content[k] = os.unmarshal_byte();
                }
            }
        }
    }

    public class SlotInfo
    {
        public int medal_id;
        /// <summary>
        /// The default true is overwritten by every decode, because each slot is read from the
        /// stream.
        /// </summary>
        public bool isLock = true;
        public byte[] content = new byte[28];
    }
}

/// <summary>
/// Two ints, big level then small level.
/// </summary>
public class UEGSS2CMilitaryTitleUpgradeRe : UEGSCmd
{
    public int title_big_level;
    public int title_small_level;

    public UEGSS2CMilitaryTitleUpgradeRe()
        : base(UEPROTOCOL.UEGSS2C_MILITARY_TITLE_UPGRADE_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        title_big_level = os.unmarshal_int();
        title_small_level = os.unmarshal_int();
    }
}

/// <summary>
/// Same two-int layout as the upgrade reply.
/// </summary>
public class UEGSS2CMilitaryTitleAdvanceRe : UEGSCmd
{
    public int title_big_level;
    public int title_small_level;

    public UEGSS2CMilitaryTitleAdvanceRe()
        : base(UEPROTOCOL.UEGSS2C_MILITARY_TITLE_ADVANCE_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        title_big_level = os.unmarshal_int();
        title_small_level = os.unmarshal_int();
    }
}

/// <summary>
/// Reads the big level, then the slot index.
/// </summary>
public class UEGSS2CMilitaryTitleUnlockMedalRe : UEGSCmd
{
    public int title_big_level;
    public int medal_slot;

    public UEGSS2CMilitaryTitleUnlockMedalRe()
        : base(UEPROTOCOL.UEGSS2C_MILITARY_TITLE_UNLOCK_MEDAL_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        title_big_level = os.unmarshal_int();
        medal_slot = os.unmarshal_int();
    }
}

/// <summary>
/// Reads an 8-byte player id, then the two level ints.
/// </summary>
public class UEGSS2CMilitaryTitleChange : UEGSCmd
{
    public long playerID;
    public int military_big_level;
    public int military_small_level;

    public UEGSS2CMilitaryTitleChange()
        : base(UEPROTOCOL.UEGSS2C_MILITARY_TITLE_CHANGE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        playerID = os.unmarshal_long();
        military_big_level = os.unmarshal_int();
        military_small_level = os.unmarshal_int();
    }
}


/// <summary>
/// Inlay reply: four ints and one 2-byte index, 18 bytes in all, then every remaining byte as
/// content.
/// </summary>
public class UEGSS2CMilitaryTitleInlayMedalRe : UEGSCmd
{
    public int result;
    public int item_index;
    public int military_big_level;
    public int medal_slot;
    public int medal_id;
    public byte[] content;
    public UEGSS2CMilitaryTitleInlayMedalRe()
        : base(UEPROTOCOL.UEGSS2C_MILITARY_TITLE_INLAY_MEDAL_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        // Read as 2 bytes on the wire even though the field is an int.
        item_index = os.unmarshal_ushort();
        military_big_level = os.unmarshal_int();
        medal_slot = os.unmarshal_int();
        medal_id = os.unmarshal_int();
        // Takes all bytes still unread, so content must stay the last field. For example, if 30
        // bytes remain after medal_id, content holds 30 bytes.
        content = new byte[os.remain()];
        for (int i = 0; i < content.Length; ++i)
        {
            content[i] = os.unmarshal_byte();
        }
    }
}


/// <summary>
/// Three ints: result, big level and slot.
/// </summary>
public class UEGSS2CMilitaryTitleUnlayMedalRe : UEGSCmd
{
    public int result;
    public int military_big_level;
    public int medal_slot;
    public UEGSS2CMilitaryTitleUnlayMedalRe()
        : base(UEPROTOCOL.UEGSS2C_MILITARY_TITLE_UNLAY_MEDAL_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        military_big_level = os.unmarshal_int();
        medal_slot = os.unmarshal_int();
    }
}

/// <summary>
/// Five ints in the order declared.
/// </summary>
public class UEGSS2CMilitaryMedalUpgradeRe : UEGSCmd
{
    public int result;
    public int big_level;
    public int index;
    public int medal_tid;
    public int medal_level;

    public UEGSS2CMilitaryMedalUpgradeRe()
        : base(UEPROTOCOL.UEGSS2C_MILITARY_MEDAL_UPGRADE_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        big_level = os.unmarshal_int();
        index = os.unmarshal_int();
        medal_tid = os.unmarshal_int();
        medal_level = os.unmarshal_int();
    }
}

/// <summary>
/// The only field after the header is a result int.
/// </summary>
public class UEGSS2CMilitaryMedalDecomposeRe : UEGSCmd
{
    public int result;

    public UEGSS2CMilitaryMedalDecomposeRe()
        : base(UEPROTOCOL.UEGSS2C_MILITARY_MEDAL_DECOMPOSE_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
    }
}

/// <summary>
/// Reply layout: int result, one-byte location, two-byte index and int tid.
/// </summary>
public class UEGSS2CUseItemRe : UEGSCmd
{
    public int result;
    public byte item_loction;
    public ushort item_index;
    public int item_tid;

    public UEGSS2CUseItemRe()
        : base(UEPROTOCOL.UEGSS2C_USE_ITEM_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        item_loction = os.unmarshal_byte();
        item_index = os.unmarshal_ushort();
        item_tid = os.unmarshal_int();
    }
}


//UEGSS2C_SERVANT_EQUIP_OP_RE
public class UEGSS2CServantEquipOpRe : UEGSCmd
{
    public UEServantDef.SERVANT_OP_TYPE op_type;
    public int result;
    public int servant_id;
    public int servant_equip_mask;
    public ushort equip_index;
    public int upgrade_result;

    public UEGSS2CServantEquipOpRe()
        : base(UEPROTOCOL.UEGSS2C_SERVANT_EQUIP_OP_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // A cast to an enum does not check the value, so numbers with no named member are kept as
        // they are.
        op_type = (UEServantDef.SERVANT_OP_TYPE)os.unmarshal_int();
        result = os.unmarshal_int();
        servant_id = os.unmarshal_int();
        servant_equip_mask =os.unmarshal_int();
        equip_index = os.unmarshal_ushort();
        upgrade_result = os.unmarshal_int();
    }
}

/// <summary>
/// The only field after the header is a result int.
/// </summary>
public class UEGSS2CServantEquipDecomposeRe : UEGSCmd
{
    public int result;

    public UEGSS2CServantEquipDecomposeRe()
        : base(UEPROTOCOL.UEGSS2C_SERVANT_EQUIP_DECOMPOSE_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
    }
}

/// <summary>
/// Maze state: five ints, then exactly 50 buff entries of 8 bytes and 25 grid entries of 16 bytes.
/// That is 20 + 400 + 400 = 820 bytes after the header.
/// </summary>
public class UEGSS2CApocalypseMazeInfo : UEGSCmd  //UEGS2C 末世迷城副本详细信息
{
    public int instance_cur_hp;            //当前角色血量
    public int instance_cur_layer;          //所在当前层数
    public int instance_cur_grid;           //所在格子ID
    public int instance_refresh;            //本层内已刷新次数
    public int instance_ticket_buy_count;                               //末世迷城门票购买的次数
    /// <summary>
    /// The array lengths set how many entries UnMarshal reads. Resizing either array changes the
    /// expected message size.
    /// </summary>
    public buff_info[] buff_data = new buff_info[50];
    public grid_info[] grid_data = new grid_info[25];                   //记录当前房间的信息
                                                                        //格子ID及该格子类型--记录tagCSVRandMapGrid中对应格子的数据
    public UEGSS2CApocalypseMazeInfo()
        : base(UEPROTOCOL.UEGSS2C_APOCALYPSEMAZEINFO)
    {

    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.instance_cur_hp = os.unmarshal_int();
        this.instance_cur_layer = os.unmarshal_int();
        this.instance_cur_grid = os.unmarshal_int();
        this.instance_refresh = os.unmarshal_int();
        this.instance_ticket_buy_count = os.unmarshal_int();
        // Each slot gets a fresh entry on every decode, so values from an earlier message are not
        // reused.
        for (int i = 0; i < buff_data.Length; ++i)
        {
            buff_data[i] = new buff_info();
            buff_data[i].UnMarshal(os);
        }
        for (int i = 0; i < grid_data.Length; ++i)
        {
            grid_data[i] = new grid_info();
            grid_data[i].UnMarshal(os);
        }
    }
    public class buff_info
    {
        public int buff_id;
        public int buff_count;
        public void UnMarshal(OctetsStreamLE os)
        {
            this.buff_id = os.unmarshal_int();
            this.buff_count = os.unmarshal_int();
        }
    }

    public class grid_info
    {
        public int grid_type;
        public int map_type;
        public int instance_id;
        public int is_pass;
        public void UnMarshal(OctetsStreamLE os)
        {
            this.grid_type = os.unmarshal_int();
            this.map_type= os.unmarshal_int();
            this.instance_id = os.unmarshal_int();
            this.is_pass = os.unmarshal_int();
        }
    }

}

public class UEGSS2CApocalypseMazeRe : UEGSCmd  //UEGS2C 末世迷城副本-基础结果返回
{
    /// <summary>
    /// Members have the implicit values 0 to 5 in declaration order. eventType stays a raw int and
    /// must be cast to compare with them.
    /// </summary>
    public enum EventResultType
    {
        RE_SPECIAL_BARRIER_CHOOSE,      //（1格子的相关消息）事件选择的结果  /RE对应12.1
        RE_CHOOSE_LAYER,                //（10层的相关消息）进入层数的选择对应   /RE对应12.2
        RE_BUY_TICKET,                  //购买限时门票的结果/RE   /RE对应12.3
        RE_USE_TICKET,                  //使用限时门票的结果   /RE对应12.4
        RE_MOVE_POSITION,               //移动到某个位置的结果  （只提示最终操作的结果）  /RE对应12.5
        RE_WIPEOUT                      //清除迷城
    }
    public int eventType;               //结果类型 
    public int retcode;                 //结果返回码
    public UEGSS2CApocalypseMazeRe()
        :base(UEPROTOCOL.UEGSS2C_APOCALYPSEMAZERESULT)
    {

    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.eventType = os.unmarshal_int();
        this.retcode = os.unmarshal_int();
    }
}

/// <summary>
/// Two ints, the drop id and then the amount.
/// </summary>
public class UEGSS2CApocalypseMazeDrop : UEGSCmd  //UEGS2C 末世迷城副本-物品获取
{
    public int drop_id;           //DropCSV表对应的ID
    public int drop_num;          //掉落物品/货币的数量
    public UEGSS2CApocalypseMazeDrop()
        : base(UEPROTOCOL.UEGSS2C_APOCALYPSEMAZEDROP)
    {

    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        this.drop_id = os.unmarshal_int();
        this.drop_num = os.unmarshal_int();
    }
}

/// <summary>
/// Growth operation reply: a byte, two uints, three bytes, a short and six shorts, 26 bytes in all.
/// </summary>
public class UEGSS2CGeneralGrowthOpRe : UEGSCmd
{
    public byte op_type;//grwth_operation
    public uint lib_id;
    public uint pack_id;
    public byte upgrade_suc;//0
    public byte train_index;
    public byte level;
    public short blessing;
    /// <summary>
    /// Exactly six shorts are read, one per element of this array.
    /// </summary>
    public short[] train = new short[6];

    public UEGSS2CGeneralGrowthOpRe()
        : base(UEPROTOCOL.UEGSS2C_GENERAL_GROWTH_OP_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        op_type = os.unmarshal_byte();
        lib_id = os.unmarshal_uint();
        pack_id = os.unmarshal_uint();
        upgrade_suc = os.unmarshal_byte();
        train_index = os.unmarshal_byte();
        level = os.unmarshal_byte();
        blessing = os.unmarshal_short();
        for (int i = 0; i < train.Length; i++)
        {
            train[i] = os.unmarshal_short();
        }
    }
}

/// <summary>
/// Growth state: a counted list of libs, each holding a counted list of 19-byte packs, then a
/// counted list of active lib and pack id pairs.
/// </summary>
public class UEGSS2CGeneralGrowthInfo : UEGSCmd
{
    public int lib_num;
    public Lib[] libs;
    public int active_num;
    public Active[] actives;

    /// <summary>
    /// Pack wire layout: 4-byte id, one-byte level, two-byte blessing and six two-byte train
    /// values.
    /// </summary>
    public class Pack
    {
        public uint pack_id;
        public byte level;
        public short blessing;
        public short[] train = new short[6];
    }

    public class Lib
    {
        public uint lib_id;
        public int pack_num;
        public Pack[] packs;
    }

    public class Active
    {
        public uint lib_id;
        public uint pack_id;
    }

    public UEGSS2CGeneralGrowthInfo()
        : base(UEPROTOCOL.UEGSS2C_GENERAL_GROWTH_INFO)
    { }

    /// <summary>
    /// Each of the three counts is checked for negatives and against the remaining bytes before its
    /// array is allocated. With lib_num 1 and pack_num 2, for example, 8 bytes of lib header are
    /// followed by 38 bytes of packs.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        lib_num = os.unmarshal_int();
        if (lib_num < 0 || lib_num > os.remain())
        {
            throw new InvalidDataException();
        }
        libs = new Lib[lib_num];
        for (int i = 0; i < libs.Length; i++)
        {
            libs[i] = new Lib();
            libs[i].lib_id = os.unmarshal_uint();
            libs[i].pack_num = os.unmarshal_int();
            if (libs[i].pack_num < 0 || libs[i].pack_num > os.remain())
            {
                throw new InvalidDataException();
            }
            libs[i].packs = new Pack[libs[i].pack_num];
            for (int j = 0; j < libs[i].packs.Length; j++)
            {
                libs[i].packs[j] = new Pack();
                libs[i].packs[j].pack_id = os.unmarshal_uint();
                libs[i].packs[j].level = os.unmarshal_byte();
                libs[i].packs[j].blessing = os.unmarshal_short();
                for (int k = 0; k < libs[i].packs[j].train.Length; k++)
                {
                    libs[i].packs[j].train[k] = os.unmarshal_short();
                }
            }
        }
        active_num = os.unmarshal_int();
        if (active_num < 0 || active_num > os.remain())
        {
            throw new InvalidDataException();
        }
        actives = new Active[active_num];
        for (int i = 0; i < actives.Length; i++)
        {
            actives[i] = new Active();
            actives[i].lib_id = os.unmarshal_uint();
            actives[i].pack_id = os.unmarshal_uint();
        }
    }
}

/// <summary>
/// An 8-byte player id followed by exactly 74 ints, 296 bytes.
/// </summary>
public class UEGSS2CSendDetailFightValue : UEGSCmd
{
    public long player_id;
    public int[] fight_values=new int[74];

    public UEGSS2CSendDetailFightValue()
        : base(UEPROTOCOL.UEGSS2C_SEND_DETAIL_FIGHTVALUE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        player_id = os.unmarshal_long();
        for (int i = 0; i < fight_values.Length; i++)
        {
            fight_values[i] = os.unmarshal_int();
        }
    }
}

public class UEGSS2CSelfBaseProp : UEGSCmd
{
    public UEHostDef.HostBaseProp host_prop;
    /// <summary>
    /// The array length comes from the MAX member of the profession enum, so adding a member before
    /// MAX changes how many 12-byte entries are read.
    /// </summary>
    public UEHostDef.SpecialBaseProp[] special_props = new UEHostDef.SpecialBaseProp[(int)UEHostDef.ATTRIB_PROF.MAX];

    public UEGSS2CSelfBaseProp()
        : base(UEPROTOCOL.UEGSS2C_SELF_BASE_PROP)
    {
    }

    /// <summary>
    /// Reads six host ints, then three ints per profession entry in dmg, def, max_hp order.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);

        host_prop = new UEHostDef.HostBaseProp();
        host_prop.max_hp = os.unmarshal_int();
        host_prop.def = os.unmarshal_int();
        host_prop.dmg_low_high = os.unmarshal_int();
        host_prop.dmg_high = os.unmarshal_int();
        host_prop.hit = os.unmarshal_int();
        host_prop.evade = os.unmarshal_int();

        for (int i = 0; i < special_props.Length; ++i)
        {
            special_props[i] = new UEHostDef.SpecialBaseProp();
            special_props[i].dmg = os.unmarshal_int();
            special_props[i].def = os.unmarshal_int();
            special_props[i].max_hp = os.unmarshal_int();
        }
    }
}

/// <summary>
/// Four fields: int result, two uint ids and an int type.
/// </summary>
public class UEGSS2CActiveGeneralGrowthRe : UEGSCmd
{
    public int result;//grwth_oper_suc
    public uint general_growth_lib;
    public uint general_growth_pack;
    public int type;//glib_operation

    public UEGSS2CActiveGeneralGrowthRe()
        : base(UEPROTOCOL.UEGSS2C_ACTIVE_GENERAL_GROWTH_RE)
    { }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        general_growth_lib = os.unmarshal_uint();
        general_growth_pack = os.unmarshal_uint();
        type = os.unmarshal_int();
    }
}
