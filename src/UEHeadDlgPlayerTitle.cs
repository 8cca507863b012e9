/*
 * Shows a player title above the owner. SetTitleID looks the title up by id and, for titles
 * carrying the couples placeholder, fills in a spouse name. It then shows text, an image or both
 * on the cloned object's Label and Sprite children, according to the title's type. The title's
 * effect is attached under the sprite and replaced only when its path changes. GetHeight derives
 * the stacking height from the same type.
 */
using UnityEngine;

public class UEHeadDlgPlayerTitle : UEHeadDlgBase
{
    GameObject Title = null;
    UILabel _TitleLabel = null;
    UISprite _TileSprite = null;
    UETitleInfo info;

    public UEHeadDlgPlayerTitle(UEHeadDlgMan lableMan)
        : base(lableMan)
    {
        Title = lableMan.CreatePlayerTitle();
        mDlgObj = Title.gameObject;
        // Either child may be absent; the display, IsEmpty and clear steps then skip the label and
        // sprite work.
        if (Title.transform.Find("Label") != null)
        {
            GameObject labelObj = Title.transform.Find("Label").gameObject;
            _TitleLabel = labelObj.GetComponent<UILabel>();
        }
        if (Title.transform.Find("Sprite") != null)
        {
            GameObject spriteObj = Title.transform.Find("Sprite").gameObject;
            _TileSprite = spriteObj.GetComponent<UISprite>();
        }
    }

    public bool SetTitleID(int id, long playerId)
    {
        // info is stored before the null check, so an unknown id also leaves GetHeight returning
        // 0.
        info = UETitleMan.Get().getTitleInfo(id);
        if (info == null)
        {
            return false;
        }
        string values = info.name;
        // Only names containing the couples placeholder are formatted with a name. If no player
        // with playerId is found, that name stays empty.
        if (UIUtility.ParseText(ref values, "$<title_couples_name", ">", UIUtility.TextType.TITLE_COUPLES_NAME))
        {
            string guardName = string.Empty;
            UEPlayer p = UEGlobal.GetPlayer(playerId);
            if (p != null)
            {
                guardName = UEGlobal.GetPlayerName(p.SpouseId);
                // When the spouse name is not known yet, the central server rejects the title with
                // false. Elsewhere, GetPlayerName is called again with true, its result is
                // discarded, and the TITLE_SPOUSE_UNKNOW string is used instead.
                if (string.IsNullOrEmpty(guardName))
                {
                    if (UEGlobal.IsServerCentral())
                    {
                        return false;
                    }
                    UEGlobal.GetPlayerName(p.SpouseId, true);
                    guardName = UEGlobal.GetString("TITLE_SPOUSE_UNKNOW");
                }
            }
            values = string.Format(values, guardName);
        }
        if (_TileSprite != null && _TitleLabel != null)
        {
            // Type 0 is text, 1 is an image and 2 is both. A branch whose required string is empty
            // leaves the label and sprite as they were, yet the method still returns true.
            if (info.type == 0)//文字
            {
                if (!string.IsNullOrEmpty(values))
                {
                    _TileSprite.active = false;
                    _TitleLabel.active = true;
                    _TitleLabel.text = UETitleMan.Get().setNameLabelColor(values, info.color);
                }
            }
            else if (info.type == 1)//图片
            {
                if (!string.IsNullOrEmpty(info.imgPath))
                {
                    _TileSprite.active = true;
                    _TitleLabel.active = false;
                    UEUITools.SetSpriteName(_TileSprite, info.imgPath, UEUITools.SpriteSetType.Always);
                }
            }
            else if (info.type == 2)//图文组合
            {
                if (!string.IsNullOrEmpty(info.imgPath) && !string.IsNullOrEmpty(values))
                {
                    _TileSprite.active = true;
                    _TitleLabel.active = true;
                    UEUITools.SetSpriteName(_TileSprite, info.imgPath, UEUITools.SpriteSetType.Always);
                    _TitleLabel.text = UETitleMan.Get().setNameLabelColor(values, info.color);
                }
            }
            // These scales are applied whatever the type is.
            _TileSprite.transform.localScale = new Vector2(0.6f, 0.6f);
            _TitleLabel.transform.localScale = new Vector2(0.69f, 0.69f);
        }
        SetTitleEffect();
        return true;
    }

    /// <summary>
    /// Returns false when either child is missing. Otherwise it returns true only when the label
    /// has no text and the sprite is inactive.
    /// </summary>
    public bool IsEmpty()
    {
        if (_TitleLabel == null || _TileSprite == null)
        {
            return false;
        }
        return string.IsNullOrEmpty(_TitleLabel.text) && !_TileSprite.active;
    }

    public override void SetColor(Color color)
    {
        if (_TitleLabel != null && _TitleLabel.color != color)
        {
            _TitleLabel.color = color;
        }
    }

    public override void SetAlpha(float alpha)
    {
        if (_TitleLabel != null && _TitleLabel.alpha != alpha)
        {
            _TitleLabel.alpha = alpha;
        }
    }

    public override float GetHeight()
    {
        // The height is 40 for text and 45 for an image or both. It is 0 with no info or any other
        // type value.
        if (info == null)
        {
            return 0.0f;
        }
        if (info.type == 0)  //文字
        {
            return 40.0f;
        }
        else if (info.type == 1)//图片
        {
            return 45.0f;
        }
        else if (info.type == 2)//图文组合
        {
            return 45.0f;
        }
        return 0.0f;
    }

    public override void clear()
    {
        base.clear();
        if (_TitleLabel != null && _TileSprite != null)
        {
            _TitleLabel.text = string.Empty;
            UEUITools.SetSpriteName(_TileSprite, string.Empty, UEUITools.SpriteSetType.None);
        }
    }

    string mEffectName;
    void SetTitleEffect()
    {
        if (_TileSprite != null)
        {
            if (info != null)
            {
                // The effect is rebuilt only when the title's effect path differs from
                // mEffectName. A new path is recorded only if AddUIEffect reports success.
                if (mEffectName != info.GetEffectPath())
                {
                    DestoryEffect();
                    if (!string.IsNullOrEmpty(info.GetEffectPath()))
                    {
                        if (UEGlobal.AddUIEffect(info.GetEffectPath(), _TileSprite.transform, new DelegateAddEffect(AddEffectCallBack), null))
                        {
                            mEffectName = info.GetEffectPath();
                        }
                    }
                }
            }
            else
            {
                DestoryEffect();
            }
        }
    }
    void DestoryEffect()
    {
        // Removes every child of the sprite object, which includes any effect added under it, and
        // forgets the stored effect.
        UEMonoTools.DestroyAllChildren(_TileSprite.gameObject, false);
        mEffectName = info.GetEffectPath();
        mUIEffect = null;
    }

    UIEffect mUIEffect = null;

    void AddEffectCallBack(UIEffect effect)
    {
        mUIEffect = effect;
    }
}
