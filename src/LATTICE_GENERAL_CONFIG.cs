/*
 * Reads eight lattice nodes, each with four (edge_id, link_id) edges, and then pairs up edges in
 * different nodes that share a link_id so each edge records its counterpart. Reading must finish
 * before linking begins, because the linking pass compares every node with every later node.
 */
using System.IO;
using UnityEngine;
public class LATTICE_GENERAL_CONFIG : DATA_CONFIG
{
   public class lattice_node
    {
        public int lattice_id;

        public class edges
        {
            public int edge_id;
            //edge_link_to_id is the edge_id of the Another edge
            public int link_id;
            public int edge_link_to_id;
        }
        public edges[] theEdges;
        public lattice_node()
        {
            theEdges = new edges[4];
            for (int i = 0; i < 4; i++ )
            {
                theEdges[i] = new edges();
            }
        }
    }
    public lattice_node[] theNodes;

    public LATTICE_GENERAL_CONFIG()
    {
        
	}
    /// <summary>
    /// Consumes 8 × 4 × 8 = 256 bytes. lattice_id is not read from the stream; it is numbered 1 to
    /// 8 from the slot index.
    /// </summary>
    public override void load_data(BinaryReader br)
    {
        theNodes = new lattice_node[8];

        //read lattice_node config
        for (int i = 0; i < theNodes.Length; i++)
        {
            theNodes[i] = new lattice_node();
            theNodes[i].lattice_id = i + 1;
            for (int j = 0; j < 4; j++)
            {
                theNodes[i].theEdges[j].edge_id = br.ReadInt32();
                theNodes[i].theEdges[j].link_id = br.ReadInt32();
                // Zero marks an edge with no counterpart, and it stays zero if no edge in another
                // node shares its link_id.
                theNodes[i].theEdges[j].edge_link_to_id = 0;
            }
        }

        //linking lattice_node config
        for (int i = 0; i < theNodes.Length; i++)
        {
            // Only pairs of different nodes are compared, so equal link_ids within one node never
            // link. If three nodes share a link_id, later pairs overwrite earlier links: with
            // nodes 0, 1 and 2, pair (0,2) replaces node 0's link to node 1, and pair (1,2)
            // replaces node 1's link to node 0.
            for(int j = i + 1; j < theNodes.Length; j++)
            {
                foreach(lattice_node.edges leftEdge in theNodes[i].theEdges)
                {
                    foreach (lattice_node.edges rightEdge in theNodes[j].theEdges)
                    {
                        if (leftEdge.link_id == rightEdge.link_id)
                        {
                            leftEdge.edge_link_to_id = rightEdge.edge_id;
                            rightEdge.edge_link_to_id = leftEdge.edge_id;
                        }
                    }
                }
            }
        }
    }
}
