/*
 * Fills one award row from a band entry. It looks up the item's essence data, then writes the
 * rank, rank band, item count and icon. Clicking the item shows its hover info. If the item lookup
 * fails, the labels, icon and click handler are not updated.
 */
using UnityEngine;

public class DlgPlayerTransformAwardCell : DlgGridCell
{
    /// <summary>
    /// 奖励第几名
    /// </summary>
    public UILabel AwardRankLabel;
    /// <summary>
    /// 名次上下限制
    /// </summary>
    public UILabel RankLabel;
    /// <summary>
    /// 奖励物品数量
    /// </summary>
    public UILabel ItemNum_Label;
    /// <summary>
    /// 奖励物品图片
    /// </summary>
    public UISprite Item_Sprite;
    /// <summary>
    /// 奖励物品按钮
    /// </summary>
    public DlgButton Item_Btn;

    private DlgPlayerTransformAward.PlAYER_TRANSFORM_AWARD_INFO mAwardInfo;

    private DATA_ESSENCE itemConfig;

    public void SetInfo(DlgPlayerTransformAward.PlAYER_TRANSFORM_AWARD_INFO info)
    {
        if (info == null)
        {
            return;
        }
        mAwardInfo = info;
        DATA_TYPE dtype;
        // The item is looked up by ItemId in the essence space. A null result returns before any
        // widget is touched, but mAwardInfo is already replaced.
        itemConfig = UEGlobal.GetGame().DataMan.GetData(info.ItemId, ID_SPACE.ID_SPACE_ESSENCE, out dtype) as DATA_ESSENCE;
        if (itemConfig == null)
            return;
        if (AwardRankLabel != null)
        {
            // These are localised format strings. The rank label gets AwardRank, and the band
            // label gets MinRank then MaxRank.
            AwardRankLabel.text = string.Format(UEGlobal.GetString("BATTLE_AWARD_RANK"), info.AwardRank);
        }
        if (RankLabel != null)
        {
            RankLabel.text = string.Format(UEGlobal.GetString("BATTLE_AWARD_RANK_SECTION"), info.MinRank, info.MaxRank);
        }
        if (ItemNum_Label != null)
        {
            ItemNum_Label.text = info.ItemNum.ToString();
        }
        if (Item_Sprite != null)
        {
            UEUITools.SetSpriteName(Item_Sprite, UIUtility.GetIconName(itemConfig.item_prop.icon_path));
        }
        if (Item_Btn != null)
        {
            // The handler is attached again on each SetInfo. It reads mAwardInfo when clicked, so
            // a reused cell shows its current item.
            Item_Btn.SetOnClickCallback(ItemMainClickHandler);
        }
    }

    private void ItemMainClickHandler()
    {
        if (mAwardInfo!=null)
        {
            UIUtility.ShowIvtrItemHover(mAwardInfo.ItemId, DlgEquipHover.From.Other);
        }
    }
}
