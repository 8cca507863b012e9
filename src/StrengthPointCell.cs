/*
 * Sets up one purchase option cell from a StrengthData. Type 0 shows the free marker. Any other
 * type shows the paid marker with the cost and the amount gained, and picks a currency icon.
 */
using UnityEngine;

public class StrengthPointCell : DlgGridCell
{
    // 价格
    public UILabel ConsumeLabel;

    // 购买数量
    public UILabel GetNumLabel;

    // 消耗物品
    public UISprite Sprite;

    // 标记第几个
    public GameObject NotFreeObj;
    public GameObject FreeObj;

    // icon相应的类型
    private const string BindDiamond = "common_ico_diamond_blue";
    private const string Diamond = "common_ico_diamond_gold";
    private const string Item = "common_ico_diamond_gold";

    public void Init(int index, DlgStrengthPoint.StrengthData data)
    {
        // Stores the position given by the caller.
        Index = index;

        if (data.type == 0)
        {
            if (FreeObj != null)
            {
                FreeObj.SetActive(true);
            }

            if (NotFreeObj != null)
            {
                NotFreeObj.SetActive(false);
            }
        }
        else
        {
            if (FreeObj != null)
            {
                FreeObj.SetActive(false);
            }

            if (NotFreeObj != null)
            {
                NotFreeObj.SetActive(true);
            }

            // The cost and gain labels are written only for paid options, so a free cell keeps
            // whatever they held before.
            if (ConsumeLabel != null)
            {
                ConsumeLabel.text = data.Num.ToString();
            }

            if (GetNumLabel != null)
            {
                GetNumLabel.text = data.NumGet.ToString();
            }

            //1 非绑元宝 2 绑定元宝  3 绑定道具
            if (data.type == 1 && Sprite != null)
            {
                // Types 1 and 3 use the Diamond sprite name and type 2 uses BindDiamond; any other
                // nonzero type leaves the sprite as it was.
                UEUITools.SetSpriteName(Sprite, Diamond);
            }
            else if (data.type == 2 && Sprite != null)
            {
                UEUITools.SetSpriteName(Sprite, BindDiamond);
            }
            else if (data.type == 3 && Sprite != null)
            {
                UEUITools.SetSpriteName(Sprite, Diamond);
            }
        }
    }
}
