/*
 * Fills the message part of the equipment soul hover: the soul icon, the base property or item
 * description, the addon lines and a suit bonus grid. If the soul has a base addon property, it
 * shows that property, the reinforce level and the part icon. Otherwise it shows the item's
 * description text and hides the part node. It then counts the equipment in the host's equipment
 * pack whose inlaid soul has the same suit id. SuiteCellCreate grays each suit tier that needs
 * more souls than that count.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 装备碎魂 信息提示
/// </summary>
public class DlgEquipSoulHoverMsg : DlgChild {
    public DlgEquipSoulItem SoulItem;
    /// <summary>
    /// 绑定图标
    /// </summary>
    public UISprite LockIcon;
    public GameObject PartNode;
    public UISprite PartIcon;
    public UILabel ReinforceLv;
    public UILabel BasePropTitle;
    public UILabel BasePropLabel;
    public UILabel AddonPropLabel;
    public DlgGridView SuitInfoView;

    /// <summary>
    /// Computed in Init and read by SuiteCellCreate for every grid cell.
    /// </summary>
    private int mSuiteSoulNum;
    List<SuiteInfo> mSuiteLst;

    public void Init(UEIvtrEquipSoul soul) {
        if(SoulItem != null) {
            SoulItem.SetItem(soul);
        }

        if(soul.BaseAddonProp != null) {
            if(BasePropTitle != null)
                BasePropTitle.text = UEGlobal.GetString("BASE_PROP");
            if(BasePropLabel!=null)
                BasePropLabel.text = soul.BaseAddonProp.GetDesc();
            if(ReinforceLv != null)
                ReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_PROP_REINFORCE_LV"), soul.GetReinforceLv().ToString());
            if(PartNode != null) {
                PartNode.SetActive(true);
                UEUITools.SetSpriteName(PartIcon, soul.GetPartIcon(), UEUITools.SpriteSetType.None);
            }
        }
        else {
            var lst = UIDataUtil.GetLstIvtrItem();
            UIDataIvtrItem itemData = null;
            // Stops at the first entry whose template id matches the soul.
            for(int i = 0; i < lst.Count; i++) {
                if(lst[i].tid == soul.Tid) {
                    itemData = lst[i];
                    break;
                }
            }
            if(itemData != null && BasePropLabel != null) {
                BasePropLabel.text = UIUtility.ParseText(itemData.desc);
            }

            if(BasePropTitle != null) {
                BasePropTitle.text = UEGlobal.GetString("ITEM_INTRODUCE");
            }

            if(ReinforceLv != null) {
                ReinforceLv.text = string.Empty;
            }
            if(PartNode != null) {
                PartNode.SetActive(false);
            }
        }

        if(soul.AddonPropLst != null) {
            StringBuilder strBuilder = new StringBuilder();
            // An empty addon list shows four "empty" placeholder lines. A null list leaves the
            // label's previous text in place.
            if(soul.AddonPropLst.Count == 0) {
                for(int i = 0; i < 4; i++) {
                    strBuilder.Append(UEGlobal.GetString("EQUIP_SOUL_ADDON_EMPTY"));
                    strBuilder.AppendLine();
                }
            }
            else {
                for(int i = 0; i < soul.AddonPropLst.Count; i++) {
                    strBuilder.Append(soul.AddonPropLst[i].GetDesc());
                    strBuilder.AppendLine();
                }
            }
            if(AddonPropLabel != null) {
                AddonPropLabel.text = strBuilder.ToString();
            }
        }

        //碎魂匹配
        mSuiteSoulNum = 0;
        if(soul.DBEssence != null) {
            uint idSuit = soul.DBEssence.id_suit;
            UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
            if(pack != null) {
                for(int i = 0; i < pack.GetSize(); i++) {
                    UEIvtrItem ivtrItem = pack.GetItem(i, false);
                    if(ivtrItem != null && ivtrItem.ClassID == IVTR_ITEMCLASS.ICID_EQUIP) {
                        var equip = ivtrItem as UEIvtrEquip;
                        if(equip != null) {
                            UEIvtrEquipSoul equipSoul = equip.GetInlayEquipSoul();
                            // Only souls inlaid in equipment in this pack are counted, so the
                            // hovered soul counts only if it sits in one of those items.
                            if(equipSoul != null && equipSoul.DBEssence != null && equipSoul.DBEssence.id_suit == idSuit) {
                                mSuiteSoulNum++;
                            }
                        }
                    }
                }
            }
        }

        // Kept for SuiteCellCreate. A null list creates no cells.
        mSuiteLst = soul.GetSuitProp();
        int count = 0;
        if(mSuiteLst != null)
            count = mSuiteLst.Count;
        if(SuitInfoView != null) {
            SuitInfoView.Init(count, SuiteCellCreate);
            SuitInfoView.UpdateView();
        }
    }

    private void SuiteCellCreate(DlgGridCell cell, int index) {
        SuiteInfo suitInfo = mSuiteLst[index];
        StringBuilder strTmp = new StringBuilder();
        // Addon lines are separated by newlines, with none after the last one.
        for(int i = 0; i < suitInfo.addonLst.Count; i++) {
            strTmp.Append(suitInfo.addonLst[i].GetDesc());
            if(i < suitInfo.addonLst.Count - 1) {
                strTmp.AppendLine();
            }
        }
        string strDesc = string.Format(UEGlobal.GetString("EQUIP_SOUL_SUITE_PROP"), suitInfo.SoulNum, strTmp.ToString());
        var txt = cell.GetCellComponent<UILabel>(0);
        if(txt != null) {
            txt.text = strDesc;
        }

        // Example: with 3 matching souls, tiers needing 2 or 3 souls show normally and a tier
        // needing 4 is grayed.
        if(mSuiteSoulNum >= suitInfo.SoulNum) {
            cell.SetGray(false);
        }
        else {
            cell.SetGray(true);
        }
    }
}
