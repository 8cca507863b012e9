// Replaces NGUI's UISprite: a widget showing a named sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    /// <summary>
    /// How a filled sprite fills (the game's name for the fill direction).
    /// </summary>
    public enum FillMethod
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas != value)
            {
                mAtlas = value;
                MarkAsChanged();
            }
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            if (mSpriteName != value)
            {
                mSpriteName = value;
                MarkAsChanged();
            }
        }
    }

    public bool isValid
    {
        get { return GetAtlasSprite() != null; }
    }

    public override Material material
    {
        get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
        set { throw new System.NotSupportedException("UISprite takes its material from its atlas"); }
    }

    public override Texture mainTexture
    {
        get { return mAtlas != null ? mAtlas.texture : null; }
        set { throw new System.NotSupportedException("UISprite takes its texture from its atlas"); }
    }

    /// <summary>
    /// The atlas entry of the sprite name, or null when there is none.
    /// </summary>
    public UISpriteData GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sp = GetAtlasSprite();
        if (sp != null && (mType == Type.Simple || mType == Type.Filled))
        {
            SetDimensions(sp.width + sp.paddingLeft + sp.paddingRight, sp.height + sp.paddingTop + sp.paddingBottom);
        }
    }
}
