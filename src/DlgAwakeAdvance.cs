/*
 * Shows a servant's awake advancement: current and next tier icons, names and skill descriptions,
 * plus a grid of advance items with owned/needed counts. SetInfo is the entry point. It stores the
 * cell, looks up the host's awake record by the config id, fills the widgets, rebuilds both lists,
 * and then initializes the grid, whose create and select callbacks index into advanceItemList.
 * UpdateView replays SetInfo with the stored cell, and the advance button sends a request keyed by
 * the same config id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgAwakeAdvance : DlgPanel
{
    public UISprite CurrentAdvanceIcon;
    public UISprite NextAdvanceIcon;
    public UILabel CurrentAdvanceName;
    public UILabel NextAdvanceName;
    public UILabel CurrentSkillDesc;
    public UILabel NextSkillDesc;

    public DlgButton AdvanceBtn;
    public DlgGridView GridView;

    public DlgServantShapeCell mServantCell;

    List<AWAKE_LUCKY_CONFIG.servant> servantList = new List<AWAKE_LUCKY_CONFIG.servant>();
    List<AWAKE_LUCKY_CONFIG.advance.advance_item> advanceItemList = new List<AWAKE_LUCKY_CONFIG.advance.advance_item>();

    /// <summary>
    /// Stops early when the cell, the awake manager or the record is null, leaving the widgets as
    /// they were.
    /// </summary>
    public void SetInfo(DlgServantShapeCell servantCell)
    {
        mServantCell = servantCell;
        if (servantCell == null)
            return;

        UEHostLuckyAwake awake = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (awake == null)
            return;

        AwakeInfo info = awake.GetAwakeInfoByID((int)mServantCell.AwakeConf.id);
        if (info == null)
            return;

        // Close is called once the record reaches advance_num, but the method does not return, so
        // every widget below is still filled in.
        if (info.advance >= mServantCell.AwakeConf.advance_num)
        {
            Close();
        }

        AddServantToList();
        if (CurrentAdvanceIcon != null)
        {
            string currentAdvanceIconName = UEHostLuckyAwake.GetLuckyLevelIconNameByLevel(info.advance);
            UEUITools.SetSpriteName(CurrentAdvanceIcon, currentAdvanceIconName);
        }

        // The check allows advance equal to advance_num, so with advance_num 5 and advance 5 the
        // next icon is set for tier 6.
        if (NextAdvanceIcon != null && info.advance <= mServantCell.AwakeConf.advance_num)
        {
            string nextAdvanceIconName = UEHostLuckyAwake.GetLuckyLevelIconNameByLevel(info.advance + 1);
            UEUITools.SetSpriteName(NextAdvanceIcon, nextAdvanceIconName);
        }

        if (CurrentAdvanceName != null)
        {
            string advanceName = UEHostLuckyAwake.GetLuckyLevelNameByLevel(info.advance);
            CurrentAdvanceName.text = advanceName;
        }

        if (NextAdvanceName != null)
        {
            string nextAdvanceName = UEHostLuckyAwake.GetLuckyLevelNameByLevel(info.advance + 1);
            NextAdvanceName.text = nextAdvanceName;
        }       

       //当前技能提升
        if (CurrentSkillDesc != null)
        {
            string skillDesc;
            string skillName;
            string skillId;
            // GetDesc fills the description for the skill at the given tier. The literal word
            // Color in the text is then replaced by a hex code, red here and green for the next
            // tier.
            UEServantUitl.GetDesc(mServantCell.AwakeConf.advance_skill_id, info.advance, out skillDesc, out skillName, out skillId);
            CurrentSkillDesc.text = skillDesc.Replace("Color", "FF0000");
        }

        if (NextSkillDesc != null)
        {
            string skillDesc;
            string skillName;
            string skillId;
            UEServantUitl.GetDesc(mServantCell.AwakeConf.advance_skill_id, info.advance + 1, out skillDesc, out skillName, out skillId);
            NextSkillDesc.text = skillDesc.Replace("Color", "00FF00");
        }

        // Rebuilt before grid Init so the count passed in matches the list the cell callbacks
        // read.
        AddAdvanceItemToList(info.advance);
        if (GridView != null)
        {
            GridView.Init(advanceItemList.Count, OnCellCreate, OnCellSelect);
            GridView.UpdateView();
        }
        if (AdvanceBtn != null)
        {
            // Re-registered on every SetInfo call, including each refresh through UpdateView.
            AdvanceBtn.SetOnClickCallback(AdvanceBtnOnClick);
        }
        
    }

    public void UpdateView()
    {
        SetInfo(mServantCell);
    }

    void AdvanceBtnOnClick()
    {
        if (mServantCell != null && mServantCell.AwakeConf != null)
        {
            // Only sends the request; the dialog changes only when UpdateView or SetInfo runs
            // again.
            UEC2SCmd.AwakeAdvance((int)mServantCell.AwakeConf.id);
        }        
    }
    /// <summary>
    /// Cleared first so repeated SetInfo calls don't duplicate servants; entries with id 0 or below
    /// are skipped.
    /// </summary>
    void AddServantToList()
    {
        servantList.Clear();
        if (mServantCell != null && mServantCell.AwakeConf != null)
        {
            foreach (AWAKE_LUCKY_CONFIG.servant servant in mServantCell.AwakeConf.servants)
            {
                if (servant.id > 0)
                {
                    servantList.Add(servant);
                }
            }
        }        
    }
    /// <summary>
    /// Clears and refills advanceItemList from the config, dropping entries whose id is 0 or below,
    /// so grid indexes refer to the filtered list.
    /// </summary>
    void AddAdvanceItemToList(int advanceDegree)
    {
        advanceItemList.Clear();
        if (mServantCell != null && mServantCell.AwakeConf != null && advanceDegree > 0)
        {
            // advances is indexed by tier minus one, so tier 3 reads advances[2]; advanceDegree 0
            // has no block and lists nothing.
            foreach (var data in mServantCell.AwakeConf.advances[advanceDegree - 1].advanceItems)
            {
                if (data.id > 0)
                {
                    advanceItemList.Add(data);
                }
            }
        }        
    }
    void OnCellCreate(DlgGridCell cell, int index)
    {
        // If the item definition is not found, the cell keeps whatever it showed before.
        UEIvtrItem item = UEDataUtil.GetIvrtInfo((uint)advanceItemList[index].id);
        if (item != null)
        {
            DlgInventoryItem ivtrItem = cell.GetComponent<DlgInventoryItem>();
            if (ivtrItem != null)
            {
                ivtrItem.SetItem(item);
            }
            if (cell._cellComponents.Length > 0)
            {
                int needItemNum = advanceItemList[index].count;
                // Counts the owned amount from the host pack, so a requirement of 5 with 3 owned
                // shows 3/5 in red, and 5/5 shows green.
                int hasNum = (int)UEGlobal.GetHostPackSet().GetItemNum((uint)advanceItemList[index].id, true);
                UILabel label_num = cell.GetCellComponent<UILabel>(0);
                if (label_num != null)
                {
                    label_num.text = hasNum.ToString() + "/" + needItemNum.ToString();
                    label_num.color = hasNum >= needItemNum ? Color.green : Color.red;
                }
            }
        }
    }
    void OnCellSelect(DlgGridCell cell, int index)
    {
        uint itemId = (uint)advanceItemList[index].id;
        UIUtility.ShowIvtrItemHover(itemId, DlgEquipHover.From.Other);
    }
    public override void Close()
    {
        // Base close runs first, then the awake info dialog, if open, refreshes to reflect any
        // tier change.
        base.Close();
        DlgAwakeInfo awakeInfo = UEGlobal.GetUIMan().GetDialog<DlgAwakeInfo>();
        if (awakeInfo != null)
        {
            awakeInfo.UpdateView();
        }
    }
    public string GetLuckyName()
    {
        // Falls back to an empty string when the cell, its shape config or the name is missing.
        if (mServantCell != null && mServantCell.ShapeConf != null && mServantCell.ShapeConf.name != null)
        {
            return mServantCell.ShapeConf.name;
        }
        return string.Empty;            
    }
    public int GetLuckyLevel()
    {
        // Reads the tier live from the awake manager; a missing cell, config or record gives 0,
        // the same value as tier 0.
        UEHostLuckyAwake awake = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (awake != null && mServantCell != null && mServantCell.AwakeConf != null)
        {
            AwakeInfo info = awake.GetAwakeInfoByID((int)mServantCell.AwakeConf.id);
            if (info != null)
            {
                return info.advance;
            }
        }
        return 0;
    }
}
