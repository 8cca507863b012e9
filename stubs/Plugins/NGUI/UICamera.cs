// Replaces NGUI's UICamera: the event camera; Notify hands NGUI messages (OnClick, OnPress ...) to an object's components.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum EventType
    {
        World_3D,
        UI_3D,
        World_2D,
        UI_2D,
    }

    /// <summary>
    /// State of the touch (or mouse) that the current event comes from.
    /// </summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject pressed;
        public GameObject current;
        public float clickTime;
    }

    public static List<UICamera> list = new List<UICamera>();

    public static Camera currentCamera;
    public static UICamera current;
    public static MouseOrTouch currentTouch;
    public static RaycastHit lastHit;
    public static Vector3 lastWorldPosition = Vector3.zero;
    public static GameObject hoveredObject;

    public EventType eventType = EventType.UI_3D;
    public int eventReceiverMask = -1;
    public bool allowMultiTouch = true;
    public bool autoHideCursor = true;
    public bool useMouse = true;
    public bool useTouch = true;

    private static GameObject mSelected;
    private static int mNotifying = 0;

    private Camera mCam;

    public Camera cachedCamera
    {
        get
        {
            if (mCam == null)
            {
                mCam = GetComponent<Camera>();
            }
            return mCam;
        }
    }

    /// <summary>
    /// The selected object; changing it sends OnSelect(false) to the old one and OnSelect(true) to the new one.
    /// </summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value)
            {
                return;
            }
            GameObject old = mSelected;
            mSelected = value;
            if (old != null)
            {
                Notify(old, "OnSelect", false);
            }
            if (mSelected != null)
            {
                Notify(mSelected, "OnSelect", true);
            }
        }
    }

    /// <summary>
    /// Sends the message to every component of an active object.
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        // Guards against messages that keep sending each other.
        if (mNotifying > 10)
        {
            return;
        }
        if (go != null && go.activeInHierarchy)
        {
            ++mNotifying;
            try
            {
                go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
            }
            finally
            {
                --mNotifying;
            }
        }
    }

    void OnEnable()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
        }
        if (currentCamera == null)
        {
            currentCamera = cachedCamera;
        }
        if (current == null)
        {
            current = this;
        }
    }

    void OnDisable()
    {
        list.Remove(this);
        if (current == this)
        {
            current = list.Count > 0 ? list[0] : null;
        }
    }
}
