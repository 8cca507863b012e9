// Replaces NGUI's UIFont: a bitmap font asset (size and the atlas it lives in).
using UnityEngine;

public class UIFont : MonoBehaviour
{
    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private int mDefaultSize = 16;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public int defaultSize
    {
        get { return mDefaultSize; }
        set { mDefaultSize = value; }
    }
}
