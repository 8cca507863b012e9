/*
 * Shows the detail of the shape picked in the shape list: its name, lock state and unlock
 * progress, the servants required to unlock it, its active and passive luck skills, and a two-tab
 * area for servant info or awake info. Init takes the selected cell, runs Refresh, then builds the
 * skill and detail tabs. OnShow reruns Refresh and RefreshTab. Clicking a servant cell hides the
 * shape list and opens DlgServantInfo, whose back callback shows the list again.
 */
using System;
using UnityEngine;

public class DlgServantShapeDetail : DlgChild
{
    public DlgGridView RequireServantView;

    public DlgGridView ServantInfoView;

    /// <summary>
    /// 形象名称
    /// </summary>
    public UILabel Name;

    /// <summary>
    /// 形象锁定显示内容
    /// </summary>
    public GameObject LockRoot;

    /// <summary>
    /// 形象解锁显示内容
    /// </summary>
    public GameObject UnlockRoot;

    /// <summary>
    /// 解锁状态进度
    /// </summary>
    public GameObject LockStateObj;

    /// <summary>
    /// 形象解锁按钮
    /// </summary>
    public DlgButton UnlockBtn;

    /// <summary>
    /// 形象解锁进度
    /// </summary>
    public UILabel Progress;

    public DlgSimpleTabView SkillTabView;
    public DlgServantSkillCell SkillCell;
    public DlgServantSkillCell PassiveSkillCell;

    public GameObject SkillObj;
    public GameObject PassiveSkillObj;

    /// <summary>
    /// 给召唤师添加技能按钮
    /// </summary>
    public DlgButton ActiveSkillBtn;

    /// <summary>
    /// 未解锁时的显示对象
    /// </summary>
    public GameObject beforeUnlock;

    /// <summary>
    /// 解锁后的显示对象
    /// </summary>
    public GameObject afterUnlock;

    public DlgTabView ServantShapeDetailTab;

    /// <summary>
    /// These are the tab indexes for ServantShapeDetailTab. Tab_Count sizes the label array, so any
    /// new tab must be added before it.
    /// </summary>
    enum TabType
    {
        Tab_ServantInfo,
        Tab_ServantAwake,
        Tab_Count,
    }

    private SERVANT_SHAPE_CONFIG mServantConf;

    private DlgServantShapeCell mShapeCell;

    /// <summary>
    /// The companions required to unlock this appearance; it is empty when there is no host servant,
    /// and the code below indexes it without checking.
    /// </summary>
    private SERVANT_SHAPE_CONFIG.SERVANT_REQ[] mUnlockServants;

    /// <summary>
    /// Counts the required servants that meet their requirement. Refresh resets it to zero, and
    /// OnCreateGridCell increments it as RequireServantView builds its cells.
    /// </summary>
    private int mCurMeetServantCount;

    private bool mCanUnlockShape;

    /// <summary>
    /// The tab to restore when RefreshTab runs. It is kept on Tab_ServantInfo while the awake area
    /// is limited.
    /// </summary>
    private int _CurTabIndex = 0;

    public void Init(DlgServantShapeCell shapeCell)
    {
        mShapeCell = shapeCell;
        mServantConf = shapeCell.ShapeConf;
        // Refresh must run first, because it fills mUnlockServants, whose length the tab callbacks
        // use as their cell count.
        Refresh();

        if (SkillTabView != null)
        {
            SkillTabView.Init(OnSelectSkillTabCell);
            SkillTabView.UpdateView(0);
        }

        //设置界面标签文字
        string[] strs = new string[(int)TabType.Tab_Count];

        for (int i = 0; i < strs.Length; ++i)
        {
            // The label keys are 1-based: ServantShapeDetail_Tab1 for the info tab and
            // ServantShapeDetail_Tab2 for the awake tab.
            strs[i] = UEGlobal.GetString("ServantShapeDetail_Tab" + (i + 1));
        }

        if (ServantShapeDetailTab != null)
        {
            ServantShapeDetailTab.Init(strs, OnSelectTab);

            // The dialog opens on the awake tab unless that area is limited, in which case the
            // info tab is selected. Either way, _CurTabIndex copies the tab the view actually
            // selected.
            if (UEGlobal.IsLimited(UEConfig.LimitArea.TEMP_CLOSE_SERVANT_SHAPE_AWAKE))
            {
                ServantShapeDetailTab.UpdateView((int)TabType.Tab_ServantInfo);
                _CurTabIndex = ServantShapeDetailTab.CurSelectlIndex;
            }
            else
            {
                ServantShapeDetailTab.UpdateView((int)TabType.Tab_ServantAwake);
                _CurTabIndex = ServantShapeDetailTab.CurSelectlIndex;
            }
        }
    }
    private void OnSelectTab(DlgGridCell item, int index)
    {
        if (UEGlobal.IsLimited(UEConfig.LimitArea.TEMP_CLOSE_SERVANT_SHAPE_AWAKE))
        {
            _CurTabIndex = (int)TabType.Tab_ServantInfo;
        }
        else
        {
            _CurTabIndex = index;
        }

        // Both content areas are hidden first, and then only the area for the chosen tab is shown
        // again.
        if (ServantInfoView != null)
        {
            ServantInfoView.transform.gameObject.SetActive(false);
        }

        DlgAwakeInfo awakeInfo = UEGlobal.GetUIMan().GetDialog<DlgAwakeInfo>();
        if (awakeInfo != null)
        {
            awakeInfo.transform.gameObject.SetActive(false);
        }

        if (index == (int)TabType.Tab_ServantInfo)
        {
            if (ServantInfoView != null)
            {
                ServantInfoView.transform.gameObject.SetActive(true);
                // One cell is built per required servant, filled by OnCreateInfoCell.
                ServantInfoView.Init(mUnlockServants.Length
                    , OnCreateInfoCell
                    , OnSelectGridCell);

                ServantInfoView.UpdateView(-1);
            }
        }
        else if (index == (int)TabType.Tab_ServantAwake)
        {
            if (awakeInfo != null)
            {
                awakeInfo.transform.gameObject.SetActive(true);
                awakeInfo.SetInfo(mShapeCell);
            }
        }
    }

    /// <summary>
    /// Redoes the tab display after OnShow. It shows the content for _CurTabIndex, rebuilds the tab
    /// bar with the same labels, and reselects _CurTabIndex, or the info tab while the awake area
    /// is limited.
    /// </summary>
    private void RefreshTab()
    {
        if (ServantInfoView != null)
        {
            ServantInfoView.transform.gameObject.SetActive(false);
        }

        DlgAwakeInfo awakeInfo = UEGlobal.GetUIMan().GetDialog<DlgAwakeInfo>();
        if (awakeInfo != null)
        {
            awakeInfo.transform.gameObject.SetActive(false);
        }

        if (_CurTabIndex == (int)TabType.Tab_ServantInfo)
        {
            if (ServantInfoView != null)
            {
                ServantInfoView.transform.gameObject.SetActive(true);
                ServantInfoView.Init(mUnlockServants.Length
                    , OnCreateInfoCell
                    , OnSelectGridCell);

                ServantInfoView.UpdateView(-1);
            }
        }
        else if (_CurTabIndex == (int)TabType.Tab_ServantAwake)
        {
            if (awakeInfo != null)
            {
                awakeInfo.transform.gameObject.SetActive(true);
                awakeInfo.SetInfo(mShapeCell);
            }
        }

        //设置界面标签文字
        string[] strs = new string[(int)TabType.Tab_Count];

        for (int i = 0; i < strs.Length; ++i)
        {
            strs[i] = UEGlobal.GetString("ServantShapeDetail_Tab" + (i + 1));
        }

        if (ServantShapeDetailTab != null)
        {
            ServantShapeDetailTab.Init(strs, OnSelectTab);

            if (UEGlobal.IsLimited(UEConfig.LimitArea.TEMP_CLOSE_SERVANT_SHAPE_AWAKE))
            {
                ServantShapeDetailTab.UpdateView((int)TabType.Tab_ServantInfo);
            }
            else
            {
                ServantShapeDetailTab.UpdateView(_CurTabIndex);
            }
        }
    }

    private void OnSelectSkillTabCell(DlgGridCell cell, int index)
    {
        // Tab_2 of the simple tab view selects the passive skill; any other index shows the active
        // skill.
        ShowSkill(index == (int)DlgSimpleTabView.Tab_Type.Tab_2);
    }

    private void ShowSkill(bool isPassive)
    {
        if (SkillObj != null)
        {
            SkillObj.SetActive(!isPassive);
        }

        if (PassiveSkillObj != null)
        {
            PassiveSkillObj.SetActive(isPassive);
        }
    }

    private void Refresh()
    {
        if (mShapeCell == null)
        {
            return;
        }

        // The count must be zeroed before the grid rebuild below, otherwise met servants from
        // earlier refreshes would pile up in the progress text.
        mCurMeetServantCount = 0;

        mUnlockServants = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetRequireServants(mServantConf.id) : new SERVANT_SHAPE_CONFIG.SERVANT_REQ[0];
        mCanUnlockShape = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().CanUnlockServantShape(mServantConf.id) : false;

        if (Name != null)
        {
            Name.text = mServantConf.name;
        }

        LockRoot.SetActive(!mShapeCell.IsUnlock);
        UnlockRoot.SetActive(mShapeCell.IsUnlock);
        beforeUnlock.SetActive(!mShapeCell.IsUnlock);
        afterUnlock.SetActive(mShapeCell.IsUnlock);

        UEHostPlayer player = UEGlobal.GetHostPlayer();
        
        // The unlocked content is hidden for the shape the host player is currently using, even
        // though that shape is unlocked.
        if (player != null && player.GetServServantShapeID() == mServantConf.id)
        {
            UnlockRoot.SetActive(false);
        }

        // The requirement grid is rebuilt only while the locked layout is active in the hierarchy.
        // Otherwise mCurMeetServantCount stays 0 for the progress text.
        if (beforeUnlock.activeInHierarchy && RequireServantView != null)
        {
            RequireServantView.Init(mUnlockServants.Length
            , OnCreateGridCell
            , OnSelectGridCell);

            RequireServantView.UpdateView(-1);
        }

        if (UnlockBtn != null)
        {
            UnlockBtn.Show(mCanUnlockShape);
            UnlockBtn.SetOnClickCallback(UnlockBtnOnClick);
        }

        // The progress text appears only when the shape is locked and cannot yet be unlocked. For
        // example, with 2 of 3 required servants meeting their requirement, the text comes from
        // GetProgressText(2, 3).
        if (!mShapeCell.IsUnlock && !mCanUnlockShape)
        {
            Progress.text = UIUtility.GetProgressText(mCurMeetServantCount, mUnlockServants.Length);

            if (LockStateObj != null)
            {
                LockStateObj.SetActive(true);
            }
        }
        else
        {
            Progress.text = string.Empty;

            if (LockStateObj != null)
            {
                LockStateObj.SetActive(false);
            }
        }

        if (ActiveSkillBtn != null)
        {
            ActiveSkillBtn.SetOnClickCallback(ActiveSkillBtnOnClick);

            //解锁时才可添加
            ActiveSkillBtn.Show(mShapeCell.IsUnlock);
        }

        if (SkillCell != null)
        {
            // Both skill cells use the same level, computed from the requirement list.
            SkillCell.InitSkill(mServantConf.luck_skill_id, GetActiveSkillLevel());
        }

        if (PassiveSkillCell != null)
        {
            PassiveSkillCell.InitSkill(mServantConf.passive_luck_skill_id, GetActiveSkillLevel());
        }
    }

    void OnSelectGridCell(DlgGridCell cell, int index)
    {
        // ParentPanel is expected to be the shape list. It stays hidden while DlgServantInfo is
        // open, and BackCallback shows it again.
        DlgServantShape servantShape = ParentPanel as DlgServantShape;
        if (servantShape != null)
        {
            servantShape.Hide();
        }

        DlgServantCell servantCell = cell as DlgServantCell;

        if (servantCell != null)
        {
            DlgServantInfo servantInfo = UEGlobal.GetUIMan().OpenDialog<DlgServantInfo>();

            if (servantInfo != null)
            {
                servantInfo.UpdateView(servantCell.Item, false, BackCallback);
            }
        }
    }

    void BackCallback()
    {
        DlgServantShape servantShape = ParentPanel as DlgServantShape;
        if (servantShape != null)
        {
            servantShape.Show();
        }
    }

    /// <summary>
    /// Sums one star count for each required servant that GetServantItem returns an item for. An
    /// activated servant adds its shown star count, and an inactive one adds the required star
    /// count. For example, requirements for A at 3 stars and B at 2 stars, with A activated at 4
    /// stars and B inactive, give 4 + 2 = 6. The result is 0 without a host servant.
    /// </summary>
    public int GetActiveSkillLevel()
    {
        int result = 0;

        if (UEGlobal.GetHostServant() != null)
        {
            // 等级和
            for (int i = 0; i < mUnlockServants.Length; ++i)
            {
                UEHostServant.ServantItem meetItem = UEGlobal.GetHostServant().GetServantItem(mUnlockServants[i].req_unlock_servant_id);

                if (meetItem != null)
                {
                    result += meetItem.Actived ? meetItem.GetShowStarNum() : mUnlockServants[i].req_servant_star;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Shows the required level and stars. The first star component is shown, and the gray removed,
    /// only when the host's servant meets the requirement, and each such servant increments
    /// mCurMeetServantCount. The count is only updated when that star component exists. A servant
    /// with no item gets an empty cell with its star component hidden.
    /// </summary>
    public void OnCreateGridCell(DlgGridCell cell, int index)
    {
        DlgServantCell servantCell = cell as DlgServantCell;

        if (servantCell != null)
        {
            SERVANT_SHAPE_CONFIG.SERVANT_REQ item = mUnlockServants[index];

            UEHostServant.ServantItem meetItem = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetServantItem(item.req_unlock_servant_id) : null;

            if (meetItem != null)
            {
                servantCell.SetLevel(item.req_servant_level);
                servantCell.SetStarNum(item.req_servant_star);
                bool isMeetRequire = meetItem.IsMeetUnlockShapeRequire(item);
                Component comp = servantCell.GetCellComponent<Component>((int)DlgServantCell.ServantCellComp.CELL_STAR0);
                if (comp != null)
                {
                    comp.gameObject.SetActive(isMeetRequire);
                    servantCell.SetShowGray(!isMeetRequire);

                    if (isMeetRequire)
                    {
                        mCurMeetServantCount++;
                    }
                }

                servantCell.Init(meetItem, false);
            }
            else
            {
                servantCell.Init(null, false);

                Component comp = servantCell.GetCellComponent<Component>((int)DlgServantCell.ServantCellComp.CELL_STAR0);
                if (comp != null)
                {
                    comp.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Unlike the requirement grid, these cells show the servant's current level and stars. Cells
    /// for servants with no item are not initialized.
    /// </summary>
    private void OnCreateInfoCell(DlgGridCell cell, int index)
    {
        DlgServantCell servantCell = cell as DlgServantCell;

        if (servantCell != null)
        {
            SERVANT_SHAPE_CONFIG.SERVANT_REQ item = mUnlockServants[index];

            UEHostServant.ServantItem meetItem = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetServantItem(item.req_unlock_servant_id) : null;

            if (meetItem != null)
            {
                servantCell.SetLevel(meetItem.Level);
                servantCell.SetStarNum(meetItem.StarNum);

                servantCell.Init(meetItem, false);
            }
        }
    }

    private void UnlockBtnOnClick()
    {
        // The shape's tid is cast to ushort for the command. This button is only shown when
        // Refresh found the shape unlockable.
        UEC2SCmd.CmdPlayerChangeServantShape((ushort)mShapeCell.ShapeData.tid);
    }

    private void ActiveSkillBtnOnClick()
    {
        if (UEGlobal.GetHostServant() == null)
        {
            return;
        }

        if (mShapeCell != null && mShapeCell.ShapeData != null)
        {
            //受限于解锁，服务器会自己判断用不用添加技能
            UEC2SCmd.CmdActiveServantSkill(mShapeCell.ShapeData.tid);
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        // Refresh reloads the requirements and lock state before RefreshTab, which reads
        // mUnlockServants and _CurTabIndex.
        Refresh();
        RefreshTab();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        mUnlockServants = null;
    }
}
