/*
 * Frame animation that sets a sprite's name from a list at each frame index. Reset sizes the
 * animation to the length of the list.
 */
using UnityEngine;
using BelraVex;

public class UIChangeSpriteAnim : FrameAnimationBase
{
    public UISprite _animSprite;
    public string[] _animSpriteNames;

    void Start()
    {
        if (this._animSprite == null)
        {
            this._animSprite = base.gameObject.GetComponent<UISprite>();
        }
        this.Reset();
    }

    public void Reset()
    {
        this.Init(this._animSpriteNames.Length);
    }

    public override void UpdateFrame(int ainmIndex)
    {
        if (ainmIndex >= 0 && ainmIndex < this._animSpriteNames.Length)
        {
            this._animSprite.spriteName = this._animSpriteNames[ainmIndex];
        }
        else
        {
            // Out-of-range indices leave the sprite unchanged and log the index together with the
            // full name list.
            UELogMan.LogError("ainmIndex == " + ainmIndex + "," + CommonUtility.ConvertListToString(this._animSpriteNames), LoggerFile.LF_DEFAULT);
        }
    }
}
