// Replaces NGUI's UIPanel: groups widgets under one alpha, depth, render queue and clip region (nothing is drawn).
using UnityEngine;

public class UIPanel : UIRect
{
    public int startingRenderQueue = 3000;
    // The game's switch: whether the next clip-region change reports a move (off while a view refills).
    public bool callOnMoveWhenClipRegionChangeThisTime = true;

    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth = 0;
    [SerializeField] private Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>
    /// Clip rectangle: centre x, y and size z, w.
    /// </summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }
}
