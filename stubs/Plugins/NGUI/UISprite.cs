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
    /// The atlas entry of the sprite name, or null when its atlas has none; a sprite whose art is
    /// missing (no atlas, or one with no sprites) answers a blank entry of its own size.
    /// </summary>
    public UISpriteData GetAtlasSprite()
    {
        if (mAtlas != null && mAtlas.spriteList.Count > 0)
        {
            return mAtlas.GetSprite(mSpriteName);
        }
        UISpriteData blank = new UISpriteData();
        blank.name = mSpriteName ?? string.Empty;
        blank.width = width;
        blank.height = height;
        return blank;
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
