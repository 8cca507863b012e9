/*
 * Hover panel for an equipment soul item. Init records where the hover was opened from and the
 * pack index, then calls UpdateItem. UpdateItem finds the item's UI data by template id and passes
 * the soul to three child dialogs: message, operation and link hover. The operation dialog is
 * shown only when the hover was opened from the item pack. ShowPreview opens the preview node and
 * fills two scroll views from the soul's addon and base prop configs. Each cell reads as a type
 * name in the property color, followed by a value string.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 显示装备碎魂信息
/// </summary>
public class DlgEquipSoulHover : DlgPanel {
    /// <summary>
    /// Decides whether UpdateItem shows the operation child dialog.
    /// </summary>
    public enum From : int {
        ItemPack = 0,
        Other = 1,
    }

    public UEIvtrEquipSoul IvtrSoul;
    /// <summary>
    /// 预览节点
    /// </summary>
    public GameObject PreivewNode;
    public DlgButton PreviewCloseBtn;
    public DlgScrollView BaseView;
    public DlgScrollView AddonView;

    private From mFrom;
    private UIDataIvtrItem mItemData;
    /// <summary>
    /// Defaults to -1 when Init is given no pack index.
    /// </summary>
    private int mPackIndex;
    /// <summary>
    /// Filled in ShowPreview and indexed by the cell callbacks. Each list must match the count its
    /// view was initialised with.
    /// </summary>
    private List<REFINE_ADDON_CONFIG> mBasePropLst;
    private List<REFINE_ADDON_CONFIG> mAddonPropLst;

    public override void OnInit() {
        base.OnInit();

        if(PreviewCloseBtn != null) {
            PreviewCloseBtn.SetOnClickCallback(PreviewCloseOnClick);
        }
    }

    public void Init(UEIvtrEquipSoul soul, From from, int packIndex = -1) {
        mFrom = from;
        mPackIndex = packIndex;

        UpdateItem(soul, mPackIndex);
    }

    public void UpdateItem(UEIvtrEquipSoul soul, int packIndex) {
        mPackIndex = packIndex;
        IvtrSoul = soul;
        var lst = UIDataUtil.GetLstIvtrItem();
        UIDataIvtrItem itemData = null;
        // The loop does not stop at a match, so the last entry with this template id wins. If
        // there is no match, null goes to the link hover.
        for(int i = 0; i < lst.Count; i++) {
            if(lst[i].tid == IvtrSoul.Tid) {
                itemData = lst[i];
            }
        }
        mItemData = itemData;

        //基本信息
        var hoverMsg = this.GetDialog<DlgEquipSoulHoverMsg>();
        if(hoverMsg != null) {
            hoverMsg.Init(IvtrSoul);
        }

        var operation = this.GetDialog<DlgEquipSoulHoverOperation>();
        if(operation != null) {
            operation.Init(IvtrSoul, mPackIndex);
            operation.Show(mFrom == From.ItemPack);
        }

        var linkHover = this.GetDialog<DlgItemHoverLink>();
        if(linkHover != null) {
            linkHover.Init(IvtrSoul, itemData);
        }

        // Closes the preview on every update, so a preview opened for an earlier soul does not
        // stay open.
        if(PreivewNode != null) {
            PreivewNode.SetActive(false);
        }
    }

    private void PreviewCloseOnClick() {
        if(PreivewNode != null) {
            PreivewNode.SetActive(false);
        }
    }

    public void ShowPreview() {
        if(PreivewNode != null) {
            PreivewNode.SetActive(true);
        }

        if(IvtrSoul != null) {
            mAddonPropLst = IvtrSoul.GetAllAddonPropLst();
            if(mAddonPropLst != null && AddonView != null) {
                // PropCellCreate reads mAddonPropLst by cell index, so the cell count comes from
                // that list.
                AddonView.Init(mAddonPropLst.Count, PropCellCreate);
                AddonView.UpdateView();
            }

            mBasePropLst = IvtrSoul.GetAllBasePropLst();
            if(mBasePropLst != null && BaseView != null) {
                BaseView.Init(mBasePropLst.Count, BasePropCellCreate);
                BaseView.UpdateView();
            }
        }
    }

    private void PropCellCreate(DlgGridCell cell, int index) {
        var prop = cell.GetCellComponent<UILabel>(0);
        if(prop != null) {
            StringBuilder txt = new StringBuilder();
            txt.Append(string.Format(UEGlobal.GetString("PROP_COLOR_NAME"), GetTypeDesc(mAddonPropLst[index])));
            txt.Append(GetValueDesc(mAddonPropLst[index]));
            prop.text = txt.ToString();
        }
    }

    private void BasePropCellCreate(DlgGridCell cell, int index) {
        var prop = cell.GetCellComponent<UILabel>(0);
        if(prop != null) {
            StringBuilder txt = new StringBuilder();
            txt.Append(string.Format(UEGlobal.GetString("PROP_COLOR_NAME"), GetTypeDesc(mBasePropLst[index])));
            txt.Append(GetValueDesc(mBasePropLst[index]));
            prop.text = txt.ToString();
        }
    }

    /// <summary>
    /// 取类型描述
    /// </summary>
    private string GetTypeDesc(REFINE_ADDON_CONFIG addonConf) {
        // Uses the data text when desc_text is positive and the data manager exists. Otherwise it
        // uses the localized key "ADDON_TYPE_" followed by prop_type.
        if(addonConf != null && addonConf.desc_text > 0 && UEGlobal.GetDataMan() != null) {
            return UEGlobal.GetDataMan().GetTextByID(addonConf.desc_text);
        }
        return UEGlobal.GetString("ADDON_TYPE_" + addonConf.prop_type);
    }

    /// <summary>
    /// 取数值描述
    /// </summary>
    private string GetValueDesc(REFINE_ADDON_CONFIG addonConf) {
        if(addonConf == null) {
            return string.Empty;
        }

        // Mastery and resistance types convert low and high through GetMasterOrResistFloat and
        // show percentages. Equal bounds give one value; otherwise the result is a "a% ~ b%"
        // range.
        if(UEGlobal.IsMasterOrResist((int)addonConf.prop_type)) {
            if(addonConf.low == addonConf.high) {
                return UEGlobal.GetMasterOrResistFloat((int)addonConf.low).ToString() + "%";
            }
            else {
                return UEGlobal.GetMasterOrResistFloat((int)addonConf.low).ToString() + "% ~ " + UEGlobal.GetMasterOrResistFloat((int)addonConf.high).ToString() + "%";
            }
        }

        // When diff is 0, the bounds are printed as they are. Otherwise they are multiplied by 100
        // and formatted with at most two decimals, so a product of 12.5 prints "12.5%" and 10
        // prints "10%".
        if(addonConf.diff == 0) {
            if(addonConf.low == addonConf.high) {
                return addonConf.low.ToString();
            }
            else {
                return addonConf.low + "~" + addonConf.high;
            }
        }
        else {
            if(addonConf.low == addonConf.high) {
                return (addonConf.low * 100.0f).ToString("0.##") + "%";
            }
            else {
                return (addonConf.low * 100.0f).ToString("0.##") + "% ~ " + (addonConf.high * 100.0f).ToString("0.##") + "%";
            }
        }
    }
}
