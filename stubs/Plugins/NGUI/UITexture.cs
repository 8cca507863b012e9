// Replaces NGUI's UITexture: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] private Rect mRect = new Rect(0f, 0f, 1f, 1f);
    [SerializeField] private Texture mTexture;
    [SerializeField] private Material mMat;
    [SerializeField] private Shader mShader;

    public override Texture mainTexture
    {
        get
        {
            if (mTexture != null)
            {
                return mTexture;
            }
            return mMat != null ? mMat.mainTexture : null;
        }
        set
        {
            if (mTexture != value)
            {
                mTexture = value;
                MarkAsChanged();
            }
        }
    }

    public override Material material
    {
        get { return mMat; }
        set
        {
            if (mMat != value)
            {
                mMat = value;
                MarkAsChanged();
            }
        }
    }

    public Shader shader
    {
        // With no material and no shader set this gives null, whereas NGUI's UITexture falls back
        // to a built-in default shader.
        get { return mMat != null ? mMat.shader : mShader; }
        set
        {
            if (mShader != value)
            {
                mShader = value;
                MarkAsChanged();
            }
        }
    }

    public Rect uvRect
    {
        get { return mRect; }
        set
        {
            if (mRect != value)
            {
                mRect = value;
                MarkAsChanged();
            }
        }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture tex = mainTexture;
        if (tex != null && (mType == Type.Simple || mType == Type.Filled))
        {
            SetDimensions(Mathf.RoundToInt(tex.width * mRect.width), Mathf.RoundToInt(tex.height * mRect.height));
        }
    }
}
