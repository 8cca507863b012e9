/*
 * Shows the result of a reinforce that reached a level stage. It displays the level before and
 * after, the old and new base property, and one row per addon of the updated soul. Each addon row
 * is compared with the pre-reinforce snapshot by its config id. SetInfo must run before the grid
 * builds its cells, because the cell callback reads the stored soul and snapshot.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class DlgEquipSoulReinforceSuc:DlgPanel
{
    public UILabel PreLvLabel;
    public UILabel CurLvLabel;
    public DlgEquipSoulPropCell BaseProp;
    public DlgGridView AddonPropView;
    private UEIvtrEquipSoul mSoul;
    private List<AddonProp> mPreAddonLst;


    public void SetInfo(UEIvtrEquipSoul soul, int preLv, AddonProp preBaseProp, List<AddonProp> preAddonLst)
    {
        if (soul == null)
        {
            return;
        }

        // The list is kept for AddonPropCellCreate, which runs when the grid below builds its
        // rows.
        mPreAddonLst = preAddonLst;

        mSoul = soul;
        if (PreLvLabel != null)
        {
            PreLvLabel.text = preLv.ToString();
        }
        if (CurLvLabel != null)
        {
            CurLvLabel.text = soul.GetReinforceLv().ToString();
        }
        if (BaseProp != null)
        {
            BaseProp.SetPropInfo(preBaseProp, soul.BaseAddonProp, false);
        }
        if (AddonPropView != null)
        {
            AddonPropView.Init(soul.AddonPropLst.Count, AddonPropCellCreate);
            AddonPropView.UpdateView(-1);
        }
    }
    /// <summary>
    /// Matches the addon to an old one by refine config id. A match with the same value shows only
    /// the new value. A match with a changed value shows old and new, with withDiff false. No match
    /// shows the new value with withDiff true. For example, an int addon going from 10 to 12 shows
    /// both values.
    /// </summary>
    void AddonPropCellCreate(DlgGridCell cell, int index)
    {
        DlgEquipSoulPropCell equipSoulProp = cell.GetCellComponent<DlgEquipSoulPropCell>(0);
        if (equipSoulProp == null)
        {
            return;
        }
        AddonProp preAddonProp = null;
        bool hide = false;
        bool withDiff = true;
        if(mPreAddonLst != null)
        {
            for(int i=0; i<mPreAddonLst.Count; i++)
            {
                if(mPreAddonLst[i].refineAddonConf != null && mSoul.AddonPropLst[index].refineAddonConf != null
                    && mPreAddonLst[i].refineAddonConf.id == mSoul.AddonPropLst[index].refineAddonConf.id)
                {
                    withDiff = false;
                    if(mPreAddonLst[i].isInt)
                    {
                        if(mPreAddonLst[i].intValue == mSoul.AddonPropLst[index].intValue)
                        {
                            hide = true;
                        }
                    }
                    else
                    {
                        if (mPreAddonLst[i].floatValue == mSoul.AddonPropLst[index].floatValue)
                        {
                            hide = true;
                        }
                    }
                    if(!hide)
                    {
                        preAddonProp = mPreAddonLst[i];
                    }
                    break;
                }
            }
        }
        if (preAddonProp != null)
        {
            equipSoulProp.SetPropInfo(preAddonProp, mSoul.AddonPropLst[index],withDiff);
        }
        else
        {
            equipSoulProp.SetPropInfo(mSoul.AddonPropLst[index],null,withDiff);
        }



    }

}
