using UnityEngine;

/// <summary>
/// A button on NGUI's events (OnClick / OnPress messages that UICamera sends to the collider's
/// object): click, press down/up, long press and keep-press callbacks, enable and gray state,
/// click lock, red point and effect nodes.
/// </summary>
public class DlgButton : DlgObject
{
    public delegate void ButtonDelegate();
    public delegate void PressUpDelegate(bool isOnBtn);
    public delegate void ClickLockDelegate(object data);

    /// <summary>
    /// Look of a locked button; the value comes from the unlock config.
    /// </summary>
    public enum LockType
    {
        Normal = 0,
        Gray = 1,
        Hide = 2,
    }

    /// <summary>
    /// Kinds of red point; a larger value takes priority when several apply to one button.
    /// </summary>
    public enum RedPointType
    {
        Yellow = 0,
        New = 1,
        TimeLimit = 2,
        Red = 3,
        Warning = 4,
    }

    /// <summary>
    /// Seconds a press must last before it counts as a long press.
    /// </summary>
    public const float LONG_PRESS_TIME = 0.5f;
    /// <summary>
    /// Seconds between two keep-press ticks once the first long-press delay has passed.
    /// </summary>
    public const float KEEP_PRESS_INTERVAL = 0.1f;

    public GameObject _redPointNode;
    public GameObject _effectNode;
    public GameObject _surroundEffect;
    public GameObject _lockNode;

    /// <summary>
    /// Tick even while the button is hidden.
    /// </summary>
    public bool mIsAlwaysTick = false;

    protected ButtonDelegate mOnClick;
    protected ButtonDelegate mOnPressDown;
    protected ButtonDelegate mOnPressUp;
    protected PressUpDelegate mOnPressUpOnBtn;
    protected ButtonDelegate mOnLongPress;
    protected ButtonDelegate mOnKeepPressTick;
    protected ClickLockDelegate mOnClickLock;
    protected object mClickLockData;

    protected bool mIsEnable = true;
    protected bool mIsLocked = false;
    protected LockType mLockType = LockType.Normal;
    protected RedPointType mRedPointType = RedPointType.Red;
    protected bool mRedPointShow = false;

    protected bool mIsPressed = false;
    protected bool mLongPressed = false;
    protected float mPressTime = 0f;
    protected float mNextKeepTick = 0f;

    /// <summary>
    /// NGUI sends clicks and presses only to objects with a collider; a button without one gets
    /// a box.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (GetComponent<Collider>() == null)
        {
            gameObject.AddComponent<BoxCollider>();
        }
    }

    public void SetOnClickCallback(ButtonDelegate callback)
    {
        mOnClick = callback;
    }

    public void SetOnPressDownCallback(ButtonDelegate callback)
    {
        mOnPressDown = callback;
    }

    public void SetOnPressUpCallback(ButtonDelegate callback)
    {
        mOnPressUp = callback;
    }

    /// <summary>
    /// The callback learns whether the press was released over the button.
    /// </summary>
    public void SetOnPressUpCallback(PressUpDelegate callback)
    {
        mOnPressUpOnBtn = callback;
    }

    public void SetOnLongPressCallback(ButtonDelegate callback)
    {
        mOnLongPress = callback;
    }

    /// <summary>
    /// Called repeatedly while the button is held, from LONG_PRESS_TIME after the press on.
    /// </summary>
    public void SetKeepPressTickCallback(ButtonDelegate callback)
    {
        mOnKeepPressTick = callback;
    }

    /// <summary>
    /// Called with data instead of the click callback while the button is locked.
    /// </summary>
    public void SetOnClickLockCallback(ClickLockDelegate callback, object data)
    {
        mOnClickLock = callback;
        mClickLockData = data;
    }

    /// <summary>
    /// A disabled button ignores clicks and presses; with changeGray it is grayed while disabled.
    /// </summary>
    public void SetEnable(bool isEnable = true, bool changeGray = false)
    {
        mIsEnable = isEnable;
        if (changeGray)
        {
            SetGray(!isEnable);
        }
        if (!isEnable)
        {
            ResetPress();
        }
    }

    public override bool IsEnable()
    {
        return mIsEnable;
    }

    public void LockClick(bool isLock = true, LockType lockType = LockType.Normal)
    {
        mIsLocked = isLock;
        mLockType = lockType;
        if (_lockNode != null)
        {
            _lockNode.SetActive(isLock);
        }
        if (isLock)
        {
            if (lockType == LockType.Gray)
            {
                SetGray(true);
            }
            else if (lockType == LockType.Hide)
            {
                Hide();
            }
        }
    }

    /// <summary>
    /// Lifts the lock and undoes its look; isGray is the gray state left afterwards.
    /// </summary>
    public void UnlockClick(bool isGray)
    {
        bool wasHidden = mIsLocked && mLockType == LockType.Hide;
        mIsLocked = false;
        if (_lockNode != null)
        {
            _lockNode.SetActive(false);
        }
        if (wasHidden)
        {
            Show();
        }
        SetGray(isGray);
    }

    public bool IsLocked()
    {
        return mIsLocked;
    }

    public void ShowRedPoint(bool isShow, RedPointType type = RedPointType.Red)
    {
        mRedPointShow = isShow;
        mRedPointType = type;
        if (_redPointNode != null)
        {
            _redPointNode.SetActive(isShow);
        }
    }

    public bool IsRedPointNodeShow()
    {
        if (_redPointNode != null)
        {
            return _redPointNode.activeSelf;
        }
        return mRedPointShow;
    }

    public RedPointType GetRedPointType()
    {
        return mRedPointType;
    }

    public bool HasEffect()
    {
        return _effectNode != null;
    }

    public void ShowEffectNode(bool isShow)
    {
        if (_effectNode != null)
        {
            _effectNode.SetActive(isShow);
        }
    }

    public void ShowSurroundEffect(bool isShow = true)
    {
        if (_surroundEffect != null)
        {
            _surroundEffect.SetActive(isShow);
        }
    }

    public void SimulateClick()
    {
        OnClick();
    }

    public void SimulatePressDown()
    {
        OnPress(true);
    }

    public void SimulatePressUp()
    {
        OnPress(false);
    }

    /// <summary>
    /// NGUI click message. A long press already answered swallows the click.
    /// </summary>
    protected virtual void OnClick()
    {
        if (mLongPressed)
        {
            mLongPressed = false;
            return;
        }
        if (mIsLocked)
        {
            if (mOnClickLock != null)
            {
                mOnClickLock(mClickLockData);
            }
            return;
        }
        if (!mIsEnable)
        {
            return;
        }
        UIManager.Instance.OnButtonClick(this);
        if (mOnClick != null)
        {
            mOnClick();
        }
    }

    /// <summary>
    /// NGUI press message: down starts the long-press and keep-press timers, up ends them.
    /// </summary>
    protected virtual void OnPress(bool isPressed)
    {
        if (!mIsEnable || mIsLocked)
        {
            ResetPress();
            return;
        }
        UIManager.Instance.OnButtonPress(this, isPressed);
        if (isPressed)
        {
            mIsPressed = true;
            mLongPressed = false;
            mPressTime = Time.realtimeSinceStartup;
            mNextKeepTick = mPressTime + LONG_PRESS_TIME;
            if (mOnPressDown != null)
            {
                mOnPressDown();
            }
        }
        else
        {
            bool wasPressed = mIsPressed;
            mIsPressed = false;
            if (!wasPressed)
            {
                return;
            }
            if (mOnPressUp != null)
            {
                mOnPressUp();
            }
            if (mOnPressUpOnBtn != null)
            {
                GameObject hovered = UICamera.hoveredObject;
                mOnPressUpOnBtn(hovered == null || hovered == gameObject);
            }
        }
    }

    private void ResetPress()
    {
        mIsPressed = false;
    }

    protected override void Update()
    {
        if (mIsAlwaysTick || IsShowInHierarchy())
        {
            base.Update();
        }
    }

    protected override void Tick()
    {
        if (!mIsPressed)
        {
            return;
        }
        float now = Time.realtimeSinceStartup;
        if (!mLongPressed && now - mPressTime >= LONG_PRESS_TIME && mOnLongPress != null)
        {
            mLongPressed = true;
            mOnLongPress();
        }
        if (mOnKeepPressTick != null && now >= mNextKeepTick)
        {
            // Holding counts as a long press too, so the release does not also click.
            mLongPressed = true;
            mNextKeepTick = now + KEEP_PRESS_INTERVAL;
            mOnKeepPressTick();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ResetPress();
    }
}
