// Replaces NGUI's UIPanel: groups widgets under one alpha, depth, render queue and clipping (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue
    {
        Automatic,
        StartAt,
        Explicit,
    }

    public enum Clipping
    {
        None,
        TextureMask,
        SoftClip,
        ConstrainButDontClip,
    }

    public static List<UIPanel> list = new List<UIPanel>();

    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue = 3000;

    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth = 0;
    [SerializeField] private Clipping mClipping = Clipping.None;
    [SerializeField] private Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set
        {
            if (mDepth != value)
            {
                mDepth = value;
                list.Sort(CompareFunc);
            }
        }
    }

    public Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    /// <summary>
    /// Panels sort by depth, lowest first.
    /// </summary>
    public static int CompareFunc(UIPanel a, UIPanel b)
    {
        if (a == b)
        {
            return 0;
        }
        if (a == null)
        {
            return 1;
        }
        if (b == null)
        {
            return -1;
        }
        return a.mDepth.CompareTo(b.mDepth);
    }

    /// <summary>
    /// Widgets drawn by this panel: those below it that no nearer panel takes.
    /// </summary>
    public List<UIWidget> widgets
    {
        get
        {
            List<UIWidget> result = new List<UIWidget>();
            UIWidget[] all = GetComponentsInChildren<UIWidget>(true);
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].panel == this)
                {
                    result.Add(all[i]);
                }
            }
            return result;
        }
    }

    public void Refresh()
    {
        List<UIWidget> ws = widgets;
        for (int i = 0; i < ws.Count; i++)
        {
            ws[i].MarkAsChanged();
        }
    }

    protected virtual void OnEnable()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
            list.Sort(CompareFunc);
        }
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }
}
