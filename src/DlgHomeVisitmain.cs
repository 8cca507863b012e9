/*
 * UpdateData keeps the world id and house list of a list reply and fills the scroll view with one
 * owner name per house. Choosing a house asks the server for that house's info in the kept world.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// The houses of a home world one may visit (NormalHouseListGet_Re): their owners, one a line;
/// choosing one goes there.
/// </summary>
public class DlgHomeVisitmain : DlgPanel
{
    public DlgScrollView HouseView;
    public UILabel HouseCountLabel;

    private int mWorldId;
    private List<GNET.Rpcdata.HouseItem> mHouses = new List<GNET.Rpcdata.HouseItem>();

    public void UpdateData(NormalHouseListGet_Re re)
    {
        // The world is kept so a later selection asks about a house in the same world the list
        // came from.
        mWorldId = re.world_id;
        mHouses.Clear();
        if (re.house_item_vector != null)
        {
            mHouses.AddRange(re.house_item_vector);
        }
        if (HouseCountLabel != null)
        {
            HouseCountLabel.text = mHouses.Count.ToString();
        }
        if (HouseView != null)
        {
            // Init gets the list count and both callbacks; UpdateView draws the cells.
            HouseView.Init(mHouses.Count, OnCreateHouse, OnSelectHouse);
            HouseView.UpdateView();
        }
    }

    private void OnCreateHouse(DlgGridCell cell, int index)
    {
        UILabel label = cell.GetComponentInChildren<UILabel>();
        // If the owner name is null, the cell's label keeps whatever text it had before.
        if (label != null && index < mHouses.Count && mHouses[index].owner_name != null)
        {
            label.text = UEDataUtil.UnmarshalString(mHouses[index].owner_name);
        }
    }

    private void OnSelectHouse(DlgGridCell cell, int index)
    {
        // An index outside the kept list sends no request.
        if (index < 0 || index >= mHouses.Count)
            return;
        UEC2SCmd.GetHouseInfo(mWorldId, mHouses[index].house_id);
    }
}
