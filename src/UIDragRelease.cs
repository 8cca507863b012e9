using System;
using UnityEngine;

/// <summary>
/// Reports the direction of a drag when it is released (NGUI OnPress/OnDrag messages), once the
/// drag went past MIN_DISTANCE.
/// </summary>
public class UIDragRelease : MonoBehaviour
{
    public enum Direction
    {
        Left = 0,
        Right = 1,
        Up = 2,
        Down = 3,
    }

    public const float MIN_DISTANCE = 50f;

    public Action<Direction> _callback;

    private Vector2 mTotalDelta = Vector2.zero;

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            mTotalDelta = Vector2.zero;
            return;
        }
        if (mTotalDelta.magnitude < MIN_DISTANCE || _callback == null)
        {
            return;
        }
        Direction dir;
        if (Mathf.Abs(mTotalDelta.x) >= Mathf.Abs(mTotalDelta.y))
        {
            dir = mTotalDelta.x < 0f ? Direction.Left : Direction.Right;
        }
        else
        {
            dir = mTotalDelta.y < 0f ? Direction.Down : Direction.Up;
        }
        _callback(dir);
    }

    private void OnDrag(Vector2 delta)
    {
        mTotalDelta += delta;
    }
}
