/*
 * Two plain data holders for a Bezier curve: a sample with position, speed and time, and a point
 * with position, direction, speed and special-move flag.
 */
using UnityEngine;
using BelraVex;
namespace BelraVex
{
    /// <summary>
    /// 贝塞尔曲线采样
    /// </summary>
    public class UEBezierSample
    {
        public UEBezierSample()
        {
            
        }  
        public Vector3 Pos { get; set; }
        public float Speed { get; set; }
        public float Time { get; set; }
        
    }

    /// <summary>
    /// 贝塞尔曲线的点
    /// </summary>
    public class UEBezierPoint
    {
        public UEBezierPoint()
        {
            // New points start at speed 3 with no special move, so a point that is built rather
            // than copied still has a usable speed.
            this.Speed = 3.0f;
            this.MoveActFlag = SPECIAL_MOVE.SPECIAL_PM_NONE;
        }
        public Vector3 Pos { get; set; }    
        public Vector3 Dir { get; set; }
        public float Speed { get; set; }
        public SPECIAL_MOVE MoveActFlag { get; set; }
        /// <summary>
        /// Copies all four fields from the given point, which must not be null. Vector3 is a
        /// struct, so the position and direction are copied by value.
        /// </summary>
        public void CloneData(UEBezierPoint point)
        {
            this.Pos = point.Pos;
            this.Dir = point.Dir;
            this.Speed = point.Speed;
            this.MoveActFlag = point.MoveActFlag;
        }
    }
}
