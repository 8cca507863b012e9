using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// Finds a chain of path-move points (teleports of an instance) from the points reachable at
    /// the start to the points that reach the goal.
    /// </summary>
    public class FindPathSimple
    {
        List<InstanceInfo.PathMovePoint> mLstNode = new List<InstanceInfo.PathMovePoint>();

        public List<InstanceInfo.PathMovePoint> realPath = new List<InstanceInfo.PathMovePoint>();

        public void AddNode(InstanceInfo.PathMovePoint node)
        {
            mLstNode.Add(node);
        }

        public bool FindPath(List<InstanceInfo.PathMovePoint> startList, List<InstanceInfo.PathMovePoint> endList)
        {
            throw new System.NotImplementedException();
        }
    }
}
