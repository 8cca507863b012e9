/*
 * Draws one title row from a UETitleInfo. It shows the equipped or recommended marker, the text
 * and/or image by title type, the lock mask and the new point. It then attaches the title's effect
 * under titleImg, keeping the effect path in mEffectName so an unchanged path is not rebuilt.
 */
using UnityEngine;

class DlgAdventureNameCell : DlgScrollCell
{
    public UETitleInfo				info;

    public GameObject				usingTitle;                         //装备称号

    public GameObject				Recommend;                          //推荐点号
    
    public UISprite					lockedBg;                           //称号是否可以使用遮罩

    public UISprite					titleImg;                           //称号图片

    public UILabel					titleLabel;                         //称号文字

    private string					mEffectName;

    private UIEffect				mUIEffect;

    public void Init(UETitleInfo info)
    {
        if (info != null)
        {
            this.info = info;

            if (usingTitle != null)
            {
                // The equipped marker needs a title that is both in use and usable.
                if (info.isUsing && info.CanUse)
                {
                    usingTitle.active = true;
                }
                else
                {
                    usingTitle.active = false;
                }
            }

            if (Recommend != null)
            {
                // Recommended shows only for a usable, unused title flagged as highest power.
                if (!info.isUsing && info.isHighestpower && info.CanUse)
                {
                    Recommend.active = true;
                }
                else
                {
                    Recommend.active = false;
                }
            }

            string nameTitle = info.name;
            // When the couples placeholder is parsed, nameTitle becomes a format string filled
            // with the spouse name, or the unknown-spouse text when there is no marriage manager
            // or the name is empty.
            if (UIUtility.ParseText(ref nameTitle, "$<title_couples_name", ">", UIUtility.TextType.TITLE_COUPLES_NAME))
            {
                UEHostMarry marry = UEGlobal.GetHostMerry();
                string partnerName = marry != null ? marry.GetSpouseName() : UEGlobal.GetString("TITLE_SPOUSE_UNKNOW");
                if (string.IsNullOrEmpty(partnerName))
                    partnerName = UEGlobal.GetString("TITLE_SPOUSE_UNKNOW");

                nameTitle = string.Format(nameTitle, partnerName);
            }

            // Type 0 shows text only, 1 shows the image only and 2 shows both; other types leave
            // visibility as it was.
            if (info.type == 0)
            {
                if (!string.IsNullOrEmpty(nameTitle) && titleLabel != null)
                {
                    titleImg.active = false;
                    titleLabel.active = true;
                    titleLabel.text = UETitleMan.Get().setNameLabelColor(nameTitle, info.color);
                }
            }
            else if (info.type == 1)
            {
                if (!string.IsNullOrEmpty(info.imgPath) && titleImg != null)
                {
                    titleImg.active = true;
                    titleLabel.active = false;
                    UEUITools.SetSpriteName(titleImg, info.imgPath, UEUITools.SpriteSetType.None);
                }
            }
            //2是综合的，属于图片和文字都显示的会同时显示图片和文字
            else if (info.type == 2)
            {
                if (!string.IsNullOrEmpty(info.imgPath) && titleImg != null && !string.IsNullOrEmpty(nameTitle) && titleLabel != null)
                {
                    titleImg.active = true;
                    titleLabel.active = true;
                    UEUITools.SetSpriteName(titleImg, info.imgPath, UEUITools.SpriteSetType.None);
                    titleLabel.text = UETitleMan.Get().setNameLabelColor(nameTitle, info.color);
                }
            }

            if (lockedBg != null)
            {
                // The lock mask covers titles that cannot be used.
                lockedBg.active = !info.CanUse;
            }

            // The new point needs the red flag and a usable title.
            ShowRedPoint(info.isRed && info.CanUse, DlgButton.RedPointType.New);
        }

        // Runs even when info is null, in which case it uses the info kept from an earlier Init.
        SetTitleEffect();
    }

    private void SetTitleEffect()
    {
        if (titleImg != null)
        {
            if (info != null)
            {
                // Rebuilds only when the path differs from mEffectName; mEffectName is stored only
                // when AddUIEffect returns true.
                if (this.mEffectName != this.info.GetEffectPath())
                {
                    DestoryEffect();

                    if (!string.IsNullOrEmpty(info.GetEffectPath()) && UEGlobal.AddUIEffect(info.GetEffectPath(), titleImg.transform, AddEffectCallBack))
                    {
                        this.mEffectName = info.GetEffectPath();
                    }
                }
            }
            else
            {
                DestoryEffect();
            }
        }
    }

    private void DestoryEffect()
    {
        // Removes every child under titleImg, not just the effect, and records the current path,
        // or null without info.
        UEMonoTools.DestroyAllChildren(titleImg.gameObject, false);
        this.mEffectName = this.info != null ? this.info.GetEffectPath() : null;
        this.mUIEffect = null;
    }

    private void AddEffectCallBack(UIEffect effect)
    {
        // Keeps the effect handed back by AddUIEffect; DestoryEffect clears it.
        this.mUIEffect = effect;
    }
}
