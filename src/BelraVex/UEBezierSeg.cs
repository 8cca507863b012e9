using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The piece of a bezier path between two points: a cubic curve leaving the head point along
    /// its direction and reaching the tail point along its own, sampled, with the speed changing
    /// evenly (constant acceleration) from the head's speed to the tail's.
    /// </summary>
    public class UEBezierSeg
    {
        public const int SAMPLE_COUNT = 20;

        UEBezierPoint mHead;
        UEBezierPoint mTail;

        public UEBezierSeg(UEBezierPoint head, UEBezierPoint tail)
        {
            mHead = head;
            mTail = tail;
            LstSamples = new List<UEBezierSample>();
            Build();
        }

        public List<UEBezierSample> LstSamples { get; private set; }

        /// <summary>
        /// Curve length in metres.
        /// </summary>
        public float Length { get; private set; }

        /// <summary>
        /// Seconds to travel the segment.
        /// </summary>
        public float SegTime { get; private set; }

        /// <summary>
        /// Metres per second squared along the curve.
        /// </summary>
        public float Acceleration { get; private set; }

        public UEBezierPoint GetHeadPoint()
        {
            return mHead;
        }

        public UEBezierPoint GetTailPoint()
        {
            return mTail;
        }

        public float GetHeadSpeed()
        {
            return mHead.Speed;
        }

        public Vector3 GetTailPos()
        {
            return mTail.Pos;
        }

        void Build()
        {
            Vector3 p0 = mHead.Pos;
            Vector3 p3 = mTail.Pos;
            float chord = (p3 - p0).magnitude;
            Vector3 p1 = p0 + mHead.Dir.normalized * (chord / 3.0f);
            Vector3 p2 = p3 - mTail.Dir.normalized * (chord / 3.0f);

            Vector3[] pts = new Vector3[SAMPLE_COUNT + 1];
            float[] dist = new float[SAMPLE_COUNT + 1];
            for (int i = 0; i <= SAMPLE_COUNT; i++)
            {
                float t = (float)i / SAMPLE_COUNT;
                float u = 1.0f - t;
                pts[i] = u * u * u * p0 + 3.0f * u * u * t * p1 + 3.0f * u * t * t * p2 + t * t * t * p3;
                dist[i] = i == 0 ? 0.0f : dist[i - 1] + (pts[i] - pts[i - 1]).magnitude;
            }
            Length = dist[SAMPLE_COUNT];

            float v0 = mHead.Speed;
            float v1 = mTail.Speed;
            Acceleration = Length > 0.0f ? (v1 * v1 - v0 * v0) / (2.0f * Length) : 0.0f;
            SegTime = (v0 + v1) > 0.0f ? 2.0f * Length / (v0 + v1) : 0.0f;

            for (int i = 0; i <= SAMPLE_COUNT; i++)
            {
                UEBezierSample sample = new UEBezierSample();
                sample.Pos = pts[i];
                float vsq = v0 * v0 + 2.0f * Acceleration * dist[i];
                sample.Speed = vsq > 0.0f ? Mathf.Sqrt(vsq) : 0.0f;
                sample.Time = (v0 + sample.Speed) > 0.0f ? 2.0f * dist[i] / (v0 + sample.Speed) : 0.0f;
                LstSamples.Add(sample);
            }
        }
    }
}
