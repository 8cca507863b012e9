// Replaces EasyTouch: the touch, tap, swipe, drag and joystick events the game listens to. Gestures come only from
// touch input, and this host has none (the player clicks through NGUI), so no event is raised.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void TouchDownHandler(Gesture gesture);
    public delegate void TouchUpHandler(Gesture gesture);
    public delegate void SimpleTapHandler(Gesture gesture);
    public delegate void DoubleTapHandler(Gesture gesture);
    public delegate void SwipeStartHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);
    public delegate void DragStartHandler(Gesture gesture);
    public delegate void DragHandler(Gesture gesture);
    public delegate void DragEndHandler(Gesture gesture);

    public static event TouchStartHandler On_TouchStart;
    public static event TouchDownHandler On_TouchDown;
    public static event TouchUpHandler On_TouchUp;
    public static event SimpleTapHandler On_SimpleTap;
    public static event DoubleTapHandler On_DoubleTap;
    public static event SwipeStartHandler On_SwipeStart;
    public static event SwipeHandler On_Swipe;
    public static event SwipeEndHandler On_SwipeEnd;
    public static event DragStartHandler On_DragStart;
    public static event DragHandler On_Drag;
    public static event DragEndHandler On_DragEnd;
    public static event TouchStartHandler On_JoystickTouchStart;
    public static event TouchDownHandler On_JoystickTouchDown;
    public static event TouchUpHandler On_JoystickTouchUp;
    public static event SimpleTapHandler On_JoystickSimpleTap;
    public static event DoubleTapHandler On_JoystickDoubleTap;

    public static EasyTouch instance;

    public bool enable2FingersGesture = true;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Where the finger is: the host has no touch screen or pointer, so no finger is ever down.
    /// </summary>
    public static Vector2 GetFingerPosition(int fingerIndex)
    {
        return Vector2.zero;
    }
}
