/*
 * Implements an on-screen virtual joystick that turns EasyTouch joystick gestures into static
 * events carrying a DlgJoystickParam. OnEnable subscribes to the gestures; OnDisable unsubscribes
 * and resets. Start reads the follow setting, and CacheValue converts the UI reference transforms
 * into a world-space radius, a start threshold and movement bounds, recomputed whenever anchors
 * update. A touch start claims a single finger index, and later touch-down and tap gestures from
 * that finger update the clamped direction until touch-up resets it. In dynamic mode, the whole
 * joystick jumps to the touch point and is dragged along when the finger leaves the radius.
 */
using UnityEngine;

//负责传递更新消息
public class DlgJoystickParam
{
    //摇杆名称
    public string joystickName;

    //摇杆方向
    public Vector2 joystickAxis;

    //摇杆对象
    public DlgJoystick joystick;

    //将摇杆方向转换为角度，顺序为上右下左，inDegree为角度制，false为弧度制
    public float Axis2Angle(bool inDegree = true)
    {
        // The arguments are swapped so that 0 points up and angles grow clockwise. Up (0,1) gives
        // 0, right (1,0) gives 90, down (0,-1) gives 180 and left (-1,0) gives -90.
        float angle = Mathf.Atan2(joystickAxis.x, joystickAxis.y);
        if (inDegree)
        {
            return angle * Mathf.Rad2Deg;
        }
        return angle;
    }
}

public class DlgJoystick : DlgPanel
{
    /// <summary>
    /// 摇杆移动开始事件，传递了摇杆方向（因为动态摇杆原因，会最先触发一次）
    /// </summary>
    public delegate void JoystickMoveStartHandler(DlgJoystickParam move);
    /// <summary>
    /// The events are static, so subscribers receive them from every DlgJoystick instance and can
    /// tell the sources apart by joystickName or joystick.
    /// </summary>
    public static event JoystickMoveStartHandler On_JoystickMoveStart;
    
    /// <summary>
    /// 摇杆移动更新事件，传递了摇杆方向
    /// </summary>
    public delegate void JoystickMoveHandler(DlgJoystickParam move);
    public static event JoystickMoveHandler On_JoystickMove;
    
    /// <summary>
    /// 摇杆移动结束事件，传递了摇杆方向
    /// </summary>
    public delegate void JoystickMoveEndHandler(DlgJoystickParam move);
    public static event JoystickMoveEndHandler On_JoystickMoveEnd;
    
    /// <summary>
    /// 摇杆点击事件，传递了摇杆方向
    /// </summary>
    public delegate void JoystickTapHandler(DlgJoystickParam move);
    public static event JoystickTapHandler On_JoystickTap;
    
    /// <summary>
    /// 摇杆双击事件，传递了摇杆方向
    /// </summary>
    public delegate void JoystickDoubleTapHandler(DlgJoystickParam move);
    public static event JoystickDoubleTapHandler On_JoystickDoubleTap;

    /// <summary>
    /// Selects which static event CreateEvent raises.
    /// </summary>
    private enum MessageName
    {
        On_JoystickMoveStart,
        On_JoystickMove,
        On_JoystickMoveEnd,
        On_JoystickTap,
        On_JoystickDoubleTap,
    }    
    public bool _hideBackgroundOnTouchEnd = true; // 需要隐藏摇杆背景
    public float _hideAlpha; // 隐藏的摇杆背景alpha值
    public float _showAlpha = 0.2f;//显示的摇杆背景alpha值
    public float _hideTime = 1.0f; // 隐藏显示的时间

    public UISprite _bg; // 摇杆背景
    public Transform _center; // 摇杆背景中心
    public Transform _button; // 摇杆按钮
    public Transform _border; // 摇杆边界
    public Transform _beginMove; // 开始移动后的边界
    public Transform _dynamicTouchArea; // 动态摇杆的有效触摸区域参考点
    public Transform _maxEdge; // 摇杆按钮的最远距离，算法用的point (half of _center.size.x + half of _button.size.x)
    public Transform TouchMoveMaxPoint;//摇杆整体的主可移动边界的最大值
    public Transform TouchMoveMinPoint;//摇杆整体的主可移动边界的最小值
    /// <summary>
    /// The button's offset from the center is clamped to this length.
    /// </summary>
    private float mR; // 摇杆边界二维半径，等于_center移动到->_border边界的距离
    /// <summary>
    /// Stored squared so that touch tests can compare sqrMagnitude without a square root.
    /// </summary>
    private float mSqrR; // 摇杆有效范围精度优化_R的平方值
    /// <summary>
    /// Touches closer to the center than this squared distance are not treated as moves, so they
    /// raise no move events and can count as taps.
    /// </summary>
    private float mSqrBeginMoveDist; // 摇杆可开始移动的距离平方
    private bool mIsDynamicJoystick = true; //摇杆是否为动态可随手移动
    private Vector3 mJoystickInitPos; //摇杆中心节点初始位置值
    /// <summary>
    /// In dynamic mode, a touch start is accepted only strictly below and to the left of this
    /// point.
    /// </summary>
    private Vector3 mDynamicStartMaxPos; //摇杆动态可响应区域的极限值
    
    /// <summary>
    /// -1 means no finger owns the joystick. The value is copied to
    /// EasyTouchInput.JoystickFingerIndex on touch down and cleared on reset.
    /// </summary>
    private int mJoystickFingerIndex = -1; // 手指触摸的id
    public int JoystickFingerIndex
    {
        get { return mJoystickFingerIndex; }
        set { mJoystickFingerIndex = value; }
    }
    private Vector3 mMinPointScreen;
    private Vector3 mMaxPointScreen;
    private Vector3 mMinPoint;
    private Vector3 mMaxPoint;

    private Vector2 mJoystickRealDir = Vector2.zero; // 摇杆按钮移动的方向值
    /// <summary>
    /// Set in Start; ResetJoystick does nothing before that point.
    /// </summary>
    private bool mIsStrated = false;
    private bool mIsEnable = true;
    public bool showDebugLine = false;

    public void SetEnable(bool isEnable)
    {
        mIsEnable = isEnable;
    }
    /// <summary>
    /// Every gesture handler except touch-up checks this, so a touch-up still resets while the
    /// joystick is disabled or hidden.
    /// </summary>
    public override bool IsEnable()
    {
        return mIsEnable && IsShow();
    }
    protected override void Start()
    {
        base.Start();
        UEConfig config = UEGlobal.GetConfig();
        if (config != null)
        {
            SetDynamicJoystic(config.GameSet.joyStickFollow);
        }
        mIsStrated = true;
        mIsEnable = true;
        
        CacheValue();
    }
    private void CacheValue()
    {
        // Nothing is cached unless all seven listed transforms are assigned; otherwise the radius,
        // threshold and bounds keep their previous values.
        if (_center != null && _button != null && _maxEdge != null && _border != null && _beginMove != null && TouchMoveMaxPoint != null&& TouchMoveMinPoint != null)
        {
            mMinPointScreen = GetWorldPos(Vector2.zero);//屏幕左下角世界坐标位置
            mMaxPointScreen = GetWorldPos(new Vector2(Screen.width,Screen.height));//屏幕右上角世界坐标位置
            // Shrinking the screen rectangle by this offset on each side keeps the center far
            // enough inside. For example, a world x range of -2..2 with an offset of 0.3 limits
            // the center x to -1.7..1.7.
            float offset = Vector3.Distance(_center.position, _maxEdge.position);//按键中心点与可触偏移位置，因按键是结点移动，故需偏移判断
            //计算摇杆允许的最大移动边界结果
            mMinPoint = mMinPointScreen + new Vector3(offset,offset,0);
            mMaxPoint = mMaxPointScreen - new Vector3(offset,offset,0);
            //在不超出屏幕的情况下，若按UI自定义的最大最小边界不同于屏幕，则进一步约束摇杆的边界
            if (TouchMoveMinPoint.position.x > mMinPoint.x)
            {
                mMinPoint.x = TouchMoveMinPoint.position.x;
            }
            if (TouchMoveMinPoint.position.y > mMinPoint.y)
            {
                mMinPoint.y = TouchMoveMinPoint.position.y;
            }
            if (TouchMoveMaxPoint.position.x < mMaxPoint.x)
            {
                mMaxPoint.x = TouchMoveMaxPoint.position.x;
            }
            if (TouchMoveMaxPoint.position.y < mMaxPoint.y)
            {
                mMaxPoint.y = TouchMoveMaxPoint.position.y;
            }

            mR = Vector3.Distance(_center.position, _border.position);
            mSqrR = mR * mR;
            mSqrBeginMoveDist = GetSqrDistance(_center.position, _beginMove.position);
            mJoystickInitPos = _center.position;
            mDynamicStartMaxPos = _dynamicTouchArea.transform.position;
            // The background starts hidden whenever it is set to hide on touch end.
            if (_hideBackgroundOnTouchEnd)
            {
                ShowBackground(false);
            }
        }   
    }

    /// <summary>
    /// Sets the dynamic joystic.
    /// </summary>
    public void SetDynamicJoystic(bool isDynamic)
    {
        mIsDynamicJoystick = isDynamic;
    }

    /// <summary>
    /// Determines whether this instance is dynamic joystic.
    /// </summary>
    public bool IsDynamicJoystic()
    {
        return mIsDynamicJoystick;
    }

    /// <summary>
    /// 更新摇杆方向参数
    /// </summary>
    public void UpdateJoystickAxis(Vector2 touchOrMousePos)
    {
        if (_center != null && _button != null)
        {
            // 转成世界坐标
            Vector3 worldPos = GetWorldPos(touchOrMousePos);

            // 与中心点的方向距离
            Vector3 dir = worldPos - _center.position;
            float sqrDist = dir.sqrMagnitude;

            // 算法：根据处理，始终保持按钮在边界内，而且方向始终指向中心点；特殊情况：动态摇杆重定位
            if (sqrDist > mSqrR && mIsDynamicJoystick)
            {
                Vector3 btnPos = worldPos - _button.position;

                SetCenterPos(_center.position + btnPos);
                dir = worldPos - _center.position;
            }

            // The length is capped at mR. For example, with mR 1 and dir (3,4), magnitude 5
            // becomes (0.6,0.8); a zero dir stays zero.
            mJoystickRealDir = dir.normalized * Mathf.Min(dir.magnitude, mR);

            UpdateJoystickUI();
        }
    }

    /// <summary>
    /// Clamps x and y separately to the cached bounds and leaves z unchanged.
    /// </summary>
    public Vector3 RestrictCenterInScreen(Vector3 pos)
    {
        Vector3 newPos = pos;
        newPos.x = Mathf.Max(newPos.x, mMinPoint.x);
        newPos.x = Mathf.Min(newPos.x, mMaxPoint.x);
        newPos.y = Mathf.Max(newPos.y, mMinPoint.y);
        newPos.y = Mathf.Min(newPos.y, mMaxPoint.y);
        return newPos;
    }

    /// <summary>
    /// Sets the center pos.
    /// </summary>
    private void SetCenterPos(Vector3 pos)
    {
        if (_center != null)
        {
            _center.position = RestrictCenterInScreen(pos);
        }
    }

    /// <summary>
    /// 是否能正常移动摇杆(useInitPos不考虑动态摇杆的情况)
    /// </summary>
    /// <returns><c>true</c>, if can move was ised, <c>false</c> otherwise.</returns>
    public bool CanMove(Vector2 touchOrMousePos, bool useInitPos = false)
    {
        if (_center == null)
        {
            return false;
        }

        // 转成世界坐标
        Vector3 worldPos = GetWorldPos(touchOrMousePos);

        Vector3 dir = worldPos - (useInitPos ? mJoystickInitPos : _center.position);
        float sqrDist = dir.sqrMagnitude;

        // 算法：使用自定义边界，控制只能正常移动
        if (sqrDist < mSqrBeginMoveDist)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 重置摇杆参数
    /// </summary>
    public void ResetJoystick()
    {
        if (!mIsStrated)
        {
            return;
        }

        // The order is: zero the direction, return the center, redraw the button, release the
        // finger here and in EasyTouchInput, then raise MoveEnd.
        mJoystickRealDir = Vector2.zero;
        SetCenterPos(mJoystickInitPos);
        UpdateJoystickUI();
        mJoystickFingerIndex = -1;

        EasyTouchInput.JoystickFingerIndex = -1; // 重置游戏摇杆值
        CreateEvent(MessageName.On_JoystickMoveEnd);
    }

    /// <summary>
    /// Updates the joystick ui.
    /// </summary>
    private void UpdateJoystickUI()
    {
        if (_button != null && _center != null)
        {
            _button.position = _center.position + (Vector3)mJoystickRealDir;
        }
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    protected override void OnEnable()
    {
        // These subscriptions are paired with the removals in OnDisable, so a disabled joystick
        // receives no gestures.
        EasyTouch.On_JoystickTouchStart += On_TouchStart;
        EasyTouch.On_JoystickTouchUp += On_TouchUp;
        EasyTouch.On_JoystickTouchDown += On_TouchDown;
        EasyTouch.On_JoystickSimpleTap += On_SimpleTap;
        EasyTouch.On_JoystickDoubleTap += On_DoubleTap;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    protected override void OnDisable()
    {
        EasyTouch.On_JoystickTouchStart -= On_TouchStart;
        EasyTouch.On_JoystickTouchUp -= On_TouchUp;
        EasyTouch.On_JoystickTouchDown -= On_TouchDown;
        EasyTouch.On_JoystickSimpleTap -= On_SimpleTap;
        EasyTouch.On_JoystickDoubleTap -= On_DoubleTap;

        // 隐藏对话框还原下摇杆，防止有隐藏还留有摇杆参数的问题
        ResetJoystick();
    }

    /// <summary>
    /// Raises the touch start event.
    /// </summary>
    private void On_TouchStart(Gesture gesture)
    {
        if (!IsEnable())
        {
            return;
        }

        // 只有尚无手指控制摇杆时才触发
        if (mJoystickFingerIndex < 0)
        {
            if (mIsDynamicJoystick)
            {
                // 只有在响应的区域内才触动
                if (IsTouchOnDynamicJoystickArea(gesture.position))
                {
                    mJoystickFingerIndex = gesture.fingerIndex;

                    //只有当移动超过一定范围后才给与触发
                    if (CanMove(gesture.position, false))
                    {
                        CreateEvent(MessageName.On_JoystickMoveStart);
                    }

                    // 设置摇杆总体位置
                    SetCenterPos(GetWorldPos(gesture.position));

                    UpdateJoystickAxis(gesture.position);
                    if (_hideBackgroundOnTouchEnd)
                    {
                        ShowBackground(true);
                    }
                }
            }
            else
            {
                // 只有在响应的区域内才触动
                if (IsTouchOnJoystickArea(gesture.position))
                {
                    mJoystickFingerIndex = gesture.fingerIndex;

                    if (CanMove(gesture.position))
                    {
                        CreateEvent(MessageName.On_JoystickMoveStart);
                    }

                    UpdateJoystickAxis(gesture.position);
                    if (_hideBackgroundOnTouchEnd)
                    {
                        ShowBackground(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Raises the simple tap event.
    /// </summary>
    private void On_SimpleTap(Gesture gesture)
    {
        if (!IsEnable())
        {
            return;
        }

        if (gesture.fingerIndex == mJoystickFingerIndex)
        {
            // A tap from the owning finger raises Tap only when it stays within the start
            // threshold of the initial center.
            if (!CanMove(gesture.position, true))
            {
                CreateEvent(MessageName.On_JoystickTap);
            }

            UpdateJoystickAxis(gesture.position);
        }
    }

    /// <summary>
    /// Raises the double tap event.
    /// </summary>
    private void On_DoubleTap(Gesture gesture)
    {
        if (!IsEnable())
        {
            return;
        }
    }

    /// <summary>
    /// Raises the touch down event.
    /// </summary>
    private void On_TouchDown(Gesture gesture)
    {
        if (!IsEnable())
        {
            return;
        }

        if (gesture.fingerIndex == mJoystickFingerIndex)
        {
            // Publishes the owning finger to EasyTouchInput while the joystick is held.
            EasyTouchInput.JoystickFingerIndex = mJoystickFingerIndex;

            // The axis is updated before the event so that Move carries the new direction.
            UpdateJoystickAxis(gesture.position);
            if (CanMove(gesture.position))
            {
                CreateEvent(MessageName.On_JoystickMove);
            }
        }
    }

    /// <summary>
    /// Raises the touch up event.
    /// </summary>
    private void On_TouchUp(Gesture gesture)
    {
        if (gesture.fingerIndex == mJoystickFingerIndex)
        {
            ResetJoystick();
        }
    }

    /// <summary>
    /// Creates the event.
    /// </summary>
    private void CreateEvent(MessageName message)
    {
        // Each event gets a new parameter object holding the current clamped direction.
        DlgJoystickParam move = new DlgJoystickParam();
        move.joystickName = gameObject.name;
        move.joystickAxis = mJoystickRealDir;
        move.joystick = this;

        switch (message)
        {
            case MessageName.On_JoystickMoveStart:
                if (On_JoystickMoveStart != null)
                {
                    On_JoystickMoveStart(move);
                }
                break;
            case MessageName.On_JoystickMove:
                if (On_JoystickMove != null)
                {
                    On_JoystickMove(move);
                }
                break;
            case MessageName.On_JoystickMoveEnd:
                if (On_JoystickMoveEnd != null)
                {
                    On_JoystickMoveEnd(move);
                    // The background fades out only when MoveEnd has a subscriber, and it fades
                    // instantly, without the tween.
                    if (_hideBackgroundOnTouchEnd)
                    {
                        ShowBackground(false, false);
                    }
                }
                break;
            case MessageName.On_JoystickTap:
                if (On_JoystickTap != null)
                {
                    On_JoystickTap(move);
                }
                break;
            case MessageName.On_JoystickDoubleTap:
                if (On_JoystickDoubleTap != null)
                {
                    On_JoystickDoubleTap(move);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 获取世界坐标
    /// </summary>
    private Vector3 GetWorldPos(Vector2 touchOrMousePos)
    {
        // Without a 2D camera, every position maps to the origin.
        if (DlgRoot.Instance.Camera2D == null)
        {
            return Vector3.zero;
        }

        return DlgRoot.Instance.Camera2D.ScreenToWorldPoint(touchOrMousePos);
    }

    /// <summary>
    /// 检测触摸范围内是否有摇杆控件
    /// </summary>
    private bool IsTouchOnJoystickArea(Vector2 touchOrMousePos)
    {
        if (_center == null)
        {
            return false;
        }

        // 转成世界坐标
        Vector3 worldPos = GetWorldPos(touchOrMousePos);

        return GetSqrDistance(worldPos, _center.position) <= mSqrR;
    }

    /// <summary>
    /// Gets the sqr distance.
    /// </summary>
    private float GetSqrDistance(Vector3 a, Vector3 b)
    {
        return (a - b).sqrMagnitude;
    }

    /// <summary>
    /// 是否可触动显示摇杆
    /// </summary>
    private bool IsTouchOnDynamicJoystickArea(Vector2 touchOrMousePos)
    {
        Vector3 worldPos = GetWorldPos(touchOrMousePos);
        // Both comparisons are strict, so a touch exactly on either edge is rejected.
        if (worldPos.x < mDynamicStartMaxPos.x && worldPos.y < mDynamicStartMaxPos.y)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 开启关闭摇杆幕布
    /// </summary>
    private void ShowBackground(bool isShow, bool withAnim = true)
    {
        if (!withAnim)
        {
            // The tween is disabled, and added first if missing, so it cannot overwrite the alpha
            // set directly below.
            TweenAlpha tAlpha = UEMonoTools.GetOrAddComponent<TweenAlpha>(_bg.gameObject);
            tAlpha.enabled = false;
            _bg.alpha = isShow ? _showAlpha : _hideAlpha;
        }
        else
        {
            // Restarts the tween from the current alpha toward the target alpha over _hideTime
            // with an ease-out curve.
            TweenAlpha tAlpha = UEMonoTools.GetOrAddComponent<TweenAlpha>(_bg.gameObject);
            tAlpha.method = UITweener.Method.EaseOut;
            tAlpha.from = _bg.alpha;
            tAlpha.to = isShow ? _showAlpha : _hideAlpha;
            tAlpha.duration = _hideTime;
            tAlpha.ResetToBeginning();
            tAlpha.PlayForward();
        }
    }
    protected override void OnEachAnchorUpdated()
    {
        base.OnEachAnchorUpdated();
        // Anchor updates move the reference transforms, so the world-space bounds and radii are
        // cached again.
        CacheValue();
    }
}
