/*
 * Shows the unlock panel for a selected horcrux, split into a conditions tab and an attributes
 * tab. ResetHorcruxInfo fills the condition grid from the host horcrux manager and shows the
 * unlock button only when every condition can be activated. It builds one attribute list from the
 * max-stage attributes followed by the flattened break-attribute add-ons. From the same data it
 * sums a fight-power bonus. The grid callbacks read the lists that ResetHorcruxInfo stored, so it
 * must run before the views draw. UnlockClickHandler checks the conditions again and then sends
 * the unlock command.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgHorcruxLockChild : DlgChild
{
    /*tab*/
    public DlgSimpleTabView TabView;//tab条
    //解锁条件
    public GameObject ConditionNode;
    public DlgGridView ConditionView;
    //解锁后属性
    public GameObject AttrNode;
    public DlgScrollView AttrView;
    //加成
    public GameObject PowerNode;
    public UILabel PowerLabel;

    public DlgButton UnlockBtn;

    public UILabel DescLabel;

    private UEHostHorcrux mHorMan;

    /// <summary>
    /// Set by ResetHorcruxInfo and sent by UnlockClickHandler.
    /// </summary>
    private uint mCurSelectHorId;

    private List<UnLockCondition> UnlockConditionLst;

    private List<HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM> AttrLst;
    /// <summary>
    /// Kept so the fight-power sum can add each break attribute's own power.
    /// </summary>
    private List<BreakAttribute> mBreakAttributeLst;
    /// <summary>
    /// The flattened add-ons fill the attribute rows that come after AttrLst.
    /// </summary>
    private List<AddonProp> mAddons;
    public override void Init()
    {
        base.Init();

        // The manager is fetched once here; if it is null, ResetHorcruxInfo skips every section
        // that depends on it.
        mHorMan = UEGlobal.GetHostHorcruxMan();
        if (UnlockBtn != null)
        {
            UnlockBtn.SetOnClickCallback(UnlockClickHandler);
        }
    }

    public void ResetHorcruxInfo(UIDataHorcrux uiData)
    {
        if (uiData == null)
        {
            return;
        }

        mCurSelectHorId = uiData.tid;

        if (mHorMan != null)
        {
            //用GRID
            UnlockConditionLst = mHorMan.GetUnlockCondition(mCurSelectHorId);
            if (UnlockConditionLst != null)
            {
                if (ConditionView != null)
                {
                    ConditionView.Init(UnlockConditionLst.Count, UnlockConditonCellCreate);
                    ConditionView.UpdateView();
                }

                //解锁按钮
                bool AllFinish = true;
                for (int i = 0; i < UnlockConditionLst.Count; i++)
                {
                    if (!UnlockConditionLst[i].CanActive())
                    {
                        AllFinish = false;
                        break;
                    }
                }

                if (UnlockBtn != null)
                {
                    UnlockBtn.Show(AllFinish);
                }
            }

            HORCRUX_CONFIG horConfig = UEHostHorcrux.GetHorcruxConfig(mCurSelectHorId);
            if (horConfig == null)
            {
                // Returning here also skips the tab reset and the description update.
                return;
            }

            // Attributes are taken at maxStage, so the panel previews the fully upgraded values.
            AttrLst = mHorMan.GetHorcruxAttrInfo(mCurSelectHorId, horConfig.maxStage);

            //属性加成
            mBreakAttributeLst = mHorMan.GetBreakAttributes(mCurSelectHorId, horConfig.maxStage);

            mAddons = new List<AddonProp>();
            for (int i = 0; i < mBreakAttributeLst.Count; i++)
            {
                mAddons.AddRange(mBreakAttributeLst[i].Addons);
            }

            // Attribute rows come first, then add-on rows. For example, 3 attributes and 2 add-ons
            // give 5 rows: indices 0 to 2 are attributes and 3 to 4 are add-ons.
            int itemNum = 0;
            if (AttrLst != null)
            {
                itemNum += AttrLst.Count;
            }
            if (mAddons != null)
            {
                itemNum += mAddons.Count;
            }

            if (AttrLst != null && AttrView != null)
            {
                // The view is only set up when AttrLst exists, because AttrCellCreate indexes into
                // it.
                AttrView.Init(itemNum, AttrCellCreate);
                AttrView.UpdateView();
            }
            //计算总加成
            int sumPower = 0;
            for (int i = 0; AttrLst != null && i < AttrLst.Count; i++)
            {
                // Each attribute counts its base power plus the per-step power times the upper
                // limit, e.g. 100 + 10 × 5 = 150.
                sumPower += AttrLst[i].fight_power_base + AttrLst[i].power_each_up * AttrLst[i].upper_limit;
            }

            for (int i = 0; i < mBreakAttributeLst.Count; i++)
            {
                sumPower += mBreakAttributeLst[i].GetFightPower();
            }

            // A total of zero or less hides the bonus node instead of showing "+0".
            if (sumPower > 0)
            {
                if (PowerNode != null)
                {
                    PowerNode.SetActive(true);
                }
                if (PowerLabel != null)
                {
                    PowerLabel.text = "+" + sumPower;
                }
            }
            else
            {
                if (PowerNode != null)
                {
                    PowerNode.SetActive(false);
                }
            }
        }
        if (TabView != null)
        {
            TabView.Init(TabCellSelect);
            // The panel always reopens on tab 0, the unlock conditions.
            TabView.UpdateView(0);
        }


        if (DescLabel != null)
        {
            DescLabel.text = uiData.desc;
        }
    }

    //选中某个cell
    private void TabCellSelect(DlgGridCell cell, int index)
    {
        if (ConditionNode != null)
        {
            ConditionNode.SetActive(index == 0);
        }
        if (AttrNode != null)
        {
            AttrNode.SetActive(index == 1);
        }
    }

    private void UnlockConditonCellCreate(DlgGridCell cell, int index)
    {
        DlgHorcruxCondtionCell CondCell = cell as DlgHorcruxCondtionCell;
        if (CondCell != null)
        {
            CondCell.SetInfo(UnlockConditionLst[index]);
        }
    }

    private void AttrCellCreate(DlgGridCell cell, int index)
    {
        // Component 0 is the attribute name and component 1 is its value.
        UILabel AttrLabel = cell.GetCellComponent<UILabel>(0);
        UILabel ValLabel = cell.GetCellComponent<UILabel>(1);
        if (AttrLabel != null)
        {
            if (index < AttrLst.Count)
            {
                // The string key comes from the attribute type plus one, e.g. attrType 0 looks up
                // "MOUNT_ATTR1".
                AttrLabel.text = UEGlobal.GetString(("MOUNT_ATTR" + (AttrLst[index].attrType + 1).ToString()));
            }
            else
            {
                AttrLabel.text = mAddons[index-AttrLst.Count].GetPropTypeDesc();
            }
        }

        if (ValLabel != null)
        {
            if (index < AttrLst.Count)
            {
                // The shown value is the max plus the base value, with a leading "+".
                ValLabel.text = "+" + (AttrLst[index].attr_max + AttrLst[index].attr_base).ToString();
            }
            else
            {
                // Add-on rows subtract AttrLst.Count to get their position in mAddons.
                ValLabel.text = mAddons[index - AttrLst.Count].GetValueToString();
            }
        }
    }

    private void UnlockClickHandler()
    {
       //检查条件
       
        //unlockcondition
        bool AllFinish = true;
        // The conditions are checked again on click because they may have changed since the button
        // was shown; with no list at all, AllFinish stays true.
        if (UnlockConditionLst != null)
        {
            for (int i = 0; i < UnlockConditionLst.Count; i++)
            {
                if (!UnlockConditionLst[i].CanActive())
                {
                    AllFinish = false;
                    break;
                }
            }
        }

        //解锁
        if (AllFinish)
        {
            // Sends only the id; any change to this panel after the unlock has to come from
            // elsewhere.
            UEC2SCmd.HorcruxUnlock(mCurSelectHorId);
        }
    }
}
