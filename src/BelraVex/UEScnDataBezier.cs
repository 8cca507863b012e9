/*
 * Holds a bezier path as an ordered list of points plus the segments derived from them, each
 * joining two neighbouring points. AddPoint is the only place segments are made, so a non-empty
 * path always has one segment fewer than it has points. For example, 3 points give 2 segments, and
 * segment 1 joins points 1 and 2. CloneData rebuilds both lists through AddPoint from copies of
 * the source's points.
 */
using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// A bezier path of the scene data: its points, and one segment between each two neighbours.
    /// </summary>
    public class UEScnDataBezier : UEScnData
    {
        List<UEBezierPoint> mLstPoint = new List<UEBezierPoint>();
        List<UEBezierSeg> mLstSeg = new List<UEBezierSeg>();

        public UEScnDataBezier() : base(ScnDataType.SDT_BEZIER)
        {
        }

        public int GetPointNum()
        {
            return mLstPoint.Count;
        }

        public UEBezierPoint GetPoint(int index)
        {
            // An out-of-range index gives null instead of an exception; GetSegment does the same.
            if (index < 0 || index >= mLstPoint.Count)
            {
                return null;
            }
            return mLstPoint[index];
        }

        public int GetSegNum()
        {
            return mLstSeg.Count;
        }

        public UEBezierSeg GetSegment(int index)
        {
            if (index < 0 || index >= mLstSeg.Count)
            {
                return null;
            }
            return mLstSeg[index];
        }

        /// <summary>
        /// Adds a point at the end of the path, and the segment that reaches it.
        /// </summary>
        public void AddPoint(UEBezierPoint point)
        {
            // The first point has no neighbour, so it makes no segment.
            if (mLstPoint.Count > 0)
            {
                mLstSeg.Add(new UEBezierSeg(mLstPoint[mLstPoint.Count - 1], point));
            }
            mLstPoint.Add(point);
        }

        public override void CloneData(UEScnData data)
        {
            base.CloneData(data);
            UEScnDataBezier bezier = data as UEScnDataBezier;
            // Any other kind of data only gets the base copy, and this path keeps its points.
            if (bezier == null)
            {
                return;
            }
            // Both lists are cleared so the copy replaces this path instead of adding to it.
            mLstPoint.Clear();
            mLstSeg.Clear();
            for (int i = 0; i < bezier.mLstPoint.Count; i++)
            {
                // Each point is copied into a new object, so the segments built by AddPoint join
                // this path's own points.
                UEBezierPoint point = new UEBezierPoint();
                point.CloneData(bezier.mLstPoint[i]);
                AddPoint(point);
            }
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            throw new System.NotImplementedException();
        }

        public override bool Save(UEBinaryFile fs)
        {
            throw new System.NotImplementedException();
        }
    }
}
