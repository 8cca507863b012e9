// Replaces EasyTouch's Gesture: what a touch event reports (finger, positions, time).
using UnityEngine;

public class Gesture
{
    public int fingerIndex;
    public int touchCount;
    public Vector2 startPosition;
    public Vector2 position;
    public Vector2 deltaPosition;
    public float actionTime;
    public float deltaTime;
    public GameObject pickObject;
}
