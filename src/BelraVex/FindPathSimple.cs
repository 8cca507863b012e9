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

        /// <summary>
        /// The shortest chain (fewest points) into realPath: a point leads on to another when the
        /// way from its exit (tpos) to the other's entry is passable for the host.
        /// </summary>
        public bool FindPath(List<InstanceInfo.PathMovePoint> startList, List<InstanceInfo.PathMovePoint> endList)
        {
            realPath.Clear();
            Dictionary<InstanceInfo.PathMovePoint, InstanceInfo.PathMovePoint> from = new Dictionary<InstanceInfo.PathMovePoint, InstanceInfo.PathMovePoint>();
            Queue<InstanceInfo.PathMovePoint> open = new Queue<InstanceInfo.PathMovePoint>();
            for (int i = 0; i < startList.Count; i++)
            {
                if (!from.ContainsKey(startList[i]))
                {
                    from[startList[i]] = null;
                    open.Enqueue(startList[i]);
                }
            }
            UEActorEntity entity = UEGlobal.GetHostPlayer().PlayerEntity;
            while (open.Count > 0)
            {
                InstanceInfo.PathMovePoint node = open.Dequeue();
                if (endList.Contains(node))
                {
                    for (InstanceInfo.PathMovePoint n = node; n != null; n = from[n])
                    {
                        realPath.Insert(0, n);
                    }
                    return true;
                }
                for (int i = 0; i < mLstNode.Count; i++)
                {
                    InstanceInfo.PathMovePoint next = mLstNode[i];
                    if (!from.ContainsKey(next) && BelraVexRoot.Scene.CheckPass(entity, node.tpos, next.pos))
                    {
                        from[next] = node;
                        open.Enqueue(next);
                    }
                }
            }
            return false;
        }
    }
}
