using UnityEngine;

/// <summary>
/// Turns world positions into positions on a map picture, from the world positions of three of its
/// corners (left-down, right-up, left-up) and the picture's size. The picture's centre is 0,0.
/// </summary>
public class UEMapInfo
{
    private Vector3 mLD;
    private Vector3 mAxisX; // left-up to right-up: the picture's width
    private Vector3 mAxisY; // left-down to left-up: the picture's height
    private float mWidth;
    private float mHeight;

    public void init(Vector3 LD, Vector3 RU, Vector3 LU, float width, float height)
    {
        mLD = LD;
        mAxisX = RU - LU;
        mAxisY = LU - LD;
        mAxisX.y = 0f;
        mAxisY.y = 0f;
        mWidth = width;
        mHeight = height;
    }

    public Vector3 GetMapLocalPosByWorldPos(Vector3 worldPos)
    {
        Vector3 d = worldPos - mLD;
        d.y = 0f;
        float u = mAxisX.sqrMagnitude > 0f ? Vector3.Dot(d, mAxisX) / mAxisX.sqrMagnitude : 0f;
        float v = mAxisY.sqrMagnitude > 0f ? Vector3.Dot(d, mAxisY) / mAxisY.sqrMagnitude : 0f;
        return new Vector3((u - 0.5f) * mWidth, (v - 0.5f) * mHeight, 0f);
    }
}
