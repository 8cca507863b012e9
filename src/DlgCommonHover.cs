/*
 * Positions a hover panel next to a base widget in screen space and closes it on touches outside
 * both. AlignWith turns the base's world position into screen coordinates and computes the hint's
 * lower-left corner. SetHintScreenCornerPos then turns that corner into a center and moves the
 * panel through Camera2D. The touch handler is added in OnShow and removed in OnHide. The hit
 * tests treat the stored positions as rectangle centers.
 */
using UnityEngine;

public class DlgCommonHover : DlgPanel
{
    public UIWidget BgWidget;

    protected Vector2 mBaseScreenPos;
    protected Vector2 mBaseScreenSize;
    protected Vector2 mHintScreenPos;
    protected Vector2 mHintWorldPos;

    public bool PreferLeft = true;
    public bool PreferTop = false;
    public bool AlineWithBaseX = false;
    public bool AlineWithBaseY = true;


    public void SetBaseWorldPos(Vector2 baseWorldPos)
    {
        Vector3 screenPos = DlgRoot.Instance.Camera2D.WorldToScreenPoint(baseWorldPos);
        mBaseScreenPos = screenPos;
    }

    public void SetBaseScreenSize(Vector2 baseScreenSize)
    {
        mBaseScreenSize = baseScreenSize;
    }


    /// <summary>
    /// Turns a lower-left corner into a center; for example, corner (100,50) with size (200,80)
    /// gives center (200,90).
    /// </summary>
    public void SetHintScreenCornerPos(Vector2 cornerSceenPos)
    {
        SetHintScreenPos(cornerSceenPos + GetHintSceenSize() * 0.5f);
    }

    public void SetHintScreenPos(Vector2 hintSceenPos)
    {
        mHintScreenPos = hintSceenPos;
        mHintWorldPos = DlgRoot.Instance.Camera2D.ScreenToWorldPoint(mHintScreenPos);
        transform.position = mHintWorldPos;
    }

    public Vector2 GetBaseSceenPos()
    {
        return mBaseScreenPos;
    }

    public Vector2 GetBaseSceenSize()
    {
        return mBaseScreenSize;
    }

    public virtual Vector2 GetHintSceenSize()
    {
        return BgWidget.localSize;
    }

    public virtual Vector2 GetHintWorldPos()
    {
        return mHintWorldPos;
    }

    public virtual Vector2 GetHintScreenPos()
    {
        return mHintScreenPos;
    }

    public bool IsOnBaseLeft()
    {
        return mHintScreenPos.x < mBaseScreenPos.x;
    }

    public virtual void AlignWith(UIWidget baseWidget)
    {
        if (baseWidget != null)
        {
            AlignWith(baseWidget.worldCenter, baseWidget.localSize);
        }
    }

    public virtual void AlignWith(DlgButton btn)
    {
        if (btn != null)
        {
            var baseWidget = btn.GetComponent<UIWidget>();
            AlignWith(baseWidget);
        }
    }

    /// <summary>
    /// Screen y grows upward here. Every branch below overwrites both coordinates of hintPos, so
    /// the screen-center default is never kept.
    /// </summary>
    public virtual void AlignWith(Vector2 baseWorldPos, Vector2 baseScreenSize)
    {
        SetBaseWorldPos(baseWorldPos);

        SetBaseScreenSize(baseScreenSize);

        var hintPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);

        var basePos = GetBaseSceenPos();
        baseScreenSize = GetBaseSceenSize();

        var hintSize = GetHintSceenSize();
        var hintWidth = hintSize.x;
        var hintHeight = hintSize.y;

        // Half sizes, because basePos is the base's center.
        var baseWidth = baseScreenSize.x * 0.5f;
        var baseHeight = baseScreenSize.y * 0.5f;

        // If placing the hint to the right of the base would pass Screen.width, it goes to the
        // left. For example, width 1280, base x 1100, half width 50 and hint 300 give 1450, so x =
        // 1100-300-50 = 750. PreferLeft and its opposite differ only when the sum equals
        // Screen.width exactly.
        if (PreferLeft)
        {
            if (basePos.x + baseWidth + hintWidth > Screen.width)
            {
                if (AlineWithBaseX)
                {
                    hintPos.x = basePos.x - hintWidth + baseWidth;
                }
                else
                {
                    hintPos.x = basePos.x - hintWidth - baseWidth;
                }

                hintPos.x = Mathf.Clamp(hintPos.x, 0, float.MaxValue);
            }
            else
            {
                if (AlineWithBaseX)
                {
                    hintPos.x = basePos.x - baseWidth;
                }
                else
                {
                    hintPos.x = basePos.x + baseWidth;
                }

                hintPos.x = Mathf.Clamp(hintPos.x, float.MinValue, Screen.width);
            }
        }
        else
        {
            if (basePos.x + baseWidth + hintWidth < Screen.width)
            {
                if (AlineWithBaseX)
                {
                    hintPos.x = basePos.x - baseWidth;
                }
                else
                {
                    hintPos.x = basePos.x + baseWidth;
                }
                hintPos.x = Mathf.Clamp(hintPos.x, float.MinValue, Screen.width);

            }
            else
            {
                if (AlineWithBaseX)
                {
                    hintPos.x = basePos.x - hintWidth + baseWidth;
                }
                else
                {
                    hintPos.x = basePos.x - hintWidth - baseWidth;
                }

                hintPos.x = Mathf.Clamp(hintPos.x, 0, float.MaxValue);

            }
        }

        // Tests the two vertical placements in the order set by PreferTop. One puts the corner at
        // the base's bottom (aligned) or top edge; the other puts it at base top minus hint height
        // (aligned) or fully below. If neither test passes, the hint is pinned to the top of the
        // screen.
        if (PreferTop)
        {
            if (basePos.y - baseHeight + hintHeight > 0)
            {
                if (AlineWithBaseY)
                {
                    hintPos.y = basePos.y - baseHeight;
                }
                else
                {
                    hintPos.y = basePos.y + baseHeight;
                }

                hintPos.y = Mathf.Clamp(hintPos.y, 0, float.MaxValue);

            }
            else if (basePos.y + baseHeight - hintHeight > 0)
            {
                if (AlineWithBaseY)
                {
                    hintPos.y = basePos.y + baseHeight - hintHeight;
                }
                else
                {
                    hintPos.y = basePos.y - baseHeight - hintHeight;
                }

                hintPos.y = Mathf.Clamp(hintPos.y, 0, float.MaxValue);
            }
            else
            {
                hintPos.y = Screen.height - hintHeight;
                hintPos.y = Mathf.Clamp(hintPos.y, float.MinValue, Screen.height);
            }
        }
        else
        {
            if (basePos.y + baseHeight - hintHeight > 0)
            {
                if (AlineWithBaseY)
                {
                    hintPos.y = basePos.y + baseHeight - hintHeight;
                }
                else
                {
                    hintPos.y = basePos.y - baseHeight - hintHeight;
                }

                hintPos.y = Mathf.Clamp(hintPos.y, 0, float.MaxValue);

            }
            else if (basePos.y - baseHeight + hintHeight > 0)
            {
                if (AlineWithBaseY)
                {
                    hintPos.y = basePos.y - baseHeight;
                }
                else
                {
                    hintPos.y = basePos.y + baseHeight;
                }

                hintPos.y = Mathf.Clamp(hintPos.y, 0, float.MaxValue);
            }
            else
            {
                hintPos.y = Screen.height - hintHeight;
                hintPos.y = Mathf.Clamp(hintPos.y, float.MinValue, Screen.height);
            }
        }

        SetHintScreenCornerPos(hintPos);
    }


    public override void OnShow()
    {
        base.OnShow();
        // Must stay paired with the removal in OnHide, so a hidden panel stops reacting to touches
        // and repeated shows do not pile up handlers.
        EasyTouch.On_TouchDown += new EasyTouch.TouchDownHandler(On_TouchDown);
    }

    /// <summary>
    /// Touching the base itself keeps the hover open; only a touch starting outside both rectangles
    /// closes it.
    /// </summary>
    void On_TouchDown(Gesture gesture)
    {
        if (!IsPosOnHint(gesture.startPosition) && !IsPosOnBase(gesture.startPosition))
        {
            Close();
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        EasyTouch.On_TouchDown -= On_TouchDown;

    }

    /// <summary>
    /// Strict comparisons mean a point exactly on an edge counts as outside.
    /// </summary>
    public bool IsPosOnBase(Vector2 screenPos)
    {
        if ((screenPos.x > mBaseScreenPos.x - mBaseScreenSize.x * 0.5f) &&
            (screenPos.x < mBaseScreenPos.x + mBaseScreenSize.x * 0.5f) &&
            (screenPos.y > mBaseScreenPos.y - mBaseScreenSize.y * 0.5f) &&
            (screenPos.y < mBaseScreenPos.y + mBaseScreenSize.y * 0.5f))
        {
            return true;
        }

        return false;
    }


    public bool IsPosOnHint(Vector2 screenPos)
    {
        var hintSceenSize = GetHintSceenSize();

        if ((screenPos.x > mHintScreenPos.x - hintSceenSize.x * 0.5f) &&
            (screenPos.x < mHintScreenPos.x + hintSceenSize.x * 0.5f) &&
            (screenPos.y > mHintScreenPos.y - hintSceenSize.y * 0.5f) &&
            (screenPos.y < mHintScreenPos.y + hintSceenSize.y * 0.5f))
        {
            return true;
        }

        return false;

    }


}
