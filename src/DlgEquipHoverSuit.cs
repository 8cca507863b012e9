/*
 * Fills the suite part of the equipment hover: the item suite's name, member lines and addon
 * lines, plus the set bonuses of the inlaid equipment soul. For the soul suite it moves the
 * container to one of two positions, depending on whether the item suite block is shown. It then
 * counts the host's equipped items whose inlaid soul belongs to the same soul suite. Each bonus
 * cell is greyed until that count reaches the cell's required number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgEquipHoverSuit : DlgChild
{
	public GameObject		SuiteCon;
	public UILabel			SuiteName;
	public UILabel[]		SuiteEquips;
	public UILabel[]		SuiteAddonDesc;

	public GameObject		SoulSuiteCon;
	public DlgGridView		SoulSuite;
	public Vector2			SoulPos1;
	public Vector2			SoulPos2;
	/// <summary>
	/// SoulSuiteLst and mSuiteSoulNum are set in SetSoulSuiteInfo and read by SuiteCellCreate, so
	/// the grid must be initialised after both are computed.
	/// </summary>
	List<SuiteInfo>			SoulSuiteLst;
	int						mSuiteSoulNum;

	public DlgEquipHoverSuit()
	{
	}

	public override void OnHide()
	{
		base.OnHide();
	}

	public override void OnShow()
	{
		base.OnShow();
	}

	void SetSuiteName(string suitename)
	{
		if (SuiteName != null)
		{
			SuiteName.text = suitename;
		}
	}

	/// <summary>
	/// Labels beyond the given array are hidden, and null label slots are skipped, so a shorter
	/// array clears leftover text from an earlier item.
	/// </summary>
	void SetSuiteEquips(string[] equips)
	{
		if (SuiteEquips == null || SuiteEquips.Length <= 0)
			return;

		for (int i=0; i<SuiteEquips.Length; i++)
		{
			if (SuiteEquips[i] == null)
				continue;

			if (equips != null && i < equips.Length)
			{
				SuiteEquips[i].gameObject.SetActive(true);
				SuiteEquips[i].text = equips[i];
			} else {
				SuiteEquips[i].gameObject.SetActive(false);
			}
		}
	}

	void SetAddonDescs(string[] addondescs)
	{
		if (SuiteAddonDesc == null || SuiteAddonDesc.Length <= 0)
			return;
		
		for (int i=0; i<SuiteAddonDesc.Length; i++)
		{
			if (SuiteAddonDesc[i] == null)
				continue;

			if (addondescs != null && i < addondescs.Length)
			{
				SuiteAddonDesc[i].gameObject.SetActive(true);
				SuiteAddonDesc[i].text = addondescs[i];
			} else {
				SuiteAddonDesc[i].gameObject.SetActive(false);
			}
		}
	}

	public void SetAddonEquipDescs(string suitname, string[] suitequips, string[] suitaddondescs)
	{
		SetSuiteName(suitname);
		SetSuiteEquips(suitequips);
		SetAddonDescs(suitaddondescs);
	}

	/// <summary>
	/// curEquip must not be null, because its suite id is read at once.
	/// </summary>
	public void SetSoulSuiteInfo(UEIvtrEquip curEquip)
	{
		SoulSuiteLst = null;
		mSuiteSoulNum = 0;
		Vector3 tempPos;
		// With the item suite block visible the soul block goes to SoulPos2, otherwise to
		// SoulPos1; the suite id is checked as greater than zero.
		if(curEquip.SuiteConfID > 0)
		{
			if(SuiteCon != null)
			{
				SuiteCon.SetActive(true);
			}
			tempPos = SoulPos2;
		}
		else
		{
            if(SuiteCon != null)
                SuiteCon.SetActive(false);
			tempPos = SoulPos1;
		}
        
        UEIvtrEquipSoul soul = curEquip.GetInlayEquipSoul();
        if(soul != null)
        {
            SoulSuiteLst = soul.GetSuitProp();
        }

		if(SoulSuiteLst != null && SoulSuiteLst.Count > 0)
		{
			if(SoulSuiteCon != null)
			{
				SoulSuiteCon.SetActive(true);
				SoulSuiteCon.transform.localPosition = tempPos;
			}
		}
		else
		{
			if(SoulSuiteCon != null)
			{
				SoulSuiteCon.SetActive(false);
			}
		}

        // Counts every item in the host's equipment pack whose inlaid soul has the same suite id;
        // this includes the current item if it is itself equipped.
        mSuiteSoulNum = 0;
        if (soul != null && soul.DBEssence != null)
        {
            uint suiteId = soul.DBEssence.id_suit;
            UEInventory inven = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
            if(inven != null)
            {
                for(int i = 0; i < inven.GetSize();++i)
                {
                    UEIvtrItem tempItem = inven.GetItem(i);
                    if(tempItem != null)
                    {
                        if(tempItem.ClassID == IVTR_ITEMCLASS.ICID_EQUIP)
                        {
                            UEIvtrEquip tempEquip = tempItem as UEIvtrEquip;
                            if(tempEquip != null)
                            {
                                UEIvtrEquipSoul tempSoul = tempEquip.GetInlayEquipSoul();
                                if(tempSoul != null && tempSoul.DBEssence != null && tempSoul.DBEssence.id_suit == suiteId)
                                {
                                   mSuiteSoulNum++; 
                                }
                            }
                        }
                    }
                }
            }
        }

		if(SoulSuiteLst != null && SoulSuite != null)
		{
			// A soul with no suite bonuses leaves the grid as it was, since Init runs only for a
			// non-null list.
			SoulSuite.Init(SoulSuiteLst.Count,SuiteCellCreate,null);
			SoulSuite.UpdateView();
		}
	}

	void SuiteCellCreate(DlgGridCell cell, int index)
	{
		// Addon descriptions are joined with line breaks, with no trailing break after the last
		// one.
		SuiteInfo info = SoulSuiteLst[index];

		System.Text.StringBuilder desc = new System.Text.StringBuilder();
		for(int i=0;i< info.addonLst.Count;i++)
		{
			desc.Append(info.addonLst[i].GetDesc());
			if(i < info.addonLst.Count - 1)
			{
				desc.AppendLine();
			}
		}

		string param = string.Format(UEGlobal.GetString("EQUIP_SOUL_SUITE_PROP"),info.SoulNum,desc.ToString());

		UILabel uiLabel = cell.GetCellComponent<UILabel>(0);
		if(uiLabel != null)
		{
			uiLabel.text = param;
		}

        // For example, with 3 matching souls a bonus that needs 2 appears active and one that
        // needs 4 appears grey.
        if(mSuiteSoulNum >= info.SoulNum)
        {
            cell.SetGray(false);
        }
        else
        {
            cell.SetGray(true);
        }
	}
}
