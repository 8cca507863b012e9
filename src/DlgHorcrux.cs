/*
 * Drives a horcrux panel. InitDisPlayDataAndPanel builds a filtered list of horcrux entries and
 * gives its count to the scroll view, whose create and select callbacks fill the cells and record
 * the chosen horcrux. Selecting a cell stores its id and data, saves the index on DlgHorcruxMain
 * and calls RefreshUI. RefreshUI asks the horcrux manager for the stage, shows the lock, upgrade
 * or break child that matches it, and hides the other two. The public methods ending in Re handle
 * unlock, break, upgrade and weapon-activation results: they refresh the matching cell and, when
 * the affected id is the selected one, the child views. mCurstageType holds the last stage shown,
 * so the break tween and effect node switch only when the panel enters or leaves Break.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgHorcrux : DlgPanel
{
    [SerializeField]
    public DlgScrollView HorScrollView;
    [SerializeField]
    public UILabel HorcruxNameLabel;
    [SerializeField]
    public DlgWeaponPreivew WeaponPreivew;
    [SerializeField]
    public DlgHorcruxLockChild LockChild;
    [SerializeField]
    public DlgHorcruxUpgradeChild UpgradeChild;
    [SerializeField]
    public DlgHorcruxBreakChild BreakChild;
    [SerializeField]
    public GameObject BreakEffectNode;
    /// <summary>
    /// Asset path of the looping effect attached under BreakEffectNode once in OnPostInit; after
    /// that, PlayerBreakEffect shows or hides it by toggling the node.
    /// </summary>
    public String BreakLoopEffectPath = "Effect&UI&Prefabs&UI_RenWuJiaoXiao";
    /// <summary>
    /// Asset path of the one-shot effect added under BreakEffectNode each time a break on the
    /// selected horcrux fails.
    /// </summary>
    public String BreakEffectPath = "Effect&UI&Prefabs&UI_ZuoQiJinJie";

    private UEHostHorcrux mHorMan = null;
    private List<UIDataHorcrux> mHorConfigLst = null;
    /// <summary>
    /// Id of the horcrux in the selected cell, 0 until the first selection; the result handlers
    /// compare incoming ids against it.
    /// </summary>
    private uint mCurSelectHorId = 0;
    private UIDataHorcrux mCurUIData = null;
    /// <summary>
    /// Stage shown by the last RefreshUI. It starts as Lock, so a first refresh that finds Break
    /// counts as a change and plays the break effect forward.
    /// </summary>
    private UEHostHorcrux.HorcruxStageType mCurstageType = UEHostHorcrux.HorcruxStageType.Lock;

    /// <summary>
    /// Tween group passed to UEUITools.PlayTween when a break on the selected horcrux fails.
    /// </summary>
    int mBreakFailTweenGroup = 11;
    /// <summary>
    /// Filter from the last InitDisPlayDataAndPanel call that got a non-null source list.
    /// </summary>
    HorcruxUIType cachedDisPlayType = HorcruxUIType.All;

    /// <summary>
    /// Initializes the three child views and caches the horcrux manager; RefreshUI does nothing
    /// while that manager is null.
    /// </summary>
    public override void OnPostInit()
    {
        base.OnPostInit();
        if (LockChild != null)
        {
            LockChild.Init();
        }

        if (UpgradeChild != null)
        {
            UpgradeChild.Init();
        }

        if (BreakChild != null)
        {
            BreakChild.Init();
        }

        mHorMan = UEGlobal.GetHostHorcruxMan();

        if (BreakEffectNode != null)
        {
            // Attached once here; PlayerBreakEffect then shows or hides the loop by toggling
            // BreakEffectNode, without adding the effect again.
            UEGlobal.GetUIMan().AddEffect(BreakLoopEffectPath, BreakEffectNode.transform);
        }
    }

    public void InitDisPlayDataAndPanel(HorcruxUIType type = HorcruxUIType.All)
    {
        List<UIDataHorcrux> moundmlist = UIDataUtil.GetLstHorcrux();
        // With no source list it returns before touching the cached type or the previous list.
        if (moundmlist == null)
            return;

        cachedDisPlayType = type;
        // All reuses the source list object itself. Any other type copies into a new list only the
        // non-null entries whose displayType equals the enum's int value.
        if (type == HorcruxUIType.All)
        {
            mHorConfigLst = moundmlist;
        }
        else
        {
            mHorConfigLst = new List<UIDataHorcrux>();
            for (int i = 0; i < moundmlist.Count; ++i)
            {
                if (moundmlist[i] != null && moundmlist[i].displayType == (int)type)
                {
                    mHorConfigLst.Add(moundmlist[i]);
                }
            }
        }

        if (HorScrollView != null && mHorConfigLst != null)
        {
            // The cell count comes from the filtered list, so the index in both callbacks indexes
            // mHorConfigLst.
            HorScrollView.Init(mHorConfigLst.Count, HorCellCreate, HorCellSelect);

            UIManager uiMan = UEGlobal.GetUIMan();
            if (mHorConfigLst.Count > 0)
            {
                if (uiMan != null)
                {
                    DlgHorcruxMain dlgHorMain = uiMan.GetDialog<DlgHorcruxMain>();
                    if (dlgHorMain != null)
                    {
                        // Restores the index last selected through DlgHorcruxMain; a value out of
                        // range, such as 5 with a filtered list of 3, falls back to 0.
                        int horIndex = dlgHorMain.curHorcIndex;
                        if (horIndex < 0 || horIndex >= mHorConfigLst.Count)
                            horIndex = 0;
                        HorScrollView.UpdateView(horIndex);
                        HorScrollView.ScrollToCell(horIndex);
                    }
                }
                else
                {
                    // Without a UI manager the first entry is shown; when the manager exists but
                    // DlgHorcruxMain does not, nothing is selected here.
                    HorScrollView.UpdateView(0);
                    HorScrollView.ScrollToCell(0);
                }
            }
        }
    }

    /// <summary>
    /// Scroll view create callback: binds the cell at index to the entry at the same position in
    /// mHorConfigLst.
    /// </summary>
    private void HorCellCreate(DlgGridCell cell, int index)
    {
        DlgHorcruxCell horCell = cell as DlgHorcruxCell;
        if (horCell != null)
        {
            horCell.Init(mHorConfigLst[index]);
        }
    }

    /// <summary>
    /// Scroll view select callback. Cells of other types are ignored; otherwise it records the
    /// selection and redraws the preview and the child views.
    /// </summary>
    private void HorCellSelect(DlgGridCell cell, int index)
    {
        DlgHorcruxCell horCell = cell as DlgHorcruxCell;
        if (horCell != null)
        {
            UIManager uiMan = UEGlobal.GetUIMan();
            if (uiMan != null)
            {
                DlgHorcruxMain dlgHorMain = uiMan.GetDialog<DlgHorcruxMain>();
                if (dlgHorMain != null)
                {
                    // Stored on DlgHorcruxMain so a later InitDisPlayDataAndPanel can scroll back
                    // to this position.
                    dlgHorMain.curHorcIndex = index;
                }
            }
            mCurSelectHorId = horCell.GetHorId();
            mCurUIData = horCell.GetUIData();
            if (HorcruxNameLabel != null)
            {
                // The name is read from the list entry at index, while the id and data come from
                // the cell itself.
                HorcruxNameLabel.text = mHorConfigLst[index].name;
            }
            if (WeaponPreivew != null)
            {
                WeaponPreivew.RefreshUIByHorcrux(mCurSelectHorId, 0, 1, 0);
            }
            RefreshUI();
        }
    }

    /// <summary>
    /// Any stage other than Lock and Break is treated as the upgrade stage. The visible child gets
    /// mCurUIData through ResetHorcruxInfo.
    /// </summary>
    private void RefreshUI()
    {
        if (mHorMan != null)
        {
            UEHostHorcrux.HorcruxStageType stageType = mHorMan.GetHorStage(mCurSelectHorId);
            if (stageType == UEHostHorcrux.HorcruxStageType.Lock)
            {
                if (LockChild != null)
                {
                    LockChild.Show();
                    LockChild.ResetHorcruxInfo(mCurUIData);
                }

                if (UpgradeChild != null)
                {
                    UpgradeChild.Hide();
                }

                if (BreakChild != null)
                {
                    BreakChild.Hide();
                }
            }
            else if (stageType == UEHostHorcrux.HorcruxStageType.Break)
            {
                if (LockChild != null)
                {
                    LockChild.Hide();
                }

                if (UpgradeChild != null)
                {
                    UpgradeChild.Hide();
                }

                if (BreakChild != null)
                {
                    BreakChild.Show();
                    BreakChild.ResetHorcruxInfo(mCurUIData);
                }

            }
            else
            {
                if (LockChild != null)
                {
                    LockChild.Hide();
                }

                if (UpgradeChild != null)
                {
                    UpgradeChild.Show();
                    UpgradeChild.ResetHorcruxInfo(mCurUIData);
                }

                if (BreakChild != null)
                {
                    BreakChild.Hide();
                }
            }

            // Leaving Break plays tween 9 backward and hides the effect node, and entering Break
            // plays it forward and shows the node. Changes between other stages only update the
            // stored stage.
            if (mCurstageType != stageType)
            {
                if (mCurstageType == UEHostHorcrux.HorcruxStageType.Break)
                {
                    PlayerBreakEffect(false);
                }
                if (stageType == UEHostHorcrux.HorcruxStageType.Break)
                {
                    PlayerBreakEffect(true);
                }
                mCurstageType = stageType;
            }
        }
    }

    /// <summary>
    /// Called after an unlock: refreshes that horcrux's cell, and also the child views when it is
    /// the selected one.
    /// </summary>
    public void UnlockHorcrux(uint horcruxId)
    {
        RefreshCellInfo(horcruxId);
        if (horcruxId == mCurSelectHorId)
        {
            RefreshUI();
        }
    }

    /// <summary>
    /// On success it refreshes the child views, even when horcruxId is not the selected one, and
    /// then the cell. On failure it reacts only for the selected horcrux: it plays the fail tween,
    /// adds the one-shot effect and forwards the result to BreakChild.
    /// </summary>
    public void HorcruxBreakRe(uint horcruxId, bool success)
    {
        if (success)
        {
            RefreshUI();
            RefreshCellInfo(horcruxId);
        }
        else
        {
            if (horcruxId == mCurSelectHorId)
            {
                UEUITools.PlayTween(this, mBreakFailTweenGroup, true);
                //播放失败闪烁
                if (BreakEffectNode != null)
                {
                    UEGlobal.GetUIMan().AddEffect(BreakEffectPath, BreakEffectNode.transform);
                }
                if (BreakChild != null)
                {
                    BreakChild.BreakRe(horcruxId, success);
                }

            }
        }
    }

    /// <summary>
    /// If the upgrade moved the selected horcrux into Break, the whole panel is redrawn so the
    /// break child replaces the upgrade child. Otherwise UpgradeChild updates the attribute at
    /// attrIndex.
    /// </summary>
    public void HorcruxUpgradeRe(uint horcruxId, int attrIndex)
    {
        RefreshCellInfo(horcruxId);
        if (horcruxId == mCurSelectHorId)
        {
            if (mHorMan != null)
            {
                UEHostHorcrux.HorcruxStageType stageType = mHorMan.GetHorStage(mCurSelectHorId);
                if (stageType == UEHostHorcrux.HorcruxStageType.Break)
                {
                    RefreshUI();
                }
                else
                {
                    if (UpgradeChild != null)
                    {
                        UpgradeChild.HorcruxUpgradeRe(horcruxId, attrIndex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Activation moves from one horcrux to another, so both cells are refreshed and both children
    /// re-read the active state.
    /// </summary>
    public void ActiveWeaponRe(uint oldHorcurxId, uint newHorcruxId)
    {
        RefreshCellInfo(oldHorcurxId);
        RefreshCellInfo(newHorcruxId);
        if (UpgradeChild != null)
        {
            UpgradeChild.RefreshActive();
        }

        if (BreakChild != null)
        {
            BreakChild.RefreshActive();
        }
    }

    /// <summary>
    /// Linear search over the created cells; it stops at the first cell with a matching id and does
    /// nothing when none match.
    /// </summary>
    public void RefreshCellInfo(uint horcruxId)
    {
        if (HorScrollView != null)
        {
            for (int i = 0; i < HorScrollView.GetCellCount(); ++i)
            {
                DlgHorcruxCell cell = HorScrollView.GetCell(i) as DlgHorcruxCell;
                if (cell != null && cell.GetHorId() == horcruxId)
                {
                    cell.RefreshHorState();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// true plays tween group 9 forward and shows the node; false plays the tween backward and
    /// hides the node.
    /// </summary>
    private void PlayerBreakEffect(bool forward)
    {
        UEUITools.PlayTween(this, 9, forward);
        if (BreakEffectNode != null)
        {
            BreakEffectNode.SetActive(forward);
        }
    }
}
