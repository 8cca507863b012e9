// Replaces NGUI's UIScrollBar: a slider whose foreground size shows the visible part.
using UnityEngine;

public class UIScrollBar : UISlider
{
    [SerializeField] protected float mSize = 1f;

    public float barSize
    {
        get { return mSize; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mSize != val)
            {
                mSize = val;
                ForceUpdate();
            }
        }
    }
}
