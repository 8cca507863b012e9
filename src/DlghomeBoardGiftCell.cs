/*
 * Folding list cell for one gift bag tier. It shows the tier's icon, name and count, gets the
 * tier's item ids from the homeland manager, and lists them in a grid where selecting an item
 * opens its hover.
 */
using System;
using System.Collections.Generic;
using GNET;
using UnityEngine;

public class DlghomeBoardGiftCell : DlgFoldingScrollCell
{
    public UISprite sprite;
    public UILabel nameLabel;
    public UILabel countLabel;
    public DlgGridView dlgGridView;

    public string Home_low_bag_ico = "Home_low_bag_ico";//低保礼包ICO
    public string Home_middle_bag_ico = "Home_middle_bag_ico";//中保礼包ICO
    public string Home_best_bag_ico = "Home_best_bag_ico";//高保礼包ICO

    /// <summary>
    /// Item ids shown in the grid; the create and select callbacks index into it.
    /// </summary>
    List<uint> mInfos = new List<uint>();

    public void Init(int num, HOME_VISIT_CONFIG.GIFT_BAG_TYPE type, bool isHost)
    {
        if(sprite != null)
        {
            string name = string.Empty;
            // A type other than the three listed leaves the sprite name empty.
            switch(type)
            {
                case HOME_VISIT_CONFIG.GIFT_BAG_TYPE.High:
                    name = Home_best_bag_ico;
                    break;

                case HOME_VISIT_CONFIG.GIFT_BAG_TYPE.Middle:
                    name = Home_middle_bag_ico;
                    break;

                case HOME_VISIT_CONFIG.GIFT_BAG_TYPE.Low:
                    name = Home_low_bag_ico;
                    break;
            }
            UEUITools.SetSpriteName(sprite, name);
        }

        if(nameLabel != null)
        {
            // The name key uses the enum's numeric value.
            nameLabel.text = UEGlobal.GetString("HOME_BOARD_GIFTBAG_" + (int)type);
        }

        if (countLabel != null)
        {
            countLabel.text = num.ToString();
        }



        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
        if (homeMan != null)
        {
            // Without a homeland manager, mInfos keeps its previous contents. isHost is passed
            // through to choose which set of items is returned.
            mInfos = homeMan.GetHomeGiftBagItemByType(type, isHost);
        }

        if (dlgGridView != null)
        {
            // The grid count comes from mInfos, and both callbacks check index against
            // mInfos.Count before reading it.
            dlgGridView.Init(mInfos.Count, CellCreate, OnSelectCell);
            dlgGridView.UpdateView();
        }
    }

    void CellCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem item = cell.GetCellComponent<DlgInventoryItem>();
        if (item != null && index < mInfos.Count)
        {
            item.SetItem(mInfos[index]);
        }
    }

    public void OnSelectCell(DlgGridCell cell, int index)
    {
        if (index < mInfos.Count)
        {
            UIUtility.ShowIvtrItemHover(mInfos[index], DlgEquipHover.From.Other);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mInfos = null;
    }
};
