// Replaces NGUI's UIAnchor: keeps an object at a side of its container widget or of the camera's screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    /// <summary>
    /// What the game anchors to: the whole screen or the container widget.
    /// </summary>
    public enum AdaptType
    {
        None,
        Screen,
    }

    public Camera uiCamera = null;
    public GameObject container = null;
    public Side side = Side.Center;
    public AdaptType Adapt_Type = AdaptType.None;
    public bool runOnlyOnce = true;
    public Vector2 relativeOffset = Vector2.zero;
    public Vector2 pixelOffset = Vector2.zero;

    private bool mStarted = false;

    void Start()
    {
        mStarted = true;
        Update();
    }

    void Update()
    {
        if (!mStarted)
        {
            return;
        }
        UIWidget widget = container != null && Adapt_Type != AdaptType.Screen ? container.GetComponent<UIWidget>() : null;
        Vector2 rel = SideOffset(side) + relativeOffset;
        Vector3 target;
        if (widget != null)
        {
            Vector3[] c = widget.worldCorners;
            target = new Vector3(Mathf.Lerp(c[0].x, c[2].x, rel.x), Mathf.Lerp(c[0].y, c[2].y, rel.y), transform.position.z);
        }
        else if (uiCamera != null)
        {
            Vector3 screen = new Vector3(Screen.width * rel.x + pixelOffset.x, Screen.height * rel.y + pixelOffset.y, 0f);
            target = uiCamera.ScreenToWorldPoint(screen);
            target.z = transform.position.z;
        }
        else
        {
            // With no container widget and no uiCamera, the object is not moved and Update keeps
            // returning here. NGUI's UIAnchor instead looks up a camera for the object's layer
            // when it starts.
            return;
        }
        if (transform.position != target)
        {
            transform.position = target;
        }
        if (runOnlyOnce)
        {
            enabled = false;
        }
    }

    // Position of the side within the area, 0..1 from left and from bottom.
    private static Vector2 SideOffset(Side s)
    {
        switch (s)
        {
            case Side.BottomLeft: return new Vector2(0f, 0f);
            case Side.Left: return new Vector2(0f, 0.5f);
            case Side.TopLeft: return new Vector2(0f, 1f);
            case Side.Top: return new Vector2(0.5f, 1f);
            case Side.TopRight: return new Vector2(1f, 1f);
            case Side.Right: return new Vector2(1f, 0.5f);
            case Side.BottomRight: return new Vector2(1f, 0f);
            case Side.Bottom: return new Vector2(0.5f, 0f);
            default: return new Vector2(0.5f, 0.5f);
        }
    }
}
