/*
 * An inventory slot for servant equipment. It tints the name and reinforce background by quality,
 * picks a quality-specific frame sprite, and resets to quality 0 when the item is hidden.
 */
using UnityEngine;

public class DlgServantEquipItem : DlgInventoryItem
{
    public override void ShowFakeQuality(int quality)
    {
        AddQualityEffect(quality);
        if (_nameLabel != null)
        {
            _nameLabel.color = UEUtility.GetQualityColor32(quality);
        }

        if (_frame != null)
        {
            UEUITools.SetSpriteName(_frame, GetQualitySprite(quality), UEUITools.SpriteSetType.None);
        }

        if(null != ReinforceBg)
            ReinforceBg.color = UEUtility.GetQualityColor32(quality);
    }

    protected override void ShowItem(bool isShow)
    {
        base.ShowItem(isShow);
        // The frame stays active even when hidden, so empty slots still draw the default frame.
        _frame.gameObject.SetActive(true);
        if (!isShow)
        {
            ShowFakeQuality(0);
        }
    }

    /// <summary>
    /// Qualities 4 to 7 each get their own sprite. Every other value, including 0 for empty slots,
    /// falls to the default.
    /// </summary>
    private string GetQualitySprite(int quality)
    {
        switch(quality)
        {
            case 4:
                return "Main_MLZB00_01Zi";
            case 5:
                return "Main_MLZB00_02Cheng";
            case 6:
                return "Main_MLZB00_03Hong";
            case 7:
                return "Main_MLZB00_04Feng";
            default:
                return "Main_MLZB00_ActiveButton";
        }
    }
}
