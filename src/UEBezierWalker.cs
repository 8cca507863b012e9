/*
 * Moves a point along a UEScnDataBezier path over time. BindBezier resets the walk and sums the
 * segment times into TotalTime. StartWalk picks the first or last segment. Tick advances TimeCnt
 * and steps mCurSeg forward or backward, looping or stopping at the end. The query methods take
 * the offset inside the current segment (TimeCnt minus mPasSegTime) and locate it between the
 * segment's time-stamped samples. Internal times are integer milliseconds, while segment and
 * sample times are float seconds.
 */
using System;
using UnityEngine;
using BelraVex;

//============================================================
// <T>UEBezierWalker主要用于测试场景数据</T>
//============================================================
public class UEBezierWalker
{
    /// <summary>
    /// 路径数据
    /// </summary>
    protected UEScnDataBezier mBezier = null;

    /// <summary>
    /// 速度
    /// </summary>
    protected float mSpeed = 0.0f;

    /// <summary>
    /// 当前线段
    /// </summary>
    protected int mCurSeg = 0;

    /// <summary>
    /// 当前线段当前时间
    /// </summary>
    protected int mCurSegTime = 0;

    /// <summary>
    /// 已经跑过的线段时间
    /// </summary>
    protected int mPasSegTime = 0;

    /// <summary>
    /// 向前走结束的标记
    /// </summary>
    protected bool mForwardStop = false;

    /// <summary>
    /// 最后一个Bezier
    /// </summary>
    public uint BezierID
    {
        get;
        set;
    }

    /// <summary>
    /// 向前行走
    /// </summary>
    public bool Forward
    {
        get;
        set;
    }

    /// <summary>
    /// 线段总时间
    /// </summary>
    public int TotalTime
    {
        // Sum of all segment times in milliseconds. Only CalcTotalTime sets it.
        get;
        private set;
    }

    /// <summary>
    /// 已经跑过的时间
    /// </summary>
    public int TimeCnt
    {
        // Milliseconds since the walk started, reduced by one TotalTime for each completed loop.
        get;
        private set;
    }

    /// <summary>
    /// 是否循环
    /// </summary>
    public bool Loop
    {
        get;
        set;
    }

    /// <summary>
    /// 是否正在行走
    /// </summary>
    public bool Walking
    {
        get;
        private set;
    }

    /// <summary>
    /// 是否暂停状态
    /// </summary>
    public bool Paused
    {
        get;
        private set;
    }

    /// <summary>
    /// 设置总时间
    /// </summary>
    private void CalcTotalTime()
    {
        if (mBezier == null)
        {
            this.TotalTime = 0;
            return;
        }

        int segNum = mBezier.GetSegNum();
        float totalTime = 0.0f;
        for (int s = 0; s < segNum; ++s)
        {
            totalTime += mBezier.GetSegment(s).SegTime;
        }
        // Sums in float seconds and converts once. Example: segments of 1.25 s and 0.5 s give 1750
        // ms. Per-segment mCurSegTime values are truncated one by one, so their sum can fall
        // slightly below TotalTime.
        this.TotalTime = (int)(totalTime * 1000);
    }
    
    /// <summary>
    /// 绑定路径
    /// </summary>
    public bool BindBezier(UEScnDataBezier bezier)
    {
        // Walk state is reset before the null check, so binding null also stops any walk. Both
        // branches return true.
        this.TimeCnt = 0;
        this.mCurSeg = 0;
        this.mPasSegTime = 0;
        this.mForwardStop = false;
        this.Walking = false;
        this.Paused = false;
        if (bezier == null)
        {
            this.BezierID = 0;
            this.mBezier = null;
            return true;
        }

        this.mBezier = bezier;
        this.BezierID = bezier.ID;
        this.CalcTotalTime();
        return true;
    }

    /// <summary>
    /// 开始行走
    /// </summary>
    public bool StartWalk(bool loop, bool forward)
    {
        // Fails without a path or segments, and leaves the previous walk state unchanged.
        if (mBezier == null)
            return false;

        if (mBezier.GetSegNum() <= 0)
            return false;

        this.Loop = loop;
        this.Forward = forward;

        this.TimeCnt = 0;
        // A backward walk starts at the last segment. mPasSegTime still counts elapsed time,
        // whichever way the walk goes.
        this.mCurSeg = forward ? 0 : (mBezier.GetSegNum() - 1);
        this.mCurSegTime = (int)(mBezier.GetSegment(this.mCurSeg).SegTime * 1000);
        this.mPasSegTime = 0;
        this.Walking = true;
        this.Paused = false;
        return true;
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause(bool pause)
    {
        // Pausing happens only from Walking and resuming only from Paused, so the two flags are
        // never both true. Tick returns early while paused, so TimeCnt stays fixed.
        if (pause)
        {
            if (this.Walking == true)
            {
                this.Paused = true;
                this.Walking = false;
            }
        }
        else
        {
            if (this.Paused)
            {
                this.Paused = false;
                this.Walking = true;
            }
        }
    }

    /// <summary>
    /// Tick逻辑
    /// </summary>
    public bool Tick(uint deltime)
    {
        if (mBezier == null || !this.Walking)
            return true;

        int numSegment = mBezier.GetSegNum();
        if (numSegment <= 0)
            return true;

        // deltime is in milliseconds. Taking it modulo TotalTime stops one large step from running
        // through several loops. Example: TotalTime 3000 and deltime 7500 advance by 1500.
        int delMilTime = (int)deltime;
        delMilTime %= this.TotalTime;
        this.TimeCnt += delMilTime;

        if (this.Forward)
        {
            // This is a loop because one tick can cross several segment boundaries. Example:
            // segments of 1000, 2000 and 500 ms, at segment 0 with TimeCnt 1200. 1200 >= 1000
            // moves to segment 1 with mPasSegTime 1000. Then 1200 < 3000 stops the loop.
            while (this.TimeCnt >= this.mPasSegTime + this.mCurSegTime)
            {
                if (this.mCurSeg + 1 >= numSegment)
                {//到路径终点了
                    if (this.Loop)
                    { //回到起点
                        this.mCurSeg = 0;
                        this.mPasSegTime = 0;
                        // Wrapping subtracts the whole path time. The clamp to 0 covers a
                        // truncated segment sum that is smaller than TotalTime.
                        this.TimeCnt -= TotalTime;
                        if (this.TimeCnt < 0)
                        {
                            this.TimeCnt = 0;
                        }
                    }
                    else
                    { //测试循环就停止 坐标点放到最后面
                        // Pins the time to the end of the last segment so that GetPos reports its
                        // tail. mForwardStop tells GetCurSegRatio which end the walk stopped at.
                        this.TimeCnt = this.mPasSegTime + this.mCurSegTime;
                        this.Walking = false;
                        this.mForwardStop = true;
                        break;
                    }
                }
                else
                {
                    ++this.mCurSeg;
                    this.mPasSegTime += this.mCurSegTime;
                }

                // Loads the duration of whichever segment is now current, including right after a
                // wrap.
                UEBezierSeg seg = this.mBezier.GetSegment(this.mCurSeg);
                mCurSegTime = (int)(seg.SegTime * 1000);
            }

        }
        else
        {
            while (this.TimeCnt >= this.mPasSegTime + this.mCurSegTime)
            {
                // Mirrors the forward case. Segments run from last to first while mPasSegTime
                // keeps growing as elapsed time.
                if (this.mCurSeg - 1 < 0)
                {//到路径终点了
                    if (this.Loop)
                    { //回到起点
                        this.mCurSeg = numSegment - 1;
                        this.mPasSegTime = 0;
                        this.TimeCnt -= this.TotalTime;
                        if (this.TimeCnt < 0)
                        {
                            this.TimeCnt = 0;
                        }
                    }
                    else
                    { //测试循环就停止 坐标点放到最后面
                        this.TimeCnt = this.mPasSegTime + this.mCurSegTime;
                        this.Walking = false;
                        // Stopping at segment 0 clears mForwardStop, so GetCurSegRatio reports
                        // segment 0.
                        this.mForwardStop = false;
                        break;
                    }
                }
                else
                {
                    --this.mCurSeg;
                    this.mPasSegTime += this.mCurSegTime;
                }

                UEBezierSeg seg = this.mBezier.GetSegment(this.mCurSeg);
                mCurSegTime = (int)(seg.SegTime * 1000);
            }
        }

        return true;
    }

    /// <summary>
    /// 获得当前位置
    /// </summary>
    public Vector3 GetPos()
    {
        if (mBezier == null)
            return Vector3.zero;

        if (mBezier.GetSegNum() <= 0)
            return Vector3.zero;

        UEBezierSeg seg = mBezier.GetSegment(mCurSeg);
        if (seg == null)
            return Vector3.zero;
        // Offset in seconds inside the current segment. The first sample pair whose later time is
        // at or past it is used. The position is integrated from the earlier sample as v·t +
        // ½·a·t², along the chord between the two samples. Example: speed 2, acceleration 1 and
        // 0.5 s give 1.125 units.
        float now = 0.001f * (this.TimeCnt - this.mPasSegTime);
        for (int i = 0; i < seg.LstSamples.Count - 1; ++i)
        {
            UEBezierSample nextSample = seg.LstSamples[i + 1];
            if (now > nextSample.Time)
                continue;
            else
            {
                UEBezierSample sample = seg.LstSamples[i];
                // 计算位置
                // 1.先确定走过的距离和当前速度
                float delTime = now - sample.Time;
                Vector3 dir = (nextSample.Pos - sample.Pos);
                dir.Normalize();
                return sample.Pos +  (sample.Speed * delTime + 0.5f * seg.Acceleration * delTime * delTime) * (dir);
            }
        }

        // Reached when the offset lies past every sample, or when the segment has fewer than two
        // samples.
        return seg.GetTailPos();
    }

    /// <summary>
    /// 获得朝向
    /// </summary>
    public Vector3 GetDir()
    {
        if (this.Walking == false || mBezier == null)
            return Vector3.forward;

        if (mBezier.GetSegNum() <= 0)
            return Vector3.forward;

        UEBezierSeg seg = mBezier.GetSegment(this.mCurSeg);
        if (seg == null)
            return Vector3.forward;

        // At the exact start of the segment, the head point's stored direction is used instead of
        // a sample chord.
        if (this.TimeCnt - this.mPasSegTime == 0)
        {
            return seg.GetHeadPoint().Dir;
        }
        float now = 0.001f * (this.TimeCnt - this.mPasSegTime);
        for (int i = 0; i < seg.LstSamples.Count - 1; ++i)
        {
            UEBezierSample nextSample = seg.LstSamples[i + 1];
            if (now > nextSample.Time)
                continue;
            else
            {
                Vector3 dir = (nextSample.Pos - seg.LstSamples[i].Pos);
                dir.Normalize();
                return dir;
            }
        }

        // Past the last sample, the tail point's stored direction is returned.
        return seg.GetTailPoint().Dir;
    }

    /// <summary>
    /// 获得当前坐标点的特殊移动标记
    /// </summary>
    public SPECIAL_MOVE GetSpecialMoveFlag(bool end = false)
    {
        if (mBezier == null || mBezier.GetSegNum() <= 0 ||
            mBezier.GetPointNum() <= 0)
        {
            return SPECIAL_MOVE.SPECIAL_PM_NONE;
        }

        // With end set, the point where the walk finishes is read: the last point when Forward,
        // otherwise point 0. Without it, the head point of the current segment is read.
        if (end)
        {
            int endPtIdx = this.Forward ? (mBezier.GetPointNum() - 1) : 0;
            UEBezierPoint point = mBezier.GetPoint(endPtIdx);
            if (point == null)
            {
                return SPECIAL_MOVE.SPECIAL_PM_NONE;
            }
            return point.MoveActFlag;
        }
        else
        {
            UEBezierSeg seg = mBezier.GetSegment(mCurSeg);
            if (seg == null)
            {
                return SPECIAL_MOVE.SPECIAL_PM_NONE;
            }
            return seg.GetHeadPoint().MoveActFlag;
        }
    }

    /// <summary>
    /// 获得当前走的段落和段落内的比列
    /// </summary>
    protected float GetCurSegRatio(out int segidx)
    {
        // Returns a distance ratio, not a time ratio. The distance covered (head speed·t + ½·a·t²)
        // is divided by seg.Length and clamped to [0,1]. Example: head speed 4, acceleration 0, t
        // 0.5 s and length 10 give 0.2. segidx is -1 when there is no path or segment.
        if (mBezier == null || mBezier.GetPointNum() <= 0)
        {
            segidx = -1;
            return 0.0f;
        }

        int curseg = -1;
        float ratio = 0.0f;
        float segLength = 0.0f;
        float delTime = 0.0f;
        if (this.Walking || this.Paused)
        {
            if (this.Forward)
            {
                delTime = (this.TimeCnt - this.mPasSegTime) * 0.001f;
            }
            else
            {
                // A backward walk measures from the other end: the segment duration minus the time
                // already spent in it. Example: a 2000 ms segment with 500 ms spent gives 1.5 s.
                delTime = (this.mCurSegTime - (this.TimeCnt - this.mPasSegTime)) * 0.001f;
            }

            UEBezierSeg seg = mBezier.GetSegment(mCurSeg);
            if (seg == null)
            {
                segidx = -1;
                return 0.0f;
            }

            segLength = seg.GetHeadSpeed() * delTime + 0.5f * seg.Acceleration * delTime * delTime;
            ratio = segLength / seg.Length;
            UEMathUtil.Clamp(ref ratio, 0.0f, 1.0f);
            curseg = this.mCurSeg;
        }
        else if (this.mForwardStop)
        {
            ratio = 1.0f;
            curseg = mBezier.GetSegNum() - 1;
        }
        else
        {
            ratio = 1.0f;
            curseg = 0;
        }
        segidx = curseg;
        return ratio;
    }

    /// <summary>
    /// 获得当前时间的朝向
    /// </summary>
    public Vector3 GetMoveDir()
    {
        if (this.Walking == false || mBezier == null)
            return Vector3.forward;

        if (mBezier.GetSegNum() <= 0)
            return Vector3.forward;

        // Uses the same sample search as GetPos but returns only the unit chord direction. If no
        // pair matches it falls back to Vector3.forward, whereas GetDir uses the tail point.
        float now = 0.001f * (this.TimeCnt - this.mPasSegTime);

        UEBezierSeg seg = mBezier.GetSegment(mCurSeg);
        if (seg == null || seg.LstSamples.Count <= 0)
            return Vector3.forward;

        for (int i = 0; i < seg.LstSamples.Count - 1; ++i)
        {
            int idx = i;
            UEBezierSample sample = seg.LstSamples[idx];
            UEBezierSample nextSample = seg.LstSamples[idx + 1];
            if (now > nextSample.Time)
            {
                continue;
            }

            float deltime = now - sample.Time;
            Vector3 dir = (nextSample.Pos - sample.Pos);
            dir.Normalize();
            return dir;
        }

        return Vector3.forward;
    }

    // 得到移动的方向和曲线上的速度
    public bool GetMoveDirSpeed(out Vector3 dir, out float curspd, out float deltaspd)
    {
        if (this.Walking == false || mBezier == null)
        {
            dir = Vector3.forward;
            curspd = 0.0f;
            deltaspd = 0.0f;
            return false;
        }

        if (mBezier.GetSegNum() <= 0)
        {
            dir = Vector3.forward;
            curspd = 0.0f;
            deltaspd = 0.0f;
            return false;
        }

        float now = 0.001f * (this.TimeCnt - this.mPasSegTime);

        UEBezierSeg seg = mBezier.GetSegment(mCurSeg);
        if (seg == null || seg.LstSamples.Count <= 0)
        {
            dir = Vector3.forward;
            curspd = 0.0f;
            deltaspd = 0.0f;
            return false;
        }

        for (int i = 0; i < seg.LstSamples.Count - 1; ++i)
        {
            int idx = i;
            UEBezierSample sample = seg.LstSamples[idx];
            UEBezierSample nextSample = seg.LstSamples[idx + 1];
            if (now > nextSample.Time)
            {
                continue;
            }

            // curspd is the earlier sample's speed plus acceleration times the time past that
            // sample. deltaspd is the raw speed difference between the two samples, not scaled by
            // time. The method returns false with zeroed outputs when not walking or when no pair
            // matches.
            float deltime = now - sample.Time;
            dir = (nextSample.Pos - sample.Pos);
            dir.Normalize();
            deltaspd = nextSample.Speed - sample.Speed;
            curspd = sample.Speed + seg.Acceleration * deltime;
            return true;
        }

        dir = Vector3.forward;
        curspd = 0.0f;
        deltaspd = 0.0f;
        return false;
    }
}
