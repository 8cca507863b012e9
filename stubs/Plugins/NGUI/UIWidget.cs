// Replaces NGUI's UIWidget: a rectangle with size, pivot, depth and colour (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public delegate void OnDimensionsChanged();

    public OnDimensionsChanged onChange;

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    protected bool mChanged = true;
    protected bool mGray = false;
    protected UIPanel mPanel;

    /// <summary>
    /// Unity's old component shorthand for the object's active state.
    /// </summary>
    public bool active
    {
        get { return gameObject.active; }
        set { gameObject.active = value; }
    }

    public Color color
    {
        get { return mColor; }
        set
        {
            if (mColor != value)
            {
                mColor = value;
                MarkAsChanged();
            }
        }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set
        {
            if (mColor.a != value)
            {
                mColor.a = value;
                MarkAsChanged();
            }
        }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot != value)
            {
                // The corner opposite the pivot stays in place, as in NGUI.
                Vector3 before = worldCorners[0];
                mPivot = value;
                Vector3 after = worldCorners[0];
                cachedTransform.position = cachedTransform.position + before - after;
                MarkAsChanged();
            }
        }
    }

    public int depth
    {
        get { return mDepth; }
        set
        {
            if (mDepth != value)
            {
                mDepth = value;
                MarkAsChanged();
            }
        }
    }

    public virtual int width
    {
        get { return mWidth; }
        set { SetDimensions(value, mHeight); }
    }

    public virtual int height
    {
        get { return mHeight; }
        set { SetDimensions(mWidth, value); }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    /// <summary>
    /// Where the pivot sits inside the rectangle: 0..1 from left to right and from bottom to top.
    /// </summary>
    public Vector2 pivotOffset
    {
        get { return NGUIMath.GetPivotOffset(mPivot); }
    }

    /// <summary>
    /// Bottom-left, top-left, top-right and bottom-right corners in local space.
    /// </summary>
    public virtual Vector3[] localCorners
    {
        get
        {
            Vector2 offset = pivotOffset;
            float x0 = -offset.x * mWidth;
            float y0 = -offset.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new Vector3[]
            {
                new Vector3(x0, y0, 0f),
                new Vector3(x0, y1, 0f),
                new Vector3(x1, y1, 0f),
                new Vector3(x1, y0, 0f),
            };
        }
    }

    public virtual Vector3[] worldCorners
    {
        get
        {
            Vector3[] corners = localCorners;
            Transform t = cachedTransform;
            for (int i = 0; i < 4; i++)
            {
                corners[i] = t.TransformPoint(corners[i]);
            }
            return corners;
        }
    }

    public Vector3 localCenter
    {
        get
        {
            Vector3[] c = localCorners;
            return Vector3.Lerp(c[0], c[2], 0.5f);
        }
    }

    public Vector3 worldCenter
    {
        get { return cachedTransform.TransformPoint(localCenter); }
    }

    public virtual Texture mainTexture
    {
        get { return null; }
        set { throw new System.NotSupportedException(GetType() + " has no main texture"); }
    }

    public virtual Material material
    {
        get { return null; }
        set { throw new System.NotSupportedException(GetType() + " has no material"); }
    }

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = NGUITools.FindInParents<UIPanel>(cachedGameObject);
            }
            return mPanel;
        }
        set { mPanel = value; }
    }

    public bool isVisible
    {
        // Only the enabled state, the active hierarchy and alpha count here; NGUI's widget is also
        // hidden when its panel's clipping leaves it out.
        get { return enabled && cachedGameObject.activeInHierarchy && finalAlpha > 0.001f; }
    }

    public virtual void SetDimensions(int w, int h)
    {
        w = Mathf.Max(w, 2);
        h = Mathf.Max(h, 2);
        if (mWidth != w || mHeight != h)
        {
            mWidth = w;
            mHeight = h;
            MarkAsChanged();
            if (onChange != null)
            {
                onChange();
            }
        }
    }

    public virtual void MarkAsChanged()
    {
        // Setting the flag is all this stub does; NGUI's UIWidget also marks its panel so that the
        // draw calls are rebuilt.
        mChanged = true;
    }

    public void RemoveFromPanel()
    {
        mPanel = null;
        MarkAsChanged();
    }

    public virtual void MakePixelPerfect()
    {
        // Only x and y are rounded here, while NGUI's version also rounds z and the local scale.
        Vector3 pos = cachedTransform.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        cachedTransform.localPosition = pos;
    }

    /// <summary>
    /// The grey look that the game gives disabled widgets.
    /// </summary>
    public virtual void SetGray(bool gray)
    {
        if (mGray != gray)
        {
            mGray = gray;
            MarkAsChanged();
        }
    }

    public virtual bool IsGray()
    {
        return mGray;
    }

    protected virtual void OnEnable()
    {
        MarkAsChanged();
    }

    protected virtual void OnDisable()
    {
        mPanel = null;
    }
}
