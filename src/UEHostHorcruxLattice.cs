/*
 * Keeps the client-side model of each horcrux's lattice, which has eight nodes of four edges each
 * and fifteen links. Init builds one lattice per horcrux from the horcrux list, and
 * _SetUpNodeRelation then shapes it from configuration. Server packets overwrite node levels, node
 * states, edge colors and link activation. HorcruxLatticeInfoRe applies a full snapshot, while the
 * three reply handlers share _UpdateInfo; each ends by asking the lattice dialog to redraw. The
 * other methods are lookups and queries the UI reads: color counts, total level, unlock and
 * upgrade checks against config and pack item counts, and attribute text rounded with a
 * near-integer ceiling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UEHostHorcruxLattice
{
    // sizes of a lattice: nodes, edges of a node and links (the arrays of a lattice hold them)
    public enum GENERAL_CONSTS
    {
        /// <summary>
        /// The Lattice and LatticeNode constructors use the literals 4, 8 and 15 instead of these
        /// members, so the array sizes match these values only while both are kept equal.
        /// </summary>
        LATTICE_NODE_EDGE_NUM = 4,
        LATTICE_NODE_NUM = 8,
        LATTICE_LINK_NUM = 15,
    }

    // a node adds its power-up attribute from this level on
    public enum LATTICE_POWER_UP_LEVEL
    {
        LATTICE_POWER_UP_MIN_LEVEL = 1,
    }

    // edges that must stay unlocked: at this many, no further edge can be locked
    public enum LOCK_EDGE_ITEM_LIMIT
    {
        LOCK_EDGE_ITEM_LIMIT = 2,
    }

    //颜色对应Link、Node
    public enum EdgeColor
    {
        /// <summary>
        /// Server edge_color integers are cast straight to this enum, so the member order is the
        /// numbering those integers use; Count only sizes the per-color tally arrays and is not a
        /// real color.
        /// </summary>
        Yellow = 0,
        Pink,
        Green,
        Red,
        Blue,
        Gray,
        Count
    };

    //Link边节点
    public class NodeEdge
    {
        /// <summary>
        /// Numbered node by node from 1: node index i and edge slot j give i * 4 + j + 1, so node 1
        /// holds edges 1 to 4 and node 2 holds edges 5 to 8.
        /// </summary>
        public int id;
        /// <summary>
        /// Set from config edge_link_to_id, the id of the edge this one is paired with; when this
        /// edge's node is closed in config, that paired edge is hidden too.
        /// </summary>
        public int associate_edge_id;
        /// <summary>
        /// Set from config link_id; a value of zero or less marks an edge with no link, and such
        /// edges are hidden.
        /// </summary>
        public int associate_link_id;
        public EdgeColor color;
        /// <summary>
        /// Starts true in Init and is only ever cleared, by _SetUpNodeRelation, for unlinked edges
        /// and for edges on or paired with a closed node.
        /// </summary>
        public bool shown;
    };

    /// <summary>
    /// Locked is the starting state from Init, Inactive comes only from config when attr_isOpen is
    /// false, and Unlocked comes only from server packets; CanUnlockNode accepts only Locked nodes
    /// and CanUpgradeNode only Unlocked ones.
    /// </summary>
    public enum LatticeNodeState
    {
        Locked = 0,  //未解锁
        Unlocked,  //点亮状态
        Inactive   //未激活
    };

    //节点结构体
    public class LatticeNode
    {
        public int id;  //节点id
        public LatticeNodeState state;  //节点状态
        public NodeEdge[] edge = null;  //边
        public int PowerUpAttrID;  //该节点强化所对应的AttrID
        /// <summary>
        /// Stays -1 until a server packet reports a level; GetTotalPowerUpLevel skips negative
        /// values, and CanUpgradeNode uses this level as an index into the config cost arrays.
        /// </summary>
        public int PowerUpLevel;  //该节点的强化次数

        /// <summary>
        /// Fills all four edge slots up front so later loops can write to edge[j] without null
        /// checks.
        /// </summary>
        public LatticeNode()
        {
            edge = new NodeEdge[4];
            for(int i = 0; i < 4; ++ i)
            {
                edge[i] = new NodeEdge();
            }
        }
    };

    //Link结构
    public class LatticeLink
    {
        public int id;
        public EdgeColor color;
        /// <summary>
        /// Set true only when a packet reports two edges of equal color for this link, and color
        /// then takes that color; otherwise it stays Gray from Init or is reset to Gray by
        /// _UpdateInfo.
        /// </summary>
        public bool isActivated;
        /// <summary>
        /// Set by _SetUpNodeRelation when the link touches a node whose config attr is not open.
        /// </summary>
        public bool isHidden;
    };

    public class Lattice
    {
        /// <summary>
        /// Compared with a horcrux tid by GetLatticeByHorcruxID, which returns the first lattice
        /// that matches.
        /// </summary>
        public uint HorcruxID;
        public LatticeNode[] _nodeList = null;
        public LatticeLink[] _linkList = null;

        /// <summary>
        /// Creates every node and link up front, so no element of either array is ever null.
        /// </summary>
        public Lattice()
        {
            _nodeList = new LatticeNode[8];
            _linkList = new LatticeLink[15];

            for(int i = 0; i < 8; ++i)
            {
                _nodeList[i] = new LatticeNode();
            }

            for(int i = 0; i < 15; ++i)
            {
                _linkList[i] = new LatticeLink();
            }
        }
    };

    /// <summary>
    /// Refilled from UIDataUtil.GetLstHorcrux in Init and again in _SetUpNodeRelation;
    /// GetLatticeHorcruxConfig and GetHorcruxUIData search it by tid.
    /// </summary>
    private List<UIDataHorcrux> _HorcruxList;
	/// <summary>
	/// Holds one Lattice per horcrux, in list order; it is cleared at the start of Init so that a
	/// repeated call rebuilds the list instead of appending to it.
	/// </summary>
	private List<Lattice> _latticeList = new List<Lattice>();
    /// <summary>
    /// Maps integer keys to sprite names; it is built by InitSpriteDic during Init and read by
    /// GetSpriteName.
    /// </summary>
    private Dictionary<int, string> latticeSpriteDic;
    
	public UEHostHorcruxLattice() { }

	/// <summary>
	/// Order matters: each lattice must be added to _latticeList before _SetUpNodeRelation runs,
	/// because that method finds lattices by horcrux id to apply config. Every call discards the
	/// previous lattices, including states and colors set by earlier packets. Always returns true.
	/// </summary>
	public bool Init()
    {
        _latticeList.Clear();

        //获取魂器列表
        _HorcruxList = UIDataUtil.GetLstHorcrux();
        InitSpriteDic();

        foreach (var horcrux in _HorcruxList)
        {
            Lattice tempLattice = new Lattice();
            tempLattice.HorcruxID = horcrux.tid;

            for (int i = 0; i < tempLattice._linkList.Length; ++i)
            {
                tempLattice._linkList[i].isActivated = false;
                tempLattice._linkList[i].color = EdgeColor.Gray;
                tempLattice._linkList[i].isHidden = false;
                // Link ids run from 1 to 15, one more than the array index; every lookup goes by
                // id, not by index.
                tempLattice._linkList[i].id = i + 1;
            }

            for(int i = 0; i < tempLattice._nodeList.Length; ++i)
            {
                tempLattice._nodeList[i].state = LatticeNodeState.Locked;
                tempLattice._nodeList[i].id = i + 1;

                for(int j = 0; j < 4; ++ j)
                {
                    // Edge ids are unique across the whole lattice, which GetNodeEdgeByID relies
                    // on when it searches every node.
                    tempLattice._nodeList[i].edge[j].id = i * 4 + j + 1;
                    tempLattice._nodeList[i].edge[j].color = EdgeColor.Gray;
                    tempLattice._nodeList[i].edge[j].shown = true;
                }

                //该节点的强化次数
                tempLattice._nodeList[i].PowerUpLevel = -1;
                //该节点强化所对应的AttrID
                tempLattice._nodeList[i].PowerUpAttrID = 0;
            }

            _latticeList.Add(tempLattice);
        }

        _SetUpNodeRelation();

        return true;
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each key may appear only once across both
    /// groups.
    /// </summary>
    private void InitSpriteDic()
    {
        latticeSpriteDic = new Dictionary<int, string>();

        // link
        latticeSpriteDic.Add(1, "Lattice_Attribute_31");
        latticeSpriteDic.Add(2, "Lattice_Attribute_31");
        latticeSpriteDic.Add(5, "Lattice_Attribute_17");
        latticeSpriteDic.Add(6, "Lattice_Attribute_17");
        latticeSpriteDic.Add(9, "Lattice_Attribute_28");
        latticeSpriteDic.Add(10, "Lattice_Attribute_28");
        latticeSpriteDic.Add(11, "Lattice_Attribute_30");
        latticeSpriteDic.Add(12, "Lattice_Attribute_30");
        latticeSpriteDic.Add(13, "Lattice_Attribute_2");
        latticeSpriteDic.Add(15, "Lattice_Attribute_26");
        latticeSpriteDic.Add(17, "Lattice_Attribute_7");
        latticeSpriteDic.Add(20, "Lattice_Attribute_32");
        latticeSpriteDic.Add(21, "Lattice_Attribute_22");
        latticeSpriteDic.Add(22, "Lattice_Attribute_9");
        latticeSpriteDic.Add(23, "Lattice_Attribute_20");
        latticeSpriteDic.Add(24, "Lattice_Attribute_0");
        latticeSpriteDic.Add(25, "Lattice_Attribute_33");
        latticeSpriteDic.Add(26, "Lattice_Attribute_23");
        latticeSpriteDic.Add(27, "Lattice_Attribute_10");
        latticeSpriteDic.Add(28, "Lattice_Attribute_21");
        latticeSpriteDic.Add(29, "Lattice_Attribute_1");
        latticeSpriteDic.Add(30, "Lattice_Attribute_15");
        latticeSpriteDic.Add(31, "Lattice_Attribute_14");
        latticeSpriteDic.Add(32, "Lattice_Attribute_12");
        latticeSpriteDic.Add(33, "Lattice_Attribute_13");
        latticeSpriteDic.Add(34, "Lattice_Attribute_11");

        // 转轮图标
        latticeSpriteDic.Add(59, "Lattice_Attribute_4");
        latticeSpriteDic.Add(61, "Lattice_Attribute_39");
        latticeSpriteDic.Add(62, "Lattice_Attribute_37");
        latticeSpriteDic.Add(63, "Lattice_Attribute_38");
        latticeSpriteDic.Add(65, "Lattice_Attribute_24");
        latticeSpriteDic.Add(66, "Lattice_Attribute_16");
        latticeSpriteDic.Add(67, "Lattice_Attribute_3");
        latticeSpriteDic.Add(68, "Lattice_Attribute_29");
        latticeSpriteDic.Add(69, "Lattice_Attribute_25");
        latticeSpriteDic.Add(70, "Lattice_Attribute_27");
        latticeSpriteDic.Add(71, "Lattice_Attribute_41");
        latticeSpriteDic.Add(72, "Lattice_Attribute_35");
        latticeSpriteDic.Add(73, "Lattice_Attribute_34");
        latticeSpriteDic.Add(74, "Lattice_Attribute_18");
        latticeSpriteDic.Add(75, "Lattice_Attribute_19");
    }
    /// <summary>
    /// Returns the empty string when the dictionary has not been built. For a key that is missing,
    /// TryGetValue writes null to result, so callers then get null rather than the empty string.
    /// </summary>
    public string GetSpriteName(int key)
    {
        string result = string.Empty;
        if(latticeSpriteDic != null)
        {
            latticeSpriteDic.TryGetValue(key, out result);
        }
        return result;
    }

    //初始化node以及link的关系
    private void _SetUpNodeRelation()
    {
        _HorcruxList = UIDataUtil.GetLstHorcrux();
        //按魂器的种类一一遍历，查表
        foreach(var horcrux in _HorcruxList)
        {
            Lattice lattice = GetLatticeByHorcruxID((int)horcrux.tid);
            var latticeHorcConfig = GetLatticeHorcruxConfig((int)horcrux.tid);
            // The general config is the same for every horcruxes' lattice and describes which
            // edges pair up and which link joins them; only attrs comes from the per-horcrux
            // config.
            var latticeGeneralConfig = UEDataUtil.GetLatticeGeneralConfig();

            // A horcrux without a lattice, a lattice config or the general config is skipped, and
            // its nodes keep the Locked state, shown edges and PowerUpAttrID 0 set in Init.
            if (latticeHorcConfig == null || latticeGeneralConfig == null || lattice == null)
            {
                continue;
            }

            // Config is read by position, so attrs[i] and theNodes[i] both describe the node at
            // index i, which has id i + 1.
            for (int i = 0; i < lattice._nodeList.Length; ++i)
            {
                //将配置表里的AttrID对应到客户端的强化节点上
                lattice._nodeList[i].PowerUpAttrID = latticeHorcConfig.attrs[i].attr_id;

                foreach (var edge in latticeGeneralConfig.theNodes[i].theEdges)
                {
                    // Edge ids from config are looked up across the whole lattice, and ids that
                    // match no edge are skipped.
                    NodeEdge edgeInNode = GetNodeEdgeByID(lattice, edge.edge_id);
                    if (edgeInNode != null)
                    {
                        edgeInNode.associate_edge_id = edge.edge_link_to_id;
                        edgeInNode.associate_link_id = edge.link_id;

                        //将无关联的边设为不可见
                        if (edgeInNode.associate_link_id <= 0)
                        {
                            edgeInNode.shown = false;
                        }
                    }
                }

                // A node closed in config becomes Inactive and is cut out of the picture: its own
                // four edges, the edges paired with them and the links between are all hidden.
                // This runs after the edge loop above, so it overrides any shown value left there.
                if (!latticeHorcConfig.attrs[i].attr_isOpen)
                {
                    lattice._nodeList[i].state = UEHostHorcruxLattice.LatticeNodeState.Inactive;

                    foreach(UEHostHorcruxLattice.NodeEdge edge in lattice._nodeList[i].edge)
                    {
                        edge.shown = false;
                    }

                    // 需要将节点周围的边也隐藏起来
                    foreach (var edge in latticeGeneralConfig.theNodes[i].theEdges)
                    {
                        // Example: if edge 3 of node 1 pairs with edge 10 over link 2, closing
                        // node 1 also hides edge 10 and link 2.
                        int edgeIndex = edge.edge_link_to_id;
                        NodeEdge edgeInNode = GetNodeEdgeByID(lattice, edgeIndex);
                        if(edgeInNode != null)
                        {
                            edgeInNode.shown = false;
                        }

                        int linkIndex = edge.link_id;
                        LatticeLink link = GetLatticeLinkByID(lattice, linkIndex);
                        if(link != null)
                        {
                            link.isHidden = true;
                        }
                    }
                }
            }
        }
    }

    //收到魂器转轮信息
    public void HorcruxLatticeInfoRe(UEGSS2CHorcruxLatticeInfo latticeInfo)
    {
        // Applies a snapshot that can cover several horcruxes; entries for unknown horcruxes,
        // nodes or links are skipped.
        for (int i = 0; i < latticeInfo.horcLatticeInfoSize; ++i)
        {
            UEGSS2CHorcruxLatticeInfo.HorcruxLatticeInfo info = latticeInfo.theHorcLatticeInfo[i];
            Lattice lattice = GetLatticeByHorcruxID(info.horcrux_id);
            if (lattice == null)
            {
                continue;
            }

            // Only nodes listed as unlocked are touched; the others keep their current state and
            // level.
            for (int j = 0; j < info.unlocked_node_size; ++j)
            {
                UEGSS2CHorcruxLatticeInfo.nodeInfo temp = info.unlocked_node_info[j];
                LatticeNode node = GetLatticeNodeByID(lattice, temp.nodeID);
                if (node == null)
                {
                    continue;
                }

                node.PowerUpLevel = temp.nodePowerUpLevel;
                node.state = LatticeNodeState.Unlocked;
            }

            for(int j = 0; j < info.link_size; ++j)
            {
                UEGSS2CHorcruxLatticeInfo.linkInfo temp = info.link_info[j];
                LatticeLink link = GetLatticeLinkByID(lattice, temp.linkID);
                if(link == null)
                {
                    continue;
                }

                //连接两条edge的link，需要判断这两条edge是否激活，如果edge与link同色，则link激活
                if( temp.edge_size == 2 )
                {
                    if(temp.edge[0].edge_color == temp.edge[1].edge_color)
                    {
                        link.isActivated = true;
                        link.color = (EdgeColor)temp.edge[0].edge_color;
                    }
                }

                // Edge colors are copied whatever the link outcome, with the server integer cast
                // directly to EdgeColor.
                for(int k= 0; k < temp.edge_size; ++k)
                {
                    int edgeID = temp.edge[k].edge_id;
                    NodeEdge edge = GetNodeEdgeByID(lattice, edgeID);
                    edge.color = (UEHostHorcruxLattice.EdgeColor)temp.edge[k].edge_color;
                }
            }
        }

        //刷新UI显示
        RefreshUI();
    }

    /// <summary>
    /// Applies one horcrux's reply. Listed nodes become Unlocked with the reported level. Each
    /// listed link with two edges is recomputed: it turns active in their shared color when both
    /// colors match, and resets to inactive Gray when they differ, so a changed edge color can
    /// switch a link off. It does not refresh the UI; the public handlers do that after calling it.
    /// </summary>
    private void _UpdateInfo(UEGSS2CHorcruxLattice_Re replayInfo)
    {
        Lattice lattice = GetLatticeByHorcruxID(replayInfo.horcrux_id);
        if(lattice == null)
        {
            return;
        }

        for (int i = 0; i < replayInfo.unlocked_node_size; ++i)
        {
            UEGSS2CHorcruxLattice_Re.nodeInfo temp = replayInfo.node_info[i];
            LatticeNode node = GetLatticeNodeByID(lattice, temp.node_id);
            if(node == null)
            {
                continue;
            }

            node.PowerUpLevel = temp.node_level;
            node.state = LatticeNodeState.Unlocked;
        }

        for(int i = 0; i < replayInfo.link_size; ++ i)
        {
            UEGSS2CHorcruxLattice_Re.linkInfo temp = replayInfo.link_info[i];
            LatticeLink link = GetLatticeLinkByID(lattice, temp.link_id);
            if(link == null)
            {
                continue;
            }

            // Links reported with other than two edges keep their previous state; only their edge
            // colors below are updated.
            if (temp.edge_size == 2)
            {
                if (temp.edge[0].edge_color == temp.edge[1].edge_color)
                {
                    link.isActivated = true;
                    link.color = (EdgeColor)temp.edge[0].edge_color;
                }
                else
                {
                    link.isActivated = false;
                    link.color = UEHostHorcruxLattice.EdgeColor.Gray;
                }
            }

            for(int j = 0; j < temp.edge_size; ++ j)
            {
                int edgeID = temp.edge[j].edge_id;
                NodeEdge edge = GetNodeEdgeByID(lattice, edgeID);
                edge.color = (UEHostHorcruxLattice.EdgeColor)temp.edge[j].edge_color;
            }
        }
    }

    //魂器解锁节点后，服务端回复解锁信息
    public void HorcruxLatticeRe_unlock(UEGSS2CHorcruxLattice_Re replayInfo)
    {
        _UpdateInfo(replayInfo);

        //刷新UI显示
        RefreshUI();
    }

    //魂器强化节点后，服务端回复信息
    public void HorcruxLatticeRe_powerup(UEGSS2CHorcruxLattice_Re replayInfo)
    {
        _UpdateInfo(replayInfo);

        //刷新UI显示
        RefreshUI();
    }

    /// <summary>
    /// Handles the reply to an edge color change; the link recompute in _UpdateInfo is what turns
    /// links on or off after such a change.
    /// </summary>
    public void HorcruxLatticeRe_washedge(UEGSS2CHorcruxLattice_Re replayInfo)
    {
        _UpdateInfo(replayInfo);

        //刷新UI显示
        RefreshUI();
    }

	/// <summary>
	/// Returns null when Init has not created a lattice for that id. The int and the uint are both
	/// widened to long before comparing, so a negative id never matches.
	/// </summary>
	public Lattice GetLatticeByHorcruxID(int horcID)
    {
        foreach(var lattice in _latticeList)
        {
            if(lattice.HorcruxID == horcID)
            {
                return lattice;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches by node id, which runs from 1 to 8, not by array index; a null lattice or an unknown
    /// id gives null.
    /// </summary>
    public LatticeNode GetLatticeNodeByID(Lattice lattice, int id)
    {
        if(lattice == null)
        {
            return null;
        }

        foreach(var node in lattice._nodeList)
        {
            if(node.id == id)
            {
                return node;
            }
        }
        return null;
    }

    public LatticeLink GetLatticeLinkByID(Lattice lattice, int id)
    {
        if (lattice == null)
        {
            return null;
        }

        foreach (var link in lattice._linkList)
        {
            if(link.id == id)
            {
                return link;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches every edge of every node and returns the first one whose id matches.
    /// </summary>
    public NodeEdge GetNodeEdgeByID(Lattice lattice, int id)
    {
        if (lattice == null)
        {
            return null;
        }

        foreach(var node in lattice._nodeList)
        {
            foreach(var edge in node.edge)
            {
                if(edge.id == id)
                {
                    return edge;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Adds up the levels that are zero or more, so nodes still at -1 add nothing. Example: levels
    /// 3, 0 and 2 with the other five nodes at -1 give 5.
    /// </summary>
    public int GetTotalPowerUpLevel(Lattice lattice)
    {
        int total = 0;
        foreach (var node in lattice._nodeList)
        {
            if(node.PowerUpLevel >= 0)
            {
                total += node.PowerUpLevel;
            }
        }
        return total;
    }

    //获取同色link的最大数量（不计灰色）
    public int GetMaxSameColorLinkNum(Lattice lattice)
    {
        // Tallies links by color index, then zeroes the Gray slot so Gray links never count.
        // Example: 3 Red, 2 Blue and 10 Gray links give 3; with all 15 links Gray the result is 0.
        int[] color = new int[(int)EdgeColor.Count];
        for(int i = 0; i < color.Length; ++ i)
        {
            color[i] = 0;
        }

        foreach(LatticeLink link in lattice._linkList)
        {
            ++color[(int)link.color];
        }
        color[(int)EdgeColor.Gray] = 0;

        return color.Max();
    }

    /// <summary>
    /// Unlike GetMaxSameColorLinkNum, this count keeps Gray instead of zeroing it.
    /// </summary>
    public int GetLinkNumByColor(Lattice lattice, EdgeColor color)
    {
        int[] linkColor = new int[(int)EdgeColor.Count];
        for(int i = 0; i < linkColor.Length; ++i)
        {
            linkColor[i] = 0;
        }
        
        foreach(LatticeLink link in lattice._linkList)
        {
            ++linkColor[(int)link.color];
        }

        return linkColor[(int)color];
    }

    /// <summary>
    /// Returns the id of the first node in array order that is not Inactive, even if it is still
    /// Locked; gives -1 when config closes every node.
    /// </summary>
    public int GetFirstActiveLatticeNodeID(Lattice lattice)
    {
        foreach(var node in lattice._nodeList)
        {
            if(node.state != LatticeNodeState.Inactive)
            {
                return node.id;
            }
        }

        return -1;
    }



    public bool IsLatticeNodeUnlocked(LatticeNode node)
    {
        return node.state == LatticeNodeState.Unlocked;
    }

    /// <summary>
    /// Finds the horcrux by tid in _HorcruxList and loads the config that its horcrux_lattice_tid
    /// points to from the config ID space. The as cast gives null when the data is missing or of
    /// another type, and an unknown horcrux also gives null.
    /// </summary>
    public LATTICE_HORCRUX_CONFIG GetLatticeHorcruxConfig(int horcID)
    {
        foreach (var horcrux in _HorcruxList)
        {
            if (horcrux.tid == horcID)
            {
                DATA_TYPE datatype;
                LATTICE_HORCRUX_CONFIG latticeConfig = UEGlobal.GetDataMan().GetData((uint)horcrux.horcrux_lattice_tid, ID_SPACE.ID_SPACE_CONFIG, out datatype) as LATTICE_HORCRUX_CONFIG;
                return latticeConfig;
            }
        }
        return null;
    }

    /// <summary>
    /// Skips null entries, and returns null when the list is not loaded or no tid matches.
    /// </summary>
    public UIDataHorcrux GetHorcruxUIData(uint horcruxId)
    {
        if (_HorcruxList != null)
        {
            for (int index = 0; index < _HorcruxList.Count; ++index)
            {
                if (_HorcruxList[index] != null && _HorcruxList[index].tid == horcruxId)
                {
                    return _HorcruxList[index];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Blue, Pink and Red are built from 0 to 255 channel values divided by 255; Count and any
    /// value outside the enum fall through to white.
    /// </summary>
    public Color GetColorByEnum(EdgeColor color)
    {
        switch (color)
        {
            case EdgeColor.Blue:
                return new Color(26.0f / 255, 155.0f / 255, 251.0f / 255, 1f);

            case EdgeColor.Green:
                return Color.green;

            case EdgeColor.Pink:
                return new Color(243.0f / 255, 122.0f / 255, 240.0f / 255, 1f);

            case EdgeColor.Red:
                return new Color(244.0f / 255, 72.0f / 255, 36.0f / 255, 1f);

            case EdgeColor.Yellow:
                return Color.yellow;

            case EdgeColor.Gray:
                return Color.gray;

            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Does nothing when there is no UI manager or no lattice dialog; the model has already been
    /// updated either way.
    /// </summary>
    private void RefreshUI()
    {
        UIManager uiMan = UEGlobal.GetUIMan();
        if (uiMan != null)
        {
            DlgHorcruxLattice hornTurnDialog = uiMan.GetDialog<DlgHorcruxLattice>();
            if (hornTurnDialog != null)
            {
                hornTurnDialog.RefreshUI();
            }
        }
    }

    //是否可以升级节点
    public bool CanUpgradeNode(int horcID, int nodeID)
    {
        //读配置表
        LATTICE_HORCRUX_CONFIG latticeConf = GetLatticeHorcruxConfig(horcID);
        Lattice lattice = GetLatticeByHorcruxID(horcID); 
        if(latticeConf != null && lattice != null)
        {
            LatticeNode node = GetLatticeNodeByID(lattice, nodeID);
            if(node != null)
            {
                // Only an Unlocked node can be upgraded.
                if(node.state == LatticeNodeState.Inactive || node.state == LatticeNodeState.Locked)
                {
                    return false;
                }
                
                //先获取节点现在的强化值，查表找到对应的强化消耗
                int power = node.PowerUpLevel;
                // The current level is also the index of the next cost, so level 0 reads
                // power_up_item_num[0]. Example: with item ids [101, 102, 0], GetMaxPowerUpLevel
                // gives 2, so levels 0 and 1 can upgrade and level 2 cannot.
                if(power >= GetMaxPowerUpLevel(latticeConf))
                {
                    return false;
                }
                int needItemNum = latticeConf.power_up_item_num[power];

                //根据消耗id获取对应物品数量
                UEHostPackSet hostPack = UEGlobal.GetHostPackSet();
                if(hostPack != null)
                {
                    // Passes true to GetItemNum, as CanUnlockNode does; a missing pack set makes
                    // the method return false.
                    int currenNum = UEGlobal.GetHostPackSet().GetItemNum((uint)latticeConf.power_up_item_id[power],true);

                    //若消耗物品的数量多于需求量，设为可升级
                    return currenNum >= needItemNum;
                }
            }
        }

        return false;
    }


    //是否可以解锁节点
    public bool CanUnlockNode(int horcID, int nodeID)
    {
        //读配置表
        LATTICE_HORCRUX_CONFIG latticeConf = GetLatticeHorcruxConfig(horcID);
        Lattice lattice = GetLatticeByHorcruxID(horcID);
        if(latticeConf != null && lattice != null)
        {
            LatticeNode node = GetLatticeNodeByID(lattice, nodeID);
            if(node != null)
            {
                //根据读取的表检查魂器的强化等级是否满足条件
                int levelNeed = latticeConf.attrs[nodeID - 1].unlock_horcrux_level;

                UEHostHorcruxLattice horc = UEGlobal.GetHostHorcruxLatticeMan();
                if(horc == null)
                {
                    return false;
                }
                // The checks run in order: horcrux stage against the config requirement, then node
                // state (only Locked passes), then item count. A failed stage lookup returns -1,
                // which fails any requirement of 0 or more.
                if(horc.GetHorcruxStage(horcID) < levelNeed)
                {
                    return false;
                }

                if (node.state == LatticeNodeState.Unlocked || node.state == LatticeNodeState.Inactive)
                {
                    return false;
                }
                
                //读配置表，获取解锁节点所需物品
                int needItemNum = latticeConf.attrs[nodeID - 1].unlock_item_num;

                //根据解锁物品的id，获取目前该物品的数量
                UEHostPackSet hostPack = UEGlobal.GetHostPackSet();
                if(hostPack != null)
                {
                    int currenNum = hostPack.GetItemNum((uint)latticeConf.attrs[nodeID - 1].unlock_item_id,true);

                    //若消耗物品的数量多于需求量，设为可解锁
                    if(currenNum >= needItemNum)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //从addOnid获取并返回属性名字
    public string GetPropNameFromAddOnPackage(int addOnid)
    {
        // Builds the string key ADDON_TYPE_ followed by the addon type, and returns the empty
        // string when the config or the string is missing.
        PROPERTY_ADDON propAddon = UEDataUtil.GetPropertyConfigByAddOnID((uint)addOnid);

        if (propAddon != null)
        {
            string name = UEGlobal.GetString("ADDON_TYPE_" + propAddon.addon_type);
            return name != null ? name : string.Empty;
        }
        return string.Empty;
    }

    //从propID获取并返回属性名字
    public string GetPropNameFromPropConf(int propID)
    {
        // Same as GetPropNameFromAddOnPackage, except that the property config is found by
        // property id.
        PROPERTY_ADDON propAddon = UEDataUtil.GetPropertyConfigByPropID((uint)propID);

        if (propAddon != null)
        {
            string name = UEGlobal.GetString("ADDON_TYPE_" + propAddon.addon_type);
            return name != null ? name : string.Empty;
        }
        return string.Empty;
    }

    //通过addOnID和强化等级直接获得节点属性加成增加值
    public string GetSkillValueFromAddOnConf(LATTICE_HORCRUX_CONFIG latticeHorcConf, int addOnID, int level)
    {
        // Gives the value for a node at a power-up level. Level 0 shows the base value; level n
        // scales it by 1 + power_up_value_promotion[n - 1] and rounds up with _CppCeiling.
        // Example: base 10 with promotion[1] = 0.25 at level 2 gives ceiling(12.5) = 13. Levels
        // below 0 or above the promotion array length return "0", and a param_type other than 0 or
        // 1 leaves the base at 0.
        PROPERTY_ADDON propAddon = UEDataUtil.GetPropertyConfigByAddOnID((uint)addOnID);
        if(propAddon != null && latticeHorcConf != null)
        {
            float baseValue = 0f;
            //0:整数， 1:小数
            if(propAddon.param_type == 0)
            {
                baseValue = (float)propAddon.int_value;
            }
            else if(propAddon.param_type == 1)
            {
                baseValue = propAddon.float_value;
            }

            if (level > latticeHorcConf.power_up_value_promotion.Length || level < 0)
            {
                return "0";
            }
            if(level == 0)
            {
                // Master or resist addons scale int_value whatever the param_type, and their text
                // comes from UEGlobal.GetMasterOrResistString.
                if (UEGlobal.IsMasterOrResist(propAddon.addon_type))
                {
                    return UEGlobal.GetMasterOrResistString(propAddon.int_value);
                }
                else
                {
                    float t = 0.0f;
                    return _CppCeiling.ceiling((1 + t) * baseValue).ToString();
                }
            }
            else
            {
                if (UEGlobal.IsMasterOrResist(propAddon.addon_type))
                {
                    float tempRate = latticeHorcConf.power_up_value_promotion[level - 1];
                    int result = _CppCeiling.ceiling((1 + tempRate) * propAddon.int_value);
                    return UEGlobal.GetMasterOrResistString(result);
                }
                else
                {
                    float t = latticeHorcConf.power_up_value_promotion[level - 1];
                    return _CppCeiling.ceiling((1 + t) * baseValue).ToString();
                }
            }
        }
        return string.Empty;
    }

    //通过propID和强化等级直接获得节点属性加成增加值
    public string GetSkillValueFromPropConf(LATTICE_HORCRUX_CONFIG latticeHorcConf, int propID, int level)
    {
        // Same computation as GetSkillValueFromAddOnConf, with the property config found by
        // property id.
        PROPERTY_ADDON propAddon = UEDataUtil.GetPropertyConfigByPropID((uint)propID);
        if (propAddon != null && latticeHorcConf != null)
        {
            float baseValue = 0f;
            //0:整数， 1:小数
            if (propAddon.param_type == 0)
            {
                baseValue = (float)propAddon.int_value;
            }
            else if (propAddon.param_type == 1)
            {
                baseValue = propAddon.float_value;
            }
            if (level > latticeHorcConf.power_up_value_promotion.Length || level < 0)
            {
                return "0";
            }
            if (level == 0)
            {
                if (UEGlobal.IsMasterOrResist(propAddon.addon_type))
                {
                    return UEGlobal.GetMasterOrResistString(propAddon.int_value);
                }
                else
                {
                    float t = 0.0f;
                    return _CppCeiling.ceiling((1 + t) * baseValue).ToString();
                }
            }
            else
            {
                if (UEGlobal.IsMasterOrResist(propAddon.addon_type))
                {
                    float tempRate = latticeHorcConf.power_up_value_promotion[level - 1];
                    int result = _CppCeiling.ceiling((1 + tempRate) * propAddon.int_value);
                    return UEGlobal.GetMasterOrResistString(result);
                }
                else
                {
                    float t = latticeHorcConf.power_up_value_promotion[level - 1];
                    return _CppCeiling.ceiling((1 + t) * baseValue).ToString();
                }
            }
        }
        return string.Empty;
    }

    //通过addOnID和连接线上节点激活数量直接获得节点属性加成增加值
    public string GetLinkValFromAddOnConf(LATTICE_HORCRUX_CONFIG latticeHorcConf, int addOnID, int level)
    {
        // The link value grows linearly: level times the base, rounded up, with no promotion rate;
        // the promotion array length only caps the level. Example: base 4.5 at level 3 gives
        // ceiling(13.5) = 14. Master or resist addons give int_value times level. Out-of-range
        // levels give the plain int_value for those addons and "0" for the rest.
        PROPERTY_ADDON propAddon = UEDataUtil.GetPropertyConfigByAddOnID((uint)addOnID);
        if (propAddon != null && latticeHorcConf != null)
        {
            float baseValue = 0f;
            //0:整数， 1:小数
            if (propAddon.param_type == 0)
            {
                baseValue = (float)propAddon.int_value;
            }
            else if(propAddon.param_type == 1)
            {
                baseValue = propAddon.float_value;
            }
            if(level > latticeHorcConf.power_up_value_promotion.Length || level <= 0)
            {
                if (UEGlobal.IsMasterOrResist(propAddon.addon_type))
                {
                    return UEGlobal.GetMasterOrResistString(propAddon.int_value);
                }
                return "0";
            }
            if(UEGlobal.IsMasterOrResist(propAddon.addon_type))
            {
                return UEGlobal.GetMasterOrResistString(propAddon.int_value * level);
            }
            return _CppCeiling.ceiling(level * baseValue).ToString();
            
        }
        return string.Empty;
    }

    //通过魂器id获得魂器阶数
    public int GetHorcruxStage(int horcID)
    {
        // Returns -1 when the horcrux manager is missing or the horcrux has no unlock info.
        UEHostHorcrux horc = UEGlobal.GetHostHorcruxMan();
        if(horc == null)
        {
            return -1;
        }

        UnlockHorInfo uHorInfo = horc.GetUnlockHorInfoById((uint)horcID);
        if(uHorInfo != null)
        {
            return uHorInfo.HorcruxStage;
        }

        return -1;
    }

    //通过找表查到的强化节点最大数量
    public int GetMaxPowerUpLevel(LATTICE_HORCRUX_CONFIG conf)
    {
        // The first id of zero or less ends the usable levels, so the result is the count of
        // leading positive ids. Example: ids [101, 102, 0, 0] give 2, all-positive ids give the
        // array length, and a null config gives -1.
        if (conf == null)
        {
            return -1;
        }

        //当表里没有初始化该项时，ID初始值为0
        for (int i = 0; i < conf.power_up_item_id.Length; ++i)
        {
            if (conf.power_up_item_id[i] <= 0)
            {
                return i;
            }
        }

        return conf.power_up_item_id.Length;
    }

    //是否所有节点已经解锁
    public bool AllNodesUnlock(Lattice lattice)
    {
        // Inactive nodes do not block the result; only a Locked node makes it false.
        foreach(var node in lattice._nodeList)
        {
            if(node.state == LatticeNodeState.Locked)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Rounds floats up, but treats a value within 0.001 of its truncated integer as whole, so
    /// float error left after scaling does not add one.
    /// </summary>
    private class _CppCeiling
    {
        //判断value是否足够接近整数
        static public bool is_integer_value(float value)
        {
            // Compares against the value truncated toward zero by the int cast.
            return Math.Abs(value - (int)value) < 0.001;
        }

        //向上取整，足够接近整数时直接取整
        static public int ceiling(float f)
        {
            // Example: 12.3 gives 13 and 12.0004 gives 12; 11.9996 is 0.9996 away from 11, so it
            // is not whole and gives 12.
            int returnVal = 0;
            if (!is_integer_value(f))
            {
                returnVal = (int)f + 1;
            }
            else
            {
                returnVal = (int)f;
            }
            return returnVal;
        }
    }
}
