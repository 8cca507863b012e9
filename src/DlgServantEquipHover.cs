/*
 * Shows the hover panel for one servant equipment item and passes its data to child dialogs: the
 * message view, the operation buttons and the link view. Init records where the item came from,
 * its pack index and an optional servant id, then UpdateItem pushes the item to each child. The
 * operation child is shown only when the source is ItemPack. A preview node with addon and suit
 * lists stays hidden until ShowPreview fills it and opens it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DlgServantEquipHover : DlgPanel
{
    public UEIvtrServantEquip ServantEquip;
    public GameObject PreivewNode;
    public DlgButton PreviewCloseBtn;
    public DlgScrollView AddonView;
    public DlgScrollView SuitView;

    public enum From
    {
        ItemPack,
        Other,
    }

    private From mFrom = From.ItemPack;   
    private UIDataIvtrItem mItemData;     
    private int mPackIndex = -1;
    private uint mServantId = 0;

    private List<UEIvtrServantEquip.ServantAddon> mAddonPropLst;
    private List<UEIvtrServantEquip.SuitAddon> mSuitAddonPropLst;
    public override void OnInit()
    {
        base.OnInit();

        if (null != PreviewCloseBtn)
        {
            PreviewCloseBtn.SetOnClickCallback(PreviewCloseOnClick);
        }        
	}

	// servantId只在数值查看模式下才能做装备数量判断
	public void Init(UEIvtrServantEquip servantEquip , From from , int packIndex = -1 , uint servantId = 0)
    {
        // The servant id is kept for later UpdateItem calls, which pass it to the message child so
        // it can count the suit pieces a servant is wearing.
        mFrom = from;
        mPackIndex = packIndex;
        mServantId = servantId;
        UpdateItem(servantEquip , mPackIndex);		
    }

	/// <summary>
	/// Can be called on its own to swap the item while keeping the source and servant id from the
	/// last Init.
	/// </summary>
	public void UpdateItem(UEIvtrServantEquip servantEquip, int packIndex )
    {
        mPackIndex = packIndex;
        ServantEquip = servantEquip;
        List<UIDataIvtrItem> itemLst = UIDataUtil.GetLstIvtrItem();
        UIDataIvtrItem curItemData = null;
        // The loop has no break, so when several entries share the tid the last match wins;
        // curItemData stays null when none match.
        for (int i = 0; i < itemLst.Count; ++i)
        {
            if (itemLst[i].tid == ServantEquip.Tid)
            {
                curItemData = itemLst[i];
            }
        }
        mItemData = curItemData;

        DlgServantEquipHoverMsg msgDlg = this.GetDialog<DlgServantEquipHoverMsg>();
        if (null != msgDlg)
        {
			msgDlg.Init(ServantEquip , mServantId);
        }

        DlgServantEquipHoverOperation operationDlg = this.GetDialog<DlgServantEquipHoverOperation>();
        if (null != operationDlg)
        {
            operationDlg.Init(ServantEquip, mPackIndex);
            operationDlg.Show(mFrom == From.ItemPack);
        }

        DlgItemHoverLink hoverLinkDlg = this.GetDialog<DlgItemHoverLink>();
        if (null != hoverLinkDlg)
        {
            hoverLinkDlg.Init(ServantEquip, curItemData);
        }
		
        // Every update hides the preview, so the addon lists of a previous item are not left
        // showing.
        if (null != PreivewNode)
        {
            PreivewNode.SetActive(false);
        }        
    }

    private void PreviewCloseOnClick()
    {
        if (null != PreivewNode)
        {
            PreivewNode.SetActive(false);             
        }
    }

    public void ShowPreview()
    {
        if (null != PreivewNode)
        {
            PreivewNode.SetActive(true);
        }
        if (ServantEquip != null)
        {
            // The lists are cached in fields because the cell callbacks index into them by
            // position.
            mAddonPropLst = ServantEquip.ServantAddons;
            if (mAddonPropLst != null && null != AddonView)
            {                
                AddonView.Init(mAddonPropLst.Count, PropCellCreate);
				AddonView.UpdateView();
            }
            mSuitAddonPropLst = ServantEquip.SuitAddons;
            if (mSuitAddonPropLst != null && null != SuitView)
            {
                SuitView.Init(mSuitAddonPropLst.Count, SuitPropCellCreate);
				SuitView.UpdateView();
            }
        }   
    }

    private void PropCellCreate(DlgGridCell cell, int index)
    {
		UILabel propLabel = cell.GetCellComponent<UILabel>(0);
        if (null != propLabel)
        {
            propLabel.text = mAddonPropLst[index].GetDesc();
        }
    }
    private void SuitPropCellCreate(DlgGridCell cell, int index)
    {
		UILabel propLabel = cell.GetCellComponent<UILabel>(0);
        if (null != propLabel)
        {
            propLabel.text = mSuitAddonPropLst[index].GetDesc();
        }
    }
}
