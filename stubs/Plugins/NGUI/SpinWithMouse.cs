// Replacement for NGUI's SpinWithMouse: dragging the object turns its target (or itself) about the Y axis.
using UnityEngine;

public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        Transform spun = target != null ? target : transform;
        spun.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * spun.localRotation;
    }
}
