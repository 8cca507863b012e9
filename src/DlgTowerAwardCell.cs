/*
 * Draws one reward slot from an item id, a count and a received flag. SetData clears the stored
 * fields, then sends reserved ids to fixed-icon helpers and any other id to SetItem. SetItem
 * builds an inventory item and either hands it to the embedded awardItem widget or draws the icon,
 * frame and count itself. Only the regular-item path leaves itemData set, and ShowItem needs it to
 * show a hover.
 */
using UnityEngine;
public class DlgTowerAwardCell : DlgGridCell
{
    public DlgInventoryItem awardItem;
    public UISprite IconSprite;
    public UILabel CountLabel;
    public UISprite FrameSprite;
    public UILabel NameLabel;
    public GameObject itemObject;
    public UISprite awardGet_Icon;

    private uint itemId;
    private int itemCount;
    private bool isItemGet;
    private UEIvtrItem itemData;

    private void InitData()
    {
        itemId = 0;
        itemCount = 0;
        isItemGet = false;
        itemData = null;
    }

    public void SetData(uint itemid, int count, bool isgetaward)
    {
        // Resetting first keeps a reused cell from holding the previous item's data, and if
        // awardItem is unassigned the cell keeps these cleared values with no visual change.
        InitData();
        if (awardItem != null)
        {
            itemId = itemid;
            itemCount = count;
            isItemGet = isgetaward;
            if (itemid == uint.MaxValue)//绑定钻石
            {
                SetItemAsBindCash();
            }
            else if (itemid == 0xfffffffe) //金币
            {
                SetItemAsMoney();
            }
            else if (itemid == 0xfffffffd) //修为
            {
                SetItemAsExp();
            }
            else
            {
                SetItem();
            }
            if (awardGet_Icon != null)
            {
                awardGet_Icon.gameObject.SetActive(isItemGet);
            }
        }
    }

    /// <summary>
    /// Does nothing for reserved ids or after a failed item creation, since itemData stays null in
    /// those cases.
    /// </summary>
    public void ShowItem()
    {
        if (itemData != null)
        {
            UIUtility.ShowIvtrItemHover(itemData, DlgEquipHover.From.Other);
        }
    }

    private void SetItemAsBindCash()
    {
        SetSprite(UIAtlasMan.AtlasType.Item, "Item_Diamond_Blue");
        if (CountLabel != null)
        {
            // Counts of 1 or less show no number: a count of 1 gives an empty label and a count of
            // 5 gives "5".
            CountLabel.text = itemCount > 1 ? itemCount.ToString() : string.Empty;
            CountLabel.enabled = true;
        }
        if (FrameSprite != null)
        {
            // Every reserved-id reward uses this same fixed quality colour instead of one read
            // from item data.
            FrameSprite.color = UEUtility.GetQualityColor32(4);
            FrameSprite.enabled = true;
        }
        if (itemObject != null)
        {
            itemObject.SetActive(false);
        }
    }

    private void SetItemAsMoney()
    {
        SetSprite(UIAtlasMan.AtlasType.Item, "Gold");
        if (CountLabel != null)
        {
            CountLabel.text = itemCount > 1 ? itemCount.ToString() : string.Empty;
            CountLabel.enabled = true;
        }
        if (FrameSprite != null)
        {
            FrameSprite.color = UEUtility.GetQualityColor32(4);
            FrameSprite.enabled = true;
        }
        if (itemObject != null)
        {
            itemObject.SetActive(false);
        }
    }

    public void SetItemAsExp()
    {
        if (IconSprite != null)
        {
            // Sets the sprite directly, with the same effect as SetSprite.
            UEUITools.SetSpriteName(IconSprite, "EXP");
        }
        if (CountLabel != null)
        {
            CountLabel.text = itemCount > 1 ? itemCount.ToString() : string.Empty;
            CountLabel.enabled = true;
        }
        if (FrameSprite != null)
        {
            FrameSprite.color = UEUtility.GetQualityColor32(4);
            FrameSprite.enabled = true;
        }
        if (itemObject != null)
        {
            itemObject.SetActive(false);
        }
    }

    private void SetItem()
    {
        // If creation fails, the method returns here and leaves the earlier visuals unchanged.
        itemData = UEIvtrItem.CreateItem(itemId, 0u, 1, null);
        if (itemData == null)
        {
            return;
        }
        // A nonzero count goes to the full item widget, while a zero count falls back to drawing
        // only the icon and frame with an empty count label.
        if (itemCount != 0 && awardItem != null)
        {
            if (itemObject != null)
            {
                itemObject.SetActive(true);
            }
            awardItem.SetItem(itemData, itemCount);
        }
        else
        {
            if (itemObject != null)
            {
                itemObject.SetActive(false);
            }
            SetSprite(UIAtlasMan.AtlasType.Item, itemData.GetIconName());
            if (FrameSprite != null)
                FrameSprite.color = UEUtility.GetQualityColor32(itemData.Quality);
            if (CountLabel != null)
            {
                CountLabel.text = itemCount > 1 ? itemCount.ToString() : string.Empty;
                CountLabel.enabled = true;
            }
        }
    }

    /// <summary>
    /// The atlas type is not used; only the sprite name is applied.
    /// </summary>
    private void SetSprite(UIAtlasMan.AtlasType atlasType, string spriteName)
    {
        if (IconSprite != null)
        {
            UEUITools.SetSpriteName(IconSprite, spriteName);
        }
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();
        itemData = null;
    }
}
