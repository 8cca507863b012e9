/*
 * Moves the target around a closed path through Vertexes, one edge at a time, wrapping from the
 * last vertex back to the first.
 */
using System;
using UnityEngine;

public class MoveAlongPolygon : MoveAlongBase
{
    //顶点
    public Vector3[] Vertexes;

    //局部坐标所使用的速度系数，由于和世界坐标系数不一致，故进行调整
    private const float LOCAL_SPEED_RATIO = 350.0f;
    //当前处于的顶点
    private int mIndex = 0;

    override protected void Start()
    {
        base.Start();
        mIndex = 0;
    }

    /// <summary>
    /// Copies the elements into a new array, so later changes to the caller's array do not alter
    /// the path.
    /// </summary>
    public void InitVertexes(Vector3[] vertexes)
    {
        Vertexes = new Vector3[vertexes.Length];
        for (int i = 0; i < Vertexes.Length; ++i)
        {
            Vertexes[i] = vertexes[i];
        }
    }

    /// <summary>
    /// Only moves the target onto the first vertex; mIndex is left as it is.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        if (Vertexes != null && Vertexes.Length > 0)
        {
            SetPosition(Vertexes[0]);
        }
    }

    /// <summary>
    /// After a step along the current edge, any overshoot is snapped onto the destination vertex
    /// and the edge index advances; leftover distance is dropped. With edge length 10, 4 covered
    /// and a step of 7: 121 &gt; 100 in squared terms, so the target lands on the vertex.
    /// </summary>
    protected override void ApplyDelta(float delta)
    {
        if(Vertexes == null || Vertexes.Length <= 0)
        {
            return;
        }
        Vector3 deltaPos = GetMoveDir() * delta * GetSpeed();
        SetPosition(GetPosition() + deltaPos);

        if (Vector3.SqrMagnitude(GetPosition() - GetStartPos()) > Vector3.SqrMagnitude(GetDestPos() - GetStartPos()))
        {
            SetPosition(GetDestPos());
            mIndex = GetNextIndex();
        }
    }

    private Vector3 GetMoveDir()
    {
        return Vector3.Normalize(GetDestPos() - GetStartPos());
    }

    private Vector3 GetStartPos()
    {
        if (mIndex >= 0 && mIndex < Vertexes.Length)
        {
            return Vertexes[mIndex];
        }
        return Vector3.zero;
    }

    private Vector3 GetDestPos()
    {
        if (GetNextIndex() >= 0)
        {
            return Vertexes[GetNextIndex()];
        }
        return Vector3.zero;
    }

    private int GetNextIndex()
    {
        if (Vertexes == null || Vertexes.Length <= 0)
        {
            return -1;
        }
        return (mIndex + 1) % Vertexes.Length;
    }

    /// <summary>
    /// In local mode Speed is multiplied by LOCAL_SPEED_RATIO, so Speed 1 moves 350 local units per
    /// second.
    /// </summary>
    public override float GetSpeed()
    {
        if (IsLocal)
        {
            return Speed * LOCAL_SPEED_RATIO;
        }
        return Speed;
    }

    /// <summary>
    /// Without vertexes it logs an error and leaves the mover stopped.
    /// </summary>
    public override void StartMove()
    {
        if (Vertexes == null || Vertexes.Length <= 0)
        {
            BelraVex.UELogMan.LogError("Vertexes == null || Vertexes.Length <= 0", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        base.StartMove();
    }
}
