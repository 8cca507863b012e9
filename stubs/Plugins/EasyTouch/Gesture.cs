// Replaces EasyTouch's Gesture: what a touch event reports (finger and positions).
using UnityEngine;

public class Gesture
{
    public int fingerIndex;
    public Vector2 startPosition;
    public Vector2 position;
}
