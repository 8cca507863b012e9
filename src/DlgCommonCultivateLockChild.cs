/*
 * Fills the locked-state panel for one cultivate entry, with one tab for its unlock conditions and
 * another for the attributes it gives at its highest stage. ResetCultivateInfo builds both grid
 * views, the power total and the unlock button, then resets the tab view to the conditions tab.
 * The grids read the stored lists through their cell callbacks, so those lists are assigned before
 * each grid's Init and UpdateView run. Pressing unlock checks the conditions again before sending
 * the unlock operation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通用界面的属性面板
/// </summary>
public class DlgCommonCultivateLockChild : DlgChild
{
    //标签状态
    public DlgSimpleTabView TabView;
    //解锁条件
    public GameObject ConditionNode;
    public DlgGridView ConditionView;
    //属性显示
    public GameObject AttrNode;
    public DlgGridView AttrView;
    //战力显示
    public GameObject PowerNode;
    public UILabel PowerLabel;
    //解锁按钮
    public DlgButton UnlockBtn;
    //解锁状态说明
    public UILabel DescLabel;

    //存储静态配置信息结构
    private UECultivateInfo mCultivateInfo;
    //解锁条件
    private List<UECultivateUnlockCondition> mUnlockConditionLst = null;
    //属性信息
    private List<UECultivateInfo.CultivateAttr> mAttrLst = null;
    //突破属性信息
    private List<BreakAttribute> mBreakAttributeLst = null;
    //属性
    private List<AddonProp> mAddons;

    public DlgCommonCultivateLockChild()
    {

    }

    public override void OnInit()
    {
        base.OnInit();
        if (UnlockBtn != null)
        {
            UnlockBtn.SetOnClickCallback(UnlockClickHandler);
        }
    }

    //刷新各个属性
    public void ResetCultivateInfo(UECultivateInfo info)
    {
        // A null info is ignored, and the panel keeps showing the previous entry.
        if (info == null)
        {
            return;
        }

        mCultivateInfo = info;

        if (mCultivateInfo != null)
        {
            //刷新解锁条件
            mUnlockConditionLst = mCultivateInfo.GetUnlockCondition();
            if (mUnlockConditionLst != null)
            {
                if (ConditionView != null)
                {
                    ConditionView.Init(mUnlockConditionLst.Count, UnlockConditonCellCreate);
                    ConditionView.UpdateView();
                }

                //显示解锁按钮条件
                bool allCan2Unlock = true;
                for (int i = 0; i < mUnlockConditionLst.Count; i++)
                {
                    if (!mUnlockConditionLst[i].CanActive())
                    {
                        allCan2Unlock = false;
                        break;
                    }
                }
                if (UnlockBtn != null)
                {
                    UnlockBtn.Show(allCan2Unlock);
                }
            }

            //刷新属性
            mAttrLst = mCultivateInfo.GetMaxStageAttr();
            mBreakAttributeLst = mCultivateInfo.GetMaxStageBreakAttributes();

            mAddons = new List<AddonProp>();
            List<AddonProp> rawAddon = new List<AddonProp>();

            // Addons from the max-stage attributes and from the max-stage break attributes go into
            // one list, and MergeAddons combines them before display.
            for (int i = 0; i < mAttrLst.Count; i++)
            {
                AddonProp addon = mAttrLst[i].GetMaxAddon();
                if (addon != null)
                {
                    rawAddon.Add(addon);
                }
            }

            for (int i = 0; i < mBreakAttributeLst.Count; i++)
            {
                List<AddonProp> adds = mBreakAttributeLst[i].Addons;
                if (adds != null)
                    rawAddon.AddRange(adds);
            }
            mAddons = UEPropUtil.MergeAddons(rawAddon);

            if (mAddons != null && AttrView != null)
            {
                AttrView.Init(mAddons.Count, AttrCellCreate);
                AttrView.UpdateView();
            }

            //刷新战力
            int fightPowerSum = 0;
            for (int i = 0; i < mAttrLst.Count; i++)
            {
                fightPowerSum += mAttrLst[i].GetPower();
            }
           
            for (int i = 0; i < mBreakAttributeLst.Count; i++)
            {
                fightPowerSum += mBreakAttributeLst[i].GetFightPower();
            }

            if (fightPowerSum > 0)
            {
                if (PowerNode != null)
                {
                    PowerNode.SetActive(true);
                }
                if (PowerLabel != null)
                {
                    PowerLabel.text = "+" + fightPowerSum;
                }
            }
            else if (PowerNode != null)
            {
                PowerNode.SetActive(false);
            }
        }

        if (TabView != null)
        {
            TabView.Init(TabCellSelect);
            // Selecting index 0 each time an entry is set returns the panel to the conditions tab.
            TabView.UpdateView(0);
        }
    }

    private void TabCellSelect(DlgGridCell cell, int index)
    {
        if(ConditionNode != null)
        {
            // Index 0 shows conditions and index 1 shows attributes; any other index hides both.
            ConditionNode.SetActive(index == 0);
        }

        if (AttrNode != null)
        {
            AttrNode.SetActive(index == 1);
        }
    }



    private void UnlockConditonCellCreate(DlgGridCell cell, int index)
    {
        DlgCommonCultivateConditionCell cultivateConditionCell = cell as DlgCommonCultivateConditionCell;
        if (cultivateConditionCell != null)
        {
            // The index comes from the grid, which was sized from this list's Count.
            cultivateConditionCell.SetInfo(mUnlockConditionLst[index]);
        }
    }

    private void AttrCellCreate(DlgGridCell cell, int index)
    {
        UILabel attrTitle = cell.GetCellComponent<UILabel>(0);
        UILabel attrValue = cell.GetCellComponent<UILabel>(1);

        if (attrTitle != null)
        {
            // Each cell reads the merged list, so rows show the merged entries, not the raw
            // per-attribute addons.
            attrTitle.text = mAddons[index].GetPropTypeDesc();
        }

        if (attrValue != null)
        {
            attrValue.text = mAddons[index].GetValueToString();
        }
    }

    private void UnlockClickHandler()
    {
        // The conditions are checked again at click time instead of relying on the button's
        // visibility. With no stored list, the check passes.
        bool allCan2Unlock = true;
        if (mUnlockConditionLst != null)
        {
            for (int i = 0; i < mUnlockConditionLst.Count; i++)
            {
                if (!mUnlockConditionLst[i].CanActive())
                {
                    allCan2Unlock = false;
                    break;
                }
            }
        }

        if (allCan2Unlock)
        {
            // Sends the UNLOCK operation with the mapped storage id and the entry's cultivate id.
            uint storage = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCultivateInfo.Storage);
            UEC2SCmd.GeneralGrowthOp(UECommonCultivateDef.OpType.UNLOCK, (int)storage, (int)mCultivateInfo.CultivateId);
        }
    }
}
