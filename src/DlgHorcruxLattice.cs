/*
 * Shows the lattice of one horcrux, picked from a scrolling list, and lets the player unlock a
 * node, power it up, or wash its edges. OnPostInit loads configs and wires the lock checkboxes and
 * hold-to-show hints. InitDisPlayDataAndPanel then builds the list, the two tabs and the node
 * click handlers. Picking a horcrux loads _CurLattice and _CurLatticeHorcConfig, and RefreshUI
 * redraws everything. The selected node ID (1-based, -1 for none) and _NodeIndex are shared by
 * every refresh method. The action buttons are registered again on each refresh, so each click
 * uses the item checks from the last refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// Overrides two DlgPanel hooks: OnPostInit to wire widgets once, and OperateCall to switch tabs
/// from a string.
/// </summary>
public class DlgHorcruxLattice : DlgPanel
{
    /// <summary>
    /// Widgets for one lattice node. Nodes[i] belongs to node ID i+1 and to
    /// _CurLattice._nodeList[i]. Each edge_N_sprite has an edge_N_inactive twin, which
    /// RefreshLatticeUI shows tinted gray when that edge is shown and gray.
    /// </summary>
    [System.Serializable]
    public class Node
    {
        public UISprite edge_0_sprite;
        public UISprite edge_0_inactive;
        public UISprite edge_1_sprite;
        public UISprite edge_1_inactive;
        public UISprite edge_2_sprite;
        public UISprite edge_2_inactive;
        public UISprite edge_3_sprite;
        public UISprite edge_3_inactive;
        /// <summary>
        /// Only the sprite matching the node's state (Locked, Unlocked or Inactive) is shown.
        /// bg_sprite is hidden only for Inactive nodes.
        /// </summary>
        public UISprite locked_sprite;
        public UISprite unlocked_sprite;
        public UISprite inactive_sprite;
        public UISprite bg_sprite;
        /// <summary>
        /// select_obj marks the selected node and gets the select tween. power_up_level_label shows
        /// "+level" once the level is above the minimum.
        /// </summary>
        public GameObject select_obj;
        public UILabel power_up_level_label;
        /// <summary>
        /// Its click handler is set in InitDisPlayDataAndPanel and selects node i+1 when the config
        /// marks that node open.
        /// </summary>
        public DlgButton response_button;
    }

    /// <summary>
    /// The values are also the AttrTabView cell indices. Tab_Count sizes the title array, whose
    /// keys are HorcruxLattice_Tab1 and HorcruxLattice_Tab2.
    /// </summary>
    enum TabType
    {
        Tab_Lattice_Attr = 0,
		Tab_Lattice_forge = 1,
		Tab_Count,
    }

    #region UI properties

    /// <summary>
    /// Holds one cell per entry of _HorcruxUIData. Selecting a cell loads that horcrux's lattice
    /// and config.
    /// </summary>
    public DlgScrollView HorScrollView;

    public DlgTabView LinkAttrView;
    public DlgTabView BasicAttrView;
    public DlgTabView BeforeUnlockAttrView;
    /// <summary>
    /// The two-tab bar. Its callback toggles the three panels below and moves the node selection.
    /// </summary>
    public DlgTabView AttrTabView;

    /// <summary>
    /// HorcruxAttrObj is shown on the attr tab. On the forge tab, HorcruxForgeObj is shown for an
    /// unlocked node and HorcruxBeforeUnlockObj for a locked one.
    /// </summary>
    public GameObject HorcruxAttrObj;
    public GameObject HorcruxBeforeUnlockObj;
    public GameObject HorcruxForgeObj;

    public DlgButton WashEdgeBtn;
    public DlgButton PowerUpBtn;
    public DlgButton UnlockBtn;

    //wash edge item UI
    public UISprite LockEdgeItemSprite;
    /// <summary>
    /// LockEdgeItemNum's parent object holds the lock-cost display and is shown only while the lock
    /// cost is above zero.
    /// </summary>
    public UILabel LockEdgeItemNum;
    public UISprite WashEdgeItemSprite;
    public UILabel WashEdgeItemNum;

    //power up item UI
    public UISprite PowerUpItemSprite;
    public UILabel PowerUpItemNum;
    public UILabel PowerUpSuccessRatio;
    public UILabel PowerUpCurrentLevel;
    public UILabel PowerUpNextLevel;
    public UILabel PowerUpCurrentAttr;
    public UILabel PowerUpNextAttr;
    public UILabel PowerUpAttrDesc;

    //unlock item UI
    public DlgInventoryItem UnlockItem;
    public UILabel UnlockItemNum;
    public UILabel UnlockConditionDesc;
    public UILabel UnlockConditionNum;

    //forge-edge UI
    public UISprite ForgeEdge_Attr_icon;
    /// <summary>
    /// Edge_N_lock locks local edge N (0..3) of the selected node for a wash. ForgeEdge_N shows
    /// that edge's color, and AdjacentEdge_N shows the edge it is linked to, found by
    /// associate_edge_id.
    /// </summary>
    public DlgCheckBox Edge_0_lock;
    public UISprite ForgeEdge_0;
    public UISprite AdjacentEdge_0;
    public DlgCheckBox Edge_1_lock;
    public UISprite ForgeEdge_1;
    public UISprite AdjacentEdge_1;
    public DlgCheckBox Edge_2_lock;
    public UISprite ForgeEdge_2;
    public UISprite AdjacentEdge_2;
    public DlgCheckBox Edge_3_lock;
    public UISprite ForgeEdge_3;
    public UISprite AdjacentEdge_3;

    /// <summary>
    /// Edges[i] and InactiveEdges[i] both draw _CurLattice._linkList[i], whose link ID is i+1. Both
    /// arrays must be at least as long as the link list entries used.
    /// </summary>
    public UISprite[] Edges;
    public UISprite[] InactiveEdges;
    public Node[] Nodes;

    /// <summary>
    /// Each hint button shows its hint object only while pressed; the wiring is in OnPostInit.
    /// </summary>
    public DlgButton MaxSameColorHintBtn = null;
    public GameObject MaxSameColorHintObj = null;
    public DlgButton TotalPowerUpHintBtn = null;
    public GameObject TotalPowerUpHintObj = null;
    public UILabel MaxSameColorSkillDesc = null;
    public UILabel MaxSameColorNum = null;
    public UILabel TotalPowerUpSkillDesc = null;
    public UILabel TotalPowerUpNum = null;

    //增幅显示
    public UILabel ExpandCurrentMaxSameColorNum = null;
    public UILabel ExpandCurrentMaxSameColorSkillDesc = null;
    public UILabel ExpandNextMaxSameColorNum = null;
    public UILabel ExpandNextMaxSameColorSkillDesc = null;
    public UILabel ExpandCurrentPowerUpNum = null;
    public UILabel ExpandCurrentPowerUpSkillDesc = null;
    public UILabel ExpandNextPowerUpNum = null;
    public UILabel ExpandNextPowerUpSkillDesc = null;
    /// <summary>
    /// RefreshPowerUpUI shows AfterUpgradeMax once the node reaches the config's max power-up level
    /// and BeforeUpgradeMax before that. Both are used without null checks.
    /// </summary>
    public GameObject BeforeUpgradeMax = null;
    public GameObject AfterUpgradeMax = null;

    /// <summary>
    /// Shown, with a fade-in tween, only when every node of the current lattice is unlocked.
    /// </summary>
    public GameObject BackGroundObj;

    #endregion

    #region private variables

    /// <summary>
    /// The last node chosen on the forge tab. It survives a switch to the attr tab, which clears
    /// _CurSelectedLatticeNodeID, so the forge tab can select it again. -1 means none.
    /// </summary>
    private int _NodeIndex = -1;
    List<UIDataHorcrux> _HorcruxUIData;
    uint _CurSelectedHorcID;
    /// <summary>
    /// The 1-based ID of the node the forge sections show; -1 while no node is selected. Config
    /// arrays are indexed with this value minus 1.
    /// </summary>
    int _CurSelectedLatticeNodeID;
    /// <summary>
    /// Both stay null until a horcrux cell is selected. RefreshUI and the section refreshes return
    /// early while the config is null.
    /// </summary>
    UEHostHorcruxLattice.Lattice _CurLattice;
    LATTICE_HORCRUX_CONFIG _CurLatticeHorcConfig;

    /// <summary>
    /// Loaded once in OnPostInit from UEDataUtil.
    /// </summary>
    LATTICE_GENERAL_CONFIG _GeneralConfig;
    LATTICE_COLOR_CONFIG _ColorConfig;
    /// <summary>
    /// The TabType value of the active tab. RefreshUI selects this tab again on every refresh.
    /// </summary>
    int _curTabIndex;

    /// <summary>
    /// The display filter last passed to InitDisPlayDataAndPanel.
    /// </summary>
    HorcruxUIType cachedDisPlayType = HorcruxUIType.All;

    #endregion

    #region Init

    /// <summary>
    /// Runs once after init. Every widget here is optional, so each wiring step is skipped when its
    /// widget is null.
    /// </summary>
    public override void OnPostInit()
    {
        base.OnPostInit();

        // Loaded before any callback is wired, so any later use already sees them.
        _GeneralConfig = UEDataUtil.GetLatticeGeneralConfig();
        _ColorConfig = UEDataUtil.GetLatticeColorConfig();

        // Each lock checkbox ignores its isChecked argument and calls RefreshWashEdgeUI. That
        // method reads all four IsChecked states, recomputes the lock cost and lock-box
        // visibility, and registers the wash button again with fresh checks.
        if(Edge_0_lock != null)
        {
            Edge_0_lock.SetOnCheckCallback((bool isChecked) =>
            {
                RefreshWashEdgeUI();
            });
        }
        if (Edge_1_lock != null)
        {
            Edge_1_lock.SetOnCheckCallback((bool isChecked) =>
            {
                RefreshWashEdgeUI();
            });
        }
        if (Edge_2_lock != null)
        {
            Edge_2_lock.SetOnCheckCallback((bool isChecked) =>
            {
                RefreshWashEdgeUI();
            });
        }
        if (Edge_3_lock != null)
        {
            Edge_3_lock.SetOnCheckCallback((bool isChecked) =>
            {
                RefreshWashEdgeUI();
            });
        }
        // Press down shows the hint and release hides it. The activeSelf checks skip SetActive
        // when the state already matches.
        if (MaxSameColorHintBtn != null)
        {
            MaxSameColorHintBtn.SetOnPressDownCallback(() =>
            {
                if(MaxSameColorHintObj != null && !MaxSameColorHintObj.gameObject.activeSelf)
                {
                    MaxSameColorHintObj.gameObject.SetActive(true);
                }
            });
            MaxSameColorHintBtn.SetOnPressUpCallback(() =>
            {
                if (MaxSameColorHintObj != null && MaxSameColorHintObj.gameObject.activeSelf)
                {
                    MaxSameColorHintObj.gameObject.SetActive(false);
                }
            });
        }
        if(TotalPowerUpHintBtn != null)
        {
            TotalPowerUpHintBtn.SetOnPressDownCallback(() =>
            {
                if (TotalPowerUpHintObj != null && !TotalPowerUpHintObj.gameObject.activeSelf)
                {
                    TotalPowerUpHintObj.gameObject.SetActive(true);
                }
            });
            TotalPowerUpHintBtn.SetOnPressUpCallback(() =>
            {
                if (TotalPowerUpHintObj != null && TotalPowerUpHintObj.gameObject.activeSelf)
                {
                    TotalPowerUpHintObj.gameObject.SetActive(false);
                }
            });
        }
    }
    #endregion

    #region public methods
    /// <summary>
    /// Entry point when the panel opens. It returns before changing anything if the horcrux list is
    /// null. With All, _HorcruxUIData is the returned list itself. Otherwise a new list keeps only
    /// the non-null entries whose displayType equals the filter.
    /// </summary>
    public void InitDisPlayDataAndPanel(HorcruxUIType type = HorcruxUIType.All)
    {
        //get display data
       List<UIDataHorcrux> allHorUIData = UIDataUtil.GetLstHorcrux();

        if(allHorUIData == null)
        {
            return;
        }

        // Stored only after the null check, so a failed call leaves the previous filter in place.
        cachedDisPlayType = type;

        if (type == HorcruxUIType.All)
        {
            _HorcruxUIData = allHorUIData;
        }
        else
        {
            _HorcruxUIData = new List<UIDataHorcrux>();
            for (int i = 0; i < allHorUIData.Count; i++)
            {
                if (allHorUIData[i] != null && allHorUIData[i].displayType == (int)type)
                {
                    _HorcruxUIData.Add(allHorUIData[i]);
                }
            }
        }

        //init or var and data
        _curTabIndex = (int)TabType.Tab_Lattice_Attr;
        _CurSelectedHorcID = 0;
        _CurSelectedLatticeNodeID = -1;
        _CurLatticeHorcConfig = null;
        _NodeIndex = -1;
        _CurLattice = null;

        //init hor scroll view
        if (HorScrollView != null && _HorcruxUIData != null)
        {
            // The first callback fills a cell from its data entry. The second runs on selection:
            // it stores the index in DlgHorcruxMain.curHorcIndex, loads the lattice and config for
            // the cell's horcrux ID, clears the node selection and rebuilds the panel. Nothing
            // happens if the cell type or lattice manager is missing.
            HorScrollView.Init(_HorcruxUIData.Count, (cell, index) =>
            {
                DlgHorcruxLatticeCell latticeCell = cell as DlgHorcruxLatticeCell;
                if (latticeCell != null)
                {
                    latticeCell.Init(_HorcruxUIData[index]);
                }
            },
            (cell, index) =>
            {
                DlgHorcruxLatticeCell latticeCell = cell as DlgHorcruxLatticeCell;
                UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
                if (latticeCell != null && hostHorMan != null)
                {
                    UIManager uiMan = UEGlobal.GetUIMan();
                    if (uiMan != null)
                    {
                        DlgHorcruxMain horMain = uiMan.GetDialog<DlgHorcruxMain>();
                        if (horMain != null)
                        {
                            horMain.curHorcIndex = index;
                        }
                    }
                    _CurSelectedHorcID = latticeCell.GetHorId();
                    // The manager lookups take int, so the uint horcrux ID is cast here.
                    _CurLattice = hostHorMan.GetLatticeByHorcruxID((int)_CurSelectedHorcID);
                    _CurLatticeHorcConfig = hostHorMan.GetLatticeHorcruxConfig((int)_CurSelectedHorcID);
                    _CurSelectedLatticeNodeID = -1;
                    _NodeIndex = -1;
                    RefreshUI();
                }
            });

            //set default selected horc
            if(_HorcruxUIData.Count > 0)
            {
                UIManager uiMan = UEGlobal.GetUIMan();
                if (uiMan != null)
                {
                    //may change selected horcrux id, useful for jumping
                    DlgHorcruxMain horMain = uiMan.GetDialog<DlgHorcruxMain>();
                    if (horMain != null)
                    {
                        int selectedHorIndex = horMain.curHorcIndex;
                        if(selectedHorIndex < 0 || selectedHorIndex >= _HorcruxUIData.Count)
                        {
                            selectedHorIndex = 0;
                        }
                        HorScrollView.UpdateView(selectedHorIndex);
                        HorScrollView.ScrollToCell(selectedHorIndex, false);
                    }
                    else
                    {
                        HorScrollView.UpdateView(0);
                        HorScrollView.ScrollToCell(0, false);
                    }
                }
            }
        }

        //init attr tab
        string[] showedTitles = new string[(int)TabType.Tab_Count];
        for (int i = 0; i < (int)TabType.Tab_Count; i++)
        {
            showedTitles[i] = UEGlobal.GetString("HorcruxLattice_Tab" + (i + 1));
        }

        if(AttrTabView != null)
        {
            // On the attr tab, the highlight of the selected node is hidden and the selection is
            // cleared, while _NodeIndex is kept. On the forge tab, when no node is selected, a
            // node is chosen and OnNodeSelectChange is called. Then the forge or unlock panel is
            // shown according to whether that node is unlocked.
            AttrTabView.Init(showedTitles, (item, index) =>
            {
                if(index == (int)TabType.Tab_Lattice_Attr)
                {
                    _curTabIndex = (int)TabType.Tab_Lattice_Attr;
                    HorcruxAttrObj.SetActive(true);
                    HorcruxBeforeUnlockObj.SetActive(false);
                    HorcruxForgeObj.SetActive(false);
                    // Nodes is indexed by node ID minus 1. The check skips -1, when nothing is
                    // highlighted.
                    if(_CurSelectedLatticeNodeID > 0)
                    {
                        Nodes[_CurSelectedLatticeNodeID - 1].select_obj.gameObject.SetActive(false);
                    }
                    _CurSelectedLatticeNodeID = -1;
                }
                else if(index == (int)TabType.Tab_Lattice_forge)
                {
                    _curTabIndex = (int)TabType.Tab_Lattice_forge;
                    HorcruxAttrObj.SetActive(false);
                    UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
                    if (_CurSelectedLatticeNodeID < 0 && hostHorMan != null && _CurLattice != null)
                    {
                        // _NodeIndex is reused only if it is positive and not below the first
                        // active node ID. For example, _NodeIndex 3 with first active ID 2
                        // reselects node 3. _NodeIndex -1 selects the first active node and stores
                        // it in _NodeIndex.
                        if (_NodeIndex > 0 && hostHorMan.GetFirstActiveLatticeNodeID(_CurLattice) <= _NodeIndex)
                        {
                            _CurSelectedLatticeNodeID = _NodeIndex;
                        }
                        else
                        {
                            _CurSelectedLatticeNodeID = hostHorMan.GetFirstActiveLatticeNodeID(_CurLattice);
                            _NodeIndex = _CurSelectedLatticeNodeID;
                        }
                        OnNodeSelectChange(_CurSelectedLatticeNodeID);
                    }
                    // If no node is found for the ID, both forge-side panels keep their previous
                    // visibility, while HorcruxAttrObj has already been hidden.
                    UEHostHorcruxLattice.LatticeNode node = hostHorMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
                    if (node != null)
                    {
                        HorcruxForgeObj.SetActive(hostHorMan.IsLatticeNodeUnlocked(node));
                        HorcruxBeforeUnlockObj.SetActive(!hostHorMan.IsLatticeNodeUnlocked(node));
                    }
                }
            });
            // RefreshUI and OnNodeSelectChange call SelectCell on the tab that is already active,
            // so this flag is turned off before the first UpdateView.
            AttrTabView.NotSelectIfIndexSame = false;
            // Starts on the attr tab, whose callback clears any node selection.
            AttrTabView.UpdateView(0);
        }

        //init node click callback
        for (int i = 0; i < Nodes.Length; i++)
        {
            if(Nodes[i] != null)
            {
                int node_id = i + 1;
                // node_id is copied per iteration so each closure keeps its own 1-based ID. Closed
                // nodes in the current config ignore clicks. The config is read at click time, and
                // clicks are ignored while no config is loaded.
                Nodes[i].response_button.SetOnClickCallback(() =>
                {
                    if(_CurLatticeHorcConfig != null && _CurLatticeHorcConfig.attrs[node_id-1].attr_isOpen)
                    {
                        OnNodeSelectChange(node_id);
                    }
                });
            }
        }

        //refresh UI
        RefreshUI();
    }

    /// <summary>
    /// Rebuilds the whole panel for the current horcrux. The steps run in order: background, tab
    /// reselection (which fixes _CurSelectedLatticeNodeID), summary skill labels, next-threshold
    /// labels, link and basic attribute lists, then the four node sections. Those sections read the
    /// node ID, so the tab step must come first.
    /// </summary>
    public void RefreshUI()
    {
        UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (hostHorMan == null)
        {
            return;
        }

        if(_CurLatticeHorcConfig == null)
        {
            return;
        }

        // The tween plays again on every refresh while the background is active, not only when it
        // first appears.
        if (BackGroundObj != null && _CurLattice != null)
        {
            BackGroundObj.SetActive(hostHorMan.AllNodesUnlock(_CurLattice));
            if (BackGroundObj.activeSelf)
            {
                UEUITools.PlayTween(BackGroundObj, (int)TWEEN_TYPE.TYPE_ALPHA_SCALE_IN, true, false);
            }
        }

        if(AttrTabView != null)
        {
            // On the attr tab no node stays selected. On the forge tab, a missing selection falls
            // back to the first active node, and _NodeIndex is synced so a later switch back
            // restores it.
            if (_curTabIndex == (int)TabType.Tab_Lattice_Attr)
            {
                //try to reselect ID
                AttrTabView.SelectCell((int)TabType.Tab_Lattice_Attr, true);
                _CurSelectedLatticeNodeID = -1;
            }
            else if (_curTabIndex == (int)TabType.Tab_Lattice_forge)
            {
                AttrTabView.SelectCell((int)TabType.Tab_Lattice_forge, true);
                if (_CurSelectedLatticeNodeID < 0)
                {
                    _CurSelectedLatticeNodeID = hostHorMan.GetFirstActiveLatticeNodeID(_CurLattice);
                }
				_NodeIndex = _CurSelectedLatticeNodeID;
            }
        }

        //refresh max same color and power up
        if(MaxSameColorNum != null && MaxSameColorSkillDesc != null)
        {
            // Shows the largest same-color link count and the skill text for the level that count
            // reaches. With thresholds {3,5,7}, a count of 4 reaches level 1.
            int maxSameColorLinkNum = hostHorMan.GetMaxSameColorLinkNum(_CurLattice);
            MaxSameColorNum.text = maxSameColorLinkNum.ToString();
            int maxSamColorNumLevel = GetSameColorNumLevel(maxSameColorLinkNum, _CurLatticeHorcConfig);

            // GetDesc fills many out values, but only skillDesc is shown. The others are required
            // by the call signature.
            string skillDesc, descPart1, descPart2, descPart3, descPart4, descPart5, descPart6;
            bool descFlag;
            UESkill.GetDesc(_CurLatticeHorcConfig.max_same_color_link_skill_id, maxSamColorNumLevel, out skillDesc, out descPart1, out descPart2, out descPart3, out descPart4, out descPart5, out descFlag, out descPart6, true);

            MaxSameColorSkillDesc.text = skillDesc;
        }

        if(TotalPowerUpNum != null && TotalPowerUpSkillDesc != null)
        {
            int totalPowerUp = hostHorMan.GetTotalPowerUpLevel(_CurLattice);
            TotalPowerUpNum.text = totalPowerUp.ToString();
            int totalPowerUpLevel = GetTotalPowerUpLevel(totalPowerUp, _CurLatticeHorcConfig);

            string skillDesc, descPart1, descPart2, descPart3, descPart4, descPart5, descPart6;
            bool descFlag;
            UESkill.GetDesc(_CurLatticeHorcConfig.power_up_skill_id, totalPowerUpLevel, out skillDesc, out descPart1, out descPart2, out descPart3, out descPart4, out descPart5, out descFlag, out descPart6, true);

            TotalPowerUpSkillDesc.text = skillDesc;
        }
        //refresh 增幅的显示
        if (ExpandCurrentMaxSameColorNum != null && ExpandCurrentMaxSameColorSkillDesc != null
            && ExpandNextMaxSameColorNum != null && ExpandNextMaxSameColorSkillDesc != null)
        {
            int maxSameColorLinkNum = hostHorMan.GetMaxSameColorLinkNum(_CurLattice);
            int maxSamColorNumLevel = GetSameColorNumLevel(maxSameColorLinkNum, _CurLatticeHorcConfig);

            string skillDesc, descPart1, descPart2, descPart3, descPart4, descPart5, descPart6;
            bool descFlag;
            UESkill.GetDesc(_CurLatticeHorcConfig.max_same_color_link_skill_id, maxSamColorNumLevel, out skillDesc, out descPart1, out descPart2, out descPart3, out descPart4, out descPart5, out descFlag, out descPart6, true);
            ExpandCurrentMaxSameColorSkillDesc.text = skillDesc;

            ExpandCurrentMaxSameColorNum.text = maxSameColorLinkNum.ToString();

            // This check guards the array read, because GetSameColorNumLevel can return the array
            // length.
            if(_CurLatticeHorcConfig.max_same_color_link_level.Length > maxSamColorNumLevel)
            {
                ExpandNextMaxSameColorNum.text = _CurLatticeHorcConfig.max_same_color_link_level[maxSamColorNumLevel].ToString();
            }
            else
            {
                ExpandNextMaxSameColorNum.text = String.Empty;
            }

            UESkill.GetDesc(_CurLatticeHorcConfig.max_same_color_link_skill_id, maxSamColorNumLevel + 1, out skillDesc, out descPart1, out descPart2, out descPart3, out descPart4, out descPart5, out descFlag, out descPart6, true);
            ExpandNextMaxSameColorSkillDesc.text = skillDesc;
        }

        // Works like the same-color block, using the total power-up level, the power_up_level
        // thresholds and power_up_skill_id. With thresholds {10,20} and a total of 15, the level
        // is 1 and the next number shown is 20.
        if (ExpandCurrentPowerUpNum != null && ExpandCurrentPowerUpSkillDesc != null
            && ExpandNextPowerUpNum != null && ExpandNextPowerUpSkillDesc != null)
        {
            int totalPowerUp = hostHorMan.GetTotalPowerUpLevel(_CurLattice);
            int totalPowerUpLevel = GetTotalPowerUpLevel(totalPowerUp, _CurLatticeHorcConfig);
            ExpandCurrentPowerUpNum.text = totalPowerUp.ToString();

            string skillDesc, descPart1, descPart2, descPart3, descPart4, descPart5, descPart6;
            bool descFlag;
            UESkill.GetDesc(_CurLatticeHorcConfig.power_up_skill_id, totalPowerUpLevel, out skillDesc, out descPart1, out descPart2, out descPart3, out descPart4, out descPart5, out descFlag, out descPart6, true);
            ExpandCurrentPowerUpSkillDesc.text = skillDesc;

            if (_CurLatticeHorcConfig.power_up_level.Length > totalPowerUpLevel)
            {
                ExpandNextPowerUpNum.text = _CurLatticeHorcConfig.power_up_level[totalPowerUpLevel].ToString();
            }
            else
            {
                ExpandNextPowerUpNum.text = String.Empty;
            }

            UESkill.GetDesc(_CurLatticeHorcConfig.power_up_skill_id, totalPowerUpLevel + 1, out skillDesc, out descPart1, out descPart2, out descPart3, out descPart4, out descPart5, out descFlag, out descPart6, true);
            ExpandNextPowerUpSkillDesc.text = skillDesc;
        }
        //refresh attr link
        if (LinkAttrView != null)
        {
            // Always five rows. Row i is cast to EdgeColor and shows how many links of that color
            // the lattice has, so the rows follow the first five EdgeColor values.
            LinkAttrView.Init(5, (cell, index) =>
            {
                DlgHorcruxLatticeLinkAttrCell attrCell = cell as DlgHorcruxLatticeLinkAttrCell;
                UEHostHorcruxLattice latticeMan = UEGlobal.GetHostHorcruxLatticeMan();
                if (latticeMan != null && attrCell != null)
                {
                    attrCell.set_info(index,latticeMan.GetLinkNumByColor(_CurLattice, (UEHostHorcruxLattice.EdgeColor)index), _CurLatticeHorcConfig);
                }
            }, null);
            LinkAttrView.UpdateView(0);
        }

        //init basic attr view
        if (BasicAttrView != null)
        {
            // One row per node whose PowerUpLevel is at least the minimum, in node ID order, as a
            // pair of attribute ID and level. The fill callback captures this local list.
            List<KeyValuePair<int, int>> propList = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < (int)UEHostHorcruxLattice.GENERAL_CONSTS.LATTICE_NODE_NUM; i++)
            {
                UEHostHorcruxLattice.LatticeNode node = hostHorMan.GetLatticeNodeByID(_CurLattice, i + 1);
                if (node != null && node.PowerUpLevel >= (int)UEHostHorcruxLattice.LATTICE_POWER_UP_LEVEL.LATTICE_POWER_UP_MIN_LEVEL)
                {
                    propList.Add(new KeyValuePair<int, int>(node.PowerUpAttrID, node.PowerUpLevel));
                }
            }
            BasicAttrView.Init(propList.Count, (cell, index) =>
            {
                DlgHorcruxLatticeBasicAttrCell attrCell = cell as DlgHorcruxLatticeBasicAttrCell;
                if (attrCell != null)
                {
                    attrCell.set_info(propList[index].Key, propList[index].Value, _CurLatticeHorcConfig);
                }
            }, null);
            BasicAttrView.UpdateView(0);
        }

        // Each section refresh reads the manager and node again and returns early when the
        // selected ID gives no node.
        RefreshWashEdgeUI();
        RefreshPowerUpUI();
        RefreshUnlockUI();
        RefreshLatticeUI();
    }
    #endregion

    #region private methods


    /// <summary>
    /// Clears all four lock checkboxes so lock choices never carry from one node to another. It
    /// then stores the ID in both selection fields, forces the forge tab and redraws the node
    /// sections. The summary labels are not recomputed. The lock boxes and AttrTabView are used
    /// without null checks here, so they must be assigned.
    /// </summary>
    void OnNodeSelectChange(int node_id)
    {
        Edge_0_lock.SetChecked(false, false);
        Edge_1_lock.SetChecked(false, false);
        Edge_2_lock.SetChecked(false, false);
        Edge_3_lock.SetChecked(false, false);

         _CurSelectedLatticeNodeID = node_id;
		 _NodeIndex = _CurSelectedLatticeNodeID;
        AttrTabView.SelectCell((int)TabType.Tab_Lattice_forge, true);
        RefreshWashEdgeUI();
        RefreshPowerUpUI();
        RefreshUnlockUI();
        RefreshLatticeUI();
    }

    /// <summary>
    /// Draws the wash-edge section for the selected node. It shows each of the four edges next to
    /// the edge it links to, decides which lock boxes stay visible, and computes the lock and wash
    /// item costs. It then registers the wash button again, and the new handler captures the two
    /// cost checks.
    /// </summary>
    void RefreshWashEdgeUI()
    {
        UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (hostHorMan == null)
        {
            return;
        }

        if (_CurLatticeHorcConfig == null)
        {
            return;
        }

        UEHostHorcruxLattice.LatticeNode CurrentNode = hostHorMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }


        if (ForgeEdge_0 == null || ForgeEdge_1 == null || ForgeEdge_2 == null || ForgeEdge_3 == null)
        {
            return;
        }

        if (AdjacentEdge_0 == null || AdjacentEdge_1 == null || AdjacentEdge_2 == null || AdjacentEdge_3 == null)
        {
            return;
        }

        // An edge and its partner sprite appear only when the node's edge is shown.
        ForgeEdge_0.gameObject.SetActive(CurrentNode.edge[0].shown);
        AdjacentEdge_0.gameObject.SetActive(CurrentNode.edge[0].shown);
        ForgeEdge_1.gameObject.SetActive(CurrentNode.edge[1].shown);
        AdjacentEdge_1.gameObject.SetActive(CurrentNode.edge[1].shown);
        ForgeEdge_2.gameObject.SetActive(CurrentNode.edge[2].shown);
        AdjacentEdge_2.gameObject.SetActive(CurrentNode.edge[2].shown);
        ForgeEdge_3.gameObject.SetActive(CurrentNode.edge[3].shown);
        AdjacentEdge_3.gameObject.SetActive(CurrentNode.edge[3].shown);

        //get edge num
        int shownEdgeNum = Convert.ToInt32(CurrentNode.edge[0].shown) +
                        Convert.ToInt32(CurrentNode.edge[1].shown) +
                        Convert.ToInt32(CurrentNode.edge[2].shown) +
                        Convert.ToInt32(CurrentNode.edge[3].shown);

        int selectedLockEdgeNum = Convert.ToInt32(Edge_0_lock.IsChecked()) +
                        Convert.ToInt32(Edge_1_lock.IsChecked()) +
                        Convert.ToInt32(Edge_2_lock.IsChecked()) +
                        Convert.ToInt32(Edge_3_lock.IsChecked());

        // Visible edges minus checked boxes gives the edges that could still be locked. At or
        // below LOCK_EDGE_ITEM_LIMIT, only the already-checked boxes stay visible, so no more can
        // be added; above it, every shown edge keeps its box. For example, with 4 shown edges and
        // 2 checked the value is 2, and unchecked boxes disappear only if 2 is within the limit.
        int lockActiveNum = shownEdgeNum - selectedLockEdgeNum;
        if (lockActiveNum <= (int)UEHostHorcruxLattice.LOCK_EDGE_ITEM_LIMIT.LOCK_EDGE_ITEM_LIMIT)
        {
            Edge_0_lock.gameObject.SetActive(Edge_0_lock.IsChecked() && CurrentNode.edge[0].shown);
            Edge_1_lock.gameObject.SetActive(Edge_1_lock.IsChecked() && CurrentNode.edge[1].shown);
            Edge_2_lock.gameObject.SetActive(Edge_2_lock.IsChecked() && CurrentNode.edge[2].shown);
            Edge_3_lock.gameObject.SetActive(Edge_3_lock.IsChecked() && CurrentNode.edge[3].shown);
        }
        else
        {
            Edge_0_lock.gameObject.SetActive(CurrentNode.edge[0].shown);
            Edge_1_lock.gameObject.SetActive(CurrentNode.edge[1].shown);
            Edge_2_lock.gameObject.SetActive(CurrentNode.edge[2].shown);
            Edge_3_lock.gameObject.SetActive(CurrentNode.edge[3].shown);
        }


        ForgeEdge_0.color = hostHorMan.GetColorByEnum(CurrentNode.edge[0].color);
        ForgeEdge_1.color = hostHorMan.GetColorByEnum(CurrentNode.edge[1].color);
        ForgeEdge_2.color = hostHorMan.GetColorByEnum(CurrentNode.edge[2].color);
        ForgeEdge_3.color = hostHorMan.GetColorByEnum(CurrentNode.edge[3].color);

        // The partner edge comes from associate_edge_id. If the lookup fails, the partner sprite
        // keeps the color from an earlier refresh.
        UEHostHorcruxLattice.NodeEdge adjacentEdge0 = hostHorMan.GetNodeEdgeByID(_CurLattice, CurrentNode.edge[0].associate_edge_id);
        if (adjacentEdge0 != null)
        {
            AdjacentEdge_0.color = hostHorMan.GetColorByEnum(adjacentEdge0.color);
        }

        UEHostHorcruxLattice.NodeEdge adjacentEdge1 = hostHorMan.GetNodeEdgeByID(_CurLattice, CurrentNode.edge[1].associate_edge_id);
        if (adjacentEdge1 != null)
        {
            AdjacentEdge_1.color = hostHorMan.GetColorByEnum(adjacentEdge1.color);
        }

        UEHostHorcruxLattice.NodeEdge adjacentEdge2 = hostHorMan.GetNodeEdgeByID(_CurLattice, CurrentNode.edge[2].associate_edge_id);
        if (adjacentEdge2 != null)
        {
            AdjacentEdge_2.color = hostHorMan.GetColorByEnum(adjacentEdge2.color);
        }

        UEHostHorcruxLattice.NodeEdge adjacentEdge3 = hostHorMan.GetNodeEdgeByID(_CurLattice, CurrentNode.edge[3].associate_edge_id);
        if (adjacentEdge3 != null)
        {
            AdjacentEdge_3.color = hostHorMan.GetColorByEnum(adjacentEdge3.color);
        }

        // lockMeet covers the lock items and itemMeet covers the wash items. Both start true, so a
        // missing label counts as enough.
        bool itemMeet = true;
        bool lockMeet = true;
        if (LockEdgeItemNum != null)
        {
            int hasNum = UEGlobal.GetHostPackSet().GetItemNum((UInt32)_CurLatticeHorcConfig.lock_edge_item_id, true);
            // The lock cost depends on how many boxes are checked: none costs 0, one costs
            // lock_one_edge_cost_num, and two or more cost lock_two_edge_cost_num. The label shows
            // "have/cost", green when enough.
            int cost = selectedLockEdgeNum >= 2 ? _CurLatticeHorcConfig.lock_two_edge_cost_num : (selectedLockEdgeNum == 1 ? _CurLatticeHorcConfig.lock_one_edge_cost_num : 0);
            LockEdgeItemNum.text = hasNum.ToString() + "/" + cost.ToString();
            LockEdgeItemNum.color = hasNum >= cost ? Color.green : Color.red;
            bool show = false;
            // The select tween plays only when the cost display goes from hidden to shown, so
            // refreshes that leave it visible do not replay it.
            if (!LockEdgeItemNum.gameObject.transform.parent.gameObject.activeSelf && cost > 0)
            {
                show = true;
            }
            LockEdgeItemNum.gameObject.transform.parent.gameObject.SetActive(cost > 0);
            if (show)
            {
                UEUITools.PlayTween(LockEdgeItemNum.gameObject.transform.parent.gameObject, (int)TWEEN_TYPE.TYPE_SELECT_TWEEN, true, false);
            }
            if (hasNum < cost)
            {
                lockMeet = false;
            }
        }

        if (WashEdgeItemNum != null)
        {
            int hasNum = UEGlobal.GetHostPackSet().GetItemNum((UInt32)_CurLatticeHorcConfig.wash_edge_item_id, true);
            int cost = _CurLatticeHorcConfig.wash_edge_cost_num;
            WashEdgeItemNum.text = hasNum.ToString() + "/" + cost.ToString();
            WashEdgeItemNum.color = hasNum >= cost ? Color.green : Color.red;
            if (hasNum < cost)
            {
                itemMeet = false;
            }
        }

        if (LockEdgeItemSprite != null)
        {
            UEIvtrItem itemInfo = UEDataUtil.GetIvrtInfo((uint)_CurLatticeHorcConfig.lock_edge_item_id);
            if (itemInfo != null)
            {
                UEUITools.SetSpriteName(LockEdgeItemSprite, itemInfo.GetIconName());
            }

            if (LockEdgeItemSprite.gameObject.GetComponent<DlgButton>() != null)
            {
                UInt32 ItemId = (UInt32)_CurLatticeHorcConfig.lock_edge_item_id;
                // The item ID is copied into a local first, so the hover handler keeps the value
                // from this refresh.
                LockEdgeItemSprite.gameObject.GetComponent<DlgButton>().SetOnClickCallback(() =>
                {
                    UIUtility.ShowIvtrItemHover(ItemId);
                });
            }
        }

		// Takes the icon from the addon type of the selected node's attribute. It indexes attrs
		// with the node ID minus 1, so it relies on a positive selected ID.
		if(ForgeEdge_Attr_icon != null)
		{
			int attr_id = _CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].attr_id;
			PROPERTY_ADDON addon = UEDataUtil.GetPropertyConfigByAddOnID((uint)attr_id);
			if(addon != null)
			{
				string spriteName =  hostHorMan.GetSpriteName(addon.addon_type);
				UEUITools.SetSpriteName(ForgeEdge_Attr_icon, spriteName);
			}
		}
		
        if (WashEdgeItemSprite != null)
        {
            UEIvtrItem itemInfo = UEDataUtil.GetIvrtInfo((uint)_CurLatticeHorcConfig.wash_edge_item_id);
            if (itemInfo != null)
            {
                UEUITools.SetSpriteName(WashEdgeItemSprite, itemInfo.GetIconName());
            }

            if (WashEdgeItemSprite.gameObject.GetComponent<DlgButton>() != null)
            {
                UInt32 ItemId = (UInt32)_CurLatticeHorcConfig.wash_edge_item_id;
                WashEdgeItemSprite.gameObject.GetComponent<DlgButton>().SetOnClickCallback(() =>
                {
                    UIUtility.ShowIvtrItemHover(ItemId);
                });
            }
        }

        if (WashEdgeBtn != null)
        {
            // The handler uses the itemMeet, lockMeet, CurrentNode and hostHorMan values from this
            // refresh. When both checks fail, the lock-item error is shown first.
            WashEdgeBtn.SetOnClickCallback(() =>
            {
                if (itemMeet && lockMeet)
                {
                    // Always at least two entries: the first two checked local edge indices in
                    // ascending order, padded with -1. Entries past the first two are ignored.
                    List<int> lockedEdgeVec = GetLockedEdge();
                    int activeEdgeColor1 = -1;
                    int activeEdgeColor2 = -1;
                    int activeEdgeID1 = -1;
                    int activeEdgeID2 = -1;
                    // The entry is fetched with GetNodeEdgeByID using the selected node ID. Its id
                    // is then the base of the global edge IDs computed below.
                    UEHostHorcruxLattice.NodeEdge curEdge = hostHorMan.GetNodeEdgeByID(_CurLattice, _CurSelectedLatticeNodeID);
                    if (curEdge == null)
                    {
                        return;
                    }
                    if (lockedEdgeVec[0] >= 0)
                    {
                        // Global edge ID = (curEdge.id - 1) * LATTICE_NODE_EDGE_NUM + local index
                        // + 1. With E edges per node, curEdge.id 3 and local index 1 give 2E + 2.
                        // The edge's current color is sent with it.
                        activeEdgeID1 = ((curEdge.id - 1) * (int)UEHostHorcruxLattice.GENERAL_CONSTS.LATTICE_NODE_EDGE_NUM) + lockedEdgeVec[0] + 1;
                        UEHostHorcruxLattice.NodeEdge activeEdge = hostHorMan.GetNodeEdgeByID(_CurLattice, activeEdgeID1);
                        activeEdgeColor1 = (int)activeEdge.color;
                    }
                    if (lockedEdgeVec[1] >= 0)
                    {
                        activeEdgeID2 = ((curEdge.id - 1) * (int)UEHostHorcruxLattice.GENERAL_CONSTS.LATTICE_NODE_EDGE_NUM) + lockedEdgeVec[1] + 1;
                        UEHostHorcruxLattice.NodeEdge activeEdge = hostHorMan.GetNodeEdgeByID(_CurLattice, activeEdgeID2);
                        activeEdgeColor2 = (int)activeEdge.color;
                    }
                    // Sends the horcrux ID, the node ID and up to two locked edges with their
                    // colors. A slot with no locked edge sends -1 for both ID and color.
                    UEC2SCmd.HorcruxLatticeWashEdge((int)_CurSelectedHorcID, CurrentNode.id, activeEdgeID1, activeEdgeColor1, activeEdgeID2, activeEdgeColor2);
                }
                else
                {
                    if(!lockMeet)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_LOCK_ITEM_NOT_MEET"), DlgTipMan.MessageType.ERROR);
                        return;
                    }
                    if (!itemMeet)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_WASHEDGE_ITEM_NOT_MEET"), DlgTipMan.MessageType.ERROR);
                        return;
                    }
                }
            });
        }
    }

    /// <summary>
    /// Draws the power-up section for the selected node: attribute name, the max-level panel
    /// switch, current and next values, success rate and item cost for the current level. It then
    /// registers the power-up button again.
    /// </summary>
    void RefreshPowerUpUI()
    {
        UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (hostHorMan == null)
        {
            return;
        }

        UEHostHorcruxLattice.LatticeNode CurrentNode = hostHorMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }

        if (_CurLatticeHorcConfig == null)
        {
            return;
        }

        if (PowerUpAttrDesc != null)
        {
            PowerUpAttrDesc.text = hostHorMan.GetPropNameFromAddOnPackage(CurrentNode.PowerUpAttrID);
        }
        int currentPowerUpLevel = CurrentNode.PowerUpLevel;
		// Levels at or above the config's max level show AfterUpgradeMax in place of the
		// before-max panel.
		if(currentPowerUpLevel >= hostHorMan.GetMaxPowerUpLevel(_CurLatticeHorcConfig))
		{
			AfterUpgradeMax.SetActive(true);
            BeforeUpgradeMax.SetActive(false);
		}else
		{
			AfterUpgradeMax.SetActive(false);
            BeforeUpgradeMax.SetActive(true);
		}
        if (PowerUpCurrentAttr != null && PowerUpNextAttr != null && PowerUpCurrentLevel != null && PowerUpNextLevel != null)
        {
            PROPERTY_ADDON addon = UEDataUtil.GetPropertyConfigByAddOnID((UInt32)CurrentNode.PowerUpAttrID);
            if (addon != null)
            {
                PowerUpCurrentAttr.text = hostHorMan.GetSkillValueFromAddOnConf(_CurLatticeHorcConfig, CurrentNode.PowerUpAttrID, currentPowerUpLevel);
                PowerUpCurrentLevel.text = currentPowerUpLevel.ToString();
                PowerUpNextAttr.text = hostHorMan.GetSkillValueFromAddOnConf(_CurLatticeHorcConfig, CurrentNode.PowerUpAttrID, currentPowerUpLevel + 1);
                PowerUpNextLevel.text = (currentPowerUpLevel + 1).ToString();
            }
        }
        bool itemMeet = true;
        if (PowerUpSuccessRatio != null && PowerUpItemNum != null)
        {
            // Returning here ends the whole method, so the item icon and PowerUpBtn are updated
            // only when the level is at least the minimum and below the success-rate array length.
            if (currentPowerUpLevel < (int)UEHostHorcruxLattice.LATTICE_POWER_UP_LEVEL.LATTICE_POWER_UP_MIN_LEVEL || currentPowerUpLevel >= _CurLatticeHorcConfig.power_up_success_rate.Length)
            {
                return;
            }

            // The rate is stored as a fraction and truncated to a whole percent: 0.355 gives 35.
            // It is passed as the only format argument.
            int ratio = (int)(_CurLatticeHorcConfig.power_up_success_rate[currentPowerUpLevel] * 100);
            PowerUpSuccessRatio.text = String.Format(UEGlobal.GetString("HORCRUX_LATTICE_UPGRADE_RATIO"), ratio);

            // The item cost is per level. If power_up_item_num has no entry for this level, the
            // label keeps its old text and itemMeet stays true.
            if (currentPowerUpLevel < _CurLatticeHorcConfig.power_up_item_num.Length)
            {
                int costNum = _CurLatticeHorcConfig.power_up_item_num[currentPowerUpLevel];
                int hasNum = UEGlobal.GetHostPackSet().GetItemNum((uint)_CurLatticeHorcConfig.power_up_item_id[currentPowerUpLevel], true);
                PowerUpItemNum.text = hasNum.ToString() + "/" + costNum.ToString();
                PowerUpItemNum.color = hasNum >= costNum ? Color.green : Color.red;
                if (hasNum < costNum)
                {
                    itemMeet = false;
                }
            }
        }

        if(PowerUpItemSprite != null)
        {
            if (currentPowerUpLevel < (int)UEHostHorcruxLattice.LATTICE_POWER_UP_LEVEL.LATTICE_POWER_UP_MIN_LEVEL || currentPowerUpLevel >= _CurLatticeHorcConfig.power_up_success_rate.Length)
            {
                return;
            }
            UEIvtrItem itemInfo = UEDataUtil.GetIvrtInfo((uint)_CurLatticeHorcConfig.power_up_item_id[currentPowerUpLevel]);
            if (itemInfo != null)
            {
                UEUITools.SetSpriteName(PowerUpItemSprite, itemInfo.GetIconName());
            }

            if (PowerUpItemSprite.gameObject.GetComponent<DlgButton>() != null)
            {
                UInt32 ItemId = (UInt32)_CurLatticeHorcConfig.power_up_item_id[currentPowerUpLevel];
                PowerUpItemSprite.gameObject.GetComponent<DlgButton>().SetOnClickCallback(() =>
                {
                    UIUtility.ShowIvtrItemHover(ItemId);
                });
            }
        }

        if (PowerUpBtn != null)
        {
            // Checks only the itemMeet value from this refresh, then sends the upgrade command
            // with the horcrux ID and node ID.
            PowerUpBtn.SetOnClickCallback(() =>
            {
                if (!itemMeet)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_UPGRADE_ITEM_NOT_MEET"), DlgTipMan.MessageType.ERROR);
                    return;
                }
                UEC2SCmd.HorcruxLatticeUpgradeNode((int)_CurSelectedHorcID, CurrentNode.id);
            });
        }
    }

    /// <summary>
    /// Draws the unlock section from the selected node's attrs entry: the required horcrux stage
    /// and the required item count. It registers the unlock button, whose handler captures both
    /// checks and shows the level error before the item error.
    /// </summary>
    void RefreshUnlockUI()
    {
        UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (hostHorMan == null)
        {
            return;
        }

        UEHostHorcruxLattice.LatticeNode CurrentNode = hostHorMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }

        if (_CurLatticeHorcConfig == null)
        {
            return;
        }

        bool levelMeet = true;
        bool itemMeet = true;
        if (UnlockConditionNum != null && UnlockConditionDesc != null)
        {
            int requireHorcID = _CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_horcrux_id;
            int requireHorcLevel = _CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_horcrux_level;
            string conditionDesc = UEGlobal.GetString("HORCRUX_LATTICE_UNLOCK_CONDITION");
            // The horcrux name is looked up in _HorcruxUIData, so it is empty when the display
            // filter has dropped the required horcrux.
            UnlockConditionDesc.text = String.Format(conditionDesc, GetHorcruxName(requireHorcID), requireHorcLevel);
            // Shows "1/1" in green when the required horcrux's stage has reached the required
            // level, otherwise "0/1" in red.
            UnlockConditionNum.text = hostHorMan.GetHorcruxStage(requireHorcID) >= requireHorcLevel ? "1/1" : "0/1";
            UnlockConditionNum.color = hostHorMan.GetHorcruxStage(requireHorcID) >= requireHorcLevel ? Color.green : Color.red;
            if(hostHorMan.GetHorcruxStage(requireHorcID) < requireHorcLevel)
            {
                levelMeet = false;
            }
        }

        if(UnlockItemNum != null)
        {
            int needNum = _CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_item_num;
            int hasNum = UEGlobal.GetHostPackSet().GetItemNum((UInt32)_CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_item_id, true);
            // The label shows only the needed count. Its color shows whether the pack holds that
            // many.
            UnlockItemNum.text = needNum.ToString();
            UnlockItemNum.color = hasNum >= needNum ? Color.green : Color.red;
            if (hasNum < needNum)
            {
                itemMeet = false;
            }
        }

		if(UnlockItem != null)
		{
			UnlockItem.SetItem((uint)_CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_item_id);
			if(UnlockItem.gameObject.GetComponent<DlgButton>() != null)
			{
				UInt32 ItemId = (UInt32)_CurLatticeHorcConfig.attrs[_CurSelectedLatticeNodeID - 1].unlock_item_id;
				UnlockItem.gameObject.GetComponent<DlgButton>().SetOnClickCallback(() =>
				{
					UIUtility.ShowIvtrItemHover(ItemId);
				});
			}
		}

        if (UnlockBtn != null)
        {
            UnlockBtn.SetOnClickCallback(() =>
            {
                if (levelMeet && itemMeet)
                {
                    UEC2SCmd.HorcruxLatticeUnlockNode((int)_CurSelectedHorcID, CurrentNode.id);
                }
                else
                {
                    if(!levelMeet)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_UNLOCK_LEVEL_NOT_MEET"), DlgTipMan.MessageType.ERROR);
                        return;
                    }
                    if (!itemMeet)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_LATTICE_UNLOCK_ITEM_NOT_MEET"), DlgTipMan.MessageType.ERROR);
                        return;
                    }
                }
            });
        }


        //init before unlock attr
        if (BeforeUnlockAttrView != null)
        {
            // A single row showing the node's PowerUpAttrID at level 0. The fill callback checks
            // the selection and node again because it reads them when it runs, not when it is
            // registered.
            BeforeUnlockAttrView.Init(1, (cell, index) =>
            {
                DlgHorcruxLatticeBasicAttrCell attrCell = cell as DlgHorcruxLatticeBasicAttrCell;
                if (_CurSelectedLatticeNodeID <= 0 || attrCell == null)
                {
                    return;
                }
                UEHostHorcruxLattice hostHorManager = UEGlobal.GetHostHorcruxLatticeMan();
                if (hostHorManager != null)
                {
                    //locked node has a default PowerUpAttrID and 0 level
                    UEHostHorcruxLattice.LatticeNode curNode = hostHorManager.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
                    if (curNode == null)
                    {
                        return;
                    }
                    attrCell.set_info(curNode.PowerUpAttrID, 0, _CurLatticeHorcConfig);
                }
            }, null);
            BeforeUnlockAttrView.UpdateView(0);
        }
    }

    /// <summary>
    /// Draws the whole lattice: every link from _linkList and every node from _nodeList. Hidden
    /// links hide both of their sprites. Gray links show the gray inactive sprite. Other links show
    /// the sprite tinted with their color and play the lighten tween with link ID i+1.
    /// </summary>
    void RefreshLatticeUI()
    {
        UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (hostHorMan == null)
        {
            return;
        }
        if (_CurLattice == null)
        {
            return;
        }

        //init edges
        for (int i = 0; i < Edges.Length; i++)
        {
            if(_CurLattice._linkList[i].isHidden)
            {
                InactiveEdges[i].gameObject.SetActive(false);
                Edges[i].gameObject.SetActive(false);
                continue;
            }
            Edges[i].color = hostHorMan.GetColorByEnum(_CurLattice._linkList[i].color);
            if(_CurLattice._linkList[i].color == UEHostHorcruxLattice.EdgeColor.Gray)
            {
                InactiveEdges[i].gameObject.SetActive(true);
                InactiveEdges[i].color = Color.gray;
                Edges[i].gameObject.SetActive(false);
            }else
            {
                InactiveEdges[i].gameObject.SetActive(false);
                Edges[i].gameObject.SetActive(true);
                // play_link_lighten_tween returns when no node is found for the selected ID, so
                // the links animate only while a node lookup succeeds.
                play_link_lighten_tween(i + 1);
            }
        }

        //init nodes
        for (int i = 0; i < Nodes.Length; i++)
        {
            if (Nodes[i] == null)
            {
                continue;
            }
            Nodes[i].edge_1_sprite.gameObject.SetActive(_CurLattice._nodeList[i].edge[1].shown);
            Nodes[i].edge_2_sprite.gameObject.SetActive(_CurLattice._nodeList[i].edge[2].shown);
            Nodes[i].edge_3_sprite.gameObject.SetActive(_CurLattice._nodeList[i].edge[3].shown);
            Nodes[i].edge_0_sprite.gameObject.SetActive(_CurLattice._nodeList[i].edge[0].shown);
            Nodes[i].edge_0_inactive.gameObject.SetActive(false);
            Nodes[i].edge_1_inactive.gameObject.SetActive(false);
            Nodes[i].edge_2_inactive.gameObject.SetActive(false);
            Nodes[i].edge_3_inactive.gameObject.SetActive(false);
            Nodes[i].locked_sprite.gameObject.SetActive(_CurLattice._nodeList[i].state == UEHostHorcruxLattice.LatticeNodeState.Locked);
            Nodes[i].inactive_sprite.gameObject.SetActive(_CurLattice._nodeList[i].state == UEHostHorcruxLattice.LatticeNodeState.Inactive);
            Nodes[i].bg_sprite.gameObject.SetActive(!(_CurLattice._nodeList[i].state == UEHostHorcruxLattice.LatticeNodeState.Inactive));
            Nodes[i].unlocked_sprite.gameObject.SetActive(_CurLattice._nodeList[i].state == UEHostHorcruxLattice.LatticeNodeState.Unlocked);
            // Only the node whose ID is i+1 equal to the selection gets the highlight and its
            // tween.
            Nodes[i].select_obj.gameObject.SetActive(_CurSelectedLatticeNodeID == i + 1);
            if (Nodes[i].select_obj.gameObject.activeSelf)
            {
                play_select_node_tween(i + 1);
            }
            // The "+N" label appears only when PowerUpLevel is strictly above the minimum. The
            // basic attribute list counts nodes at the minimum as well.
            Nodes[i].power_up_level_label.gameObject.SetActive(_CurLattice._nodeList[i].PowerUpLevel > (int)UEHostHorcruxLattice.LATTICE_POWER_UP_LEVEL.LATTICE_POWER_UP_MIN_LEVEL);

            //add-on sprite name
            int attr_id = _CurLatticeHorcConfig.attrs[i].attr_id;
            PROPERTY_ADDON addon = UEDataUtil.GetPropertyConfigByAddOnID((uint)attr_id);
            if (addon != null)
            {
                string spriteName = hostHorMan.GetSpriteName(addon.addon_type);
                UEUITools.SetSpriteName(Nodes[i].unlocked_sprite, spriteName);
            }

            if (_CurLattice._nodeList[i].edge[0].color == UEHostHorcruxLattice.EdgeColor.Gray && _CurLattice._nodeList[i].edge[0].shown)
            {
                Nodes[i].edge_0_inactive.gameObject.SetActive(true);
                Nodes[i].edge_0_inactive.color = Color.gray;
                Nodes[i].edge_0_sprite.gameObject.SetActive(false);
            }
            if (_CurLattice._nodeList[i].edge[1].color == UEHostHorcruxLattice.EdgeColor.Gray && _CurLattice._nodeList[i].edge[1].shown)
            {
                Nodes[i].edge_1_inactive.gameObject.SetActive(true);
                Nodes[i].edge_1_inactive.color = Color.gray;
                Nodes[i].edge_1_sprite.gameObject.SetActive(false);
            }
            if (_CurLattice._nodeList[i].edge[2].color == UEHostHorcruxLattice.EdgeColor.Gray && _CurLattice._nodeList[i].edge[2].shown)
            {
                Nodes[i].edge_2_inactive.gameObject.SetActive(true);
                Nodes[i].edge_2_inactive.color = Color.gray;
                Nodes[i].edge_2_sprite.gameObject.SetActive(false);
            }
            if (_CurLattice._nodeList[i].edge[3].color == UEHostHorcruxLattice.EdgeColor.Gray && _CurLattice._nodeList[i].edge[3].shown)
            {
                Nodes[i].edge_3_inactive.gameObject.SetActive(true);
                Nodes[i].edge_3_inactive.color = Color.gray;
                Nodes[i].edge_3_sprite.gameObject.SetActive(false);
            }
            // Colors are set on all four edge sprites, including hidden ones, so they are correct
            // if shown later.
            Nodes[i].edge_1_sprite.color = hostHorMan.GetColorByEnum(_CurLattice._nodeList[i].edge[1].color);
            Nodes[i].edge_2_sprite.color = hostHorMan.GetColorByEnum(_CurLattice._nodeList[i].edge[2].color);
            Nodes[i].edge_3_sprite.color = hostHorMan.GetColorByEnum(_CurLattice._nodeList[i].edge[3].color);
            Nodes[i].edge_0_sprite.color = hostHorMan.GetColorByEnum(_CurLattice._nodeList[i].edge[0].color);
            Nodes[i].power_up_level_label.text = "+" + _CurLattice._nodeList[i].PowerUpLevel.ToString();
        }
    }

    /// <summary>
    /// Linear search of the displayed horcrux list by tid. Returns an empty string when the ID is
    /// not in the current filtered list.
    /// </summary>
    string GetHorcruxName(int horcID)
    {
        foreach (UIDataHorcrux hor in _HorcruxUIData)
        {
            if (hor.tid == horcID)
            {
                return hor.name;
            }
        }
        return String.Empty;
    }
    
    /// <summary>
    /// Returns the index of the first threshold strictly greater than the count, which is the
    /// number of thresholds reached when they ascend. With {3,5,7}: 2 gives 0, 5 gives 2 and 9
    /// gives 3, equal to the length. A null config gives 0.
    /// </summary>
    int GetSameColorNumLevel(int sameColorNum, LATTICE_HORCRUX_CONFIG latticeHorcConfig)
    {
        if(latticeHorcConfig != null)
        {
            for (int i = 0; i < latticeHorcConfig.max_same_color_link_level.Length; i++)
            {
                if(latticeHorcConfig.max_same_color_link_level[i] > sameColorNum)
                {
                    return i;
                }
            }
            return latticeHorcConfig.max_same_color_link_level.Length;
        }
        return 0;
    }

    /// <summary>
    /// Same rule for the total power-up level. With thresholds {10,20}: 9 gives 0, 15 gives 1 and
    /// 20 gives 2.
    /// </summary>
    int GetTotalPowerUpLevel(int totalPowerUp, LATTICE_HORCRUX_CONFIG latticeHorcConfig)
    {
        if (latticeHorcConfig != null)
        {
            for (int i = 0; i < latticeHorcConfig.power_up_level.Length; i++)
            {
                if (latticeHorcConfig.power_up_level[i] > totalPowerUp)
                {
                    return i;
                }
            }
            return latticeHorcConfig.power_up_level.Length;
        }
        return 0;
    }

    /// <summary>
    /// Lists the local indices (0..3) of the checked lock boxes in order and pads with -1 up to two
    /// entries. Only box 2 checked gives [2,-1]. Boxes 0, 1 and 3 checked give [0,1,3], unpadded.
    /// </summary>
    List<int> GetLockedEdge()
    {
        List<int> lockedEdgeVec = new List<int>();
        if (Edge_0_lock != null && Edge_0_lock.IsChecked())
        {
            lockedEdgeVec.Add(0);
        }
        if (Edge_1_lock != null && Edge_1_lock.IsChecked())
        {
            lockedEdgeVec.Add(1);
        }
        if (Edge_2_lock != null && Edge_2_lock.IsChecked())
        {
            lockedEdgeVec.Add(2);
        }
        if (Edge_3_lock != null && Edge_3_lock.IsChecked())
        {
            lockedEdgeVec.Add(3);
        }
        if (lockedEdgeVec.Count >= 2)
        {
            return lockedEdgeVec;
        }
        while (lockedEdgeVec.Count < 2)
        {
            lockedEdgeVec.Add(-1);
        }
        return lockedEdgeVec;
    }

    /// <summary>
    /// Parses the argument as a tab index in TabType order and selects that tab. int.Parse throws
    /// for text that is not an integer.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);
		int nMetroID = int.Parse(str);
        if (AttrTabView != null)
        {
			AttrTabView.SelectCell(nMetroID, true);
        }
    }

    /// <summary>
    /// Plays the unlock tween on the parent of the node's locked sprite. It runs only when the
    /// manager, a node for the currently selected ID (not nodeID) and the config all exist, and
    /// nodeID is from 1 to LATTICE_NODE_NUM.
    /// </summary>
    public void play_node_unlock_tween(int nodeID)
    {
        UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (hostHorMan == null)
        {
            return;
        }

        UEHostHorcruxLattice.LatticeNode CurrentNode = hostHorMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }

        if (_CurLatticeHorcConfig == null)
        {
            return;
        }

        // Accepts IDs 1 through LATTICE_NODE_NUM, so Nodes must have at least that many slots.
        // Both comparisons are always evaluated.
        if ( nodeID <=  0| nodeID >= (int)UEHostHorcruxLattice.GENERAL_CONSTS.LATTICE_NODE_NUM + 1)
        {
            return;
        }

        UEUITools.PlayTween(Nodes[nodeID - 1].locked_sprite.gameObject.transform.parent.gameObject, (int)TWEEN_TYPE.TYPE_UNLOCK_TWEEN, true, false);
    }

    /// <summary>
    /// Same checks and target as the unlock tween, with the upgrade tween type.
    /// </summary>
    public void play_node_upgrade_tween(int nodeID)
    {
        UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (hostHorMan == null)
        {
            return;
        }

        UEHostHorcruxLattice.LatticeNode CurrentNode = hostHorMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }

        if (_CurLatticeHorcConfig == null)
        {
            return;
        }

        if (nodeID <= 0 | nodeID >= (int)UEHostHorcruxLattice.GENERAL_CONSTS.LATTICE_NODE_NUM + 1)
        {
            return;
        }

        UEUITools.PlayTween(Nodes[nodeID - 1].locked_sprite.gameObject.transform.parent.gameObject, (int)TWEEN_TYPE.TYPE_UPGRADE_TWEEN, true, false);
    }

    /// <summary>
    /// Same checks and target as the unlock tween, with the wash tween type.
    /// </summary>
    public void play_wash_edge_tween(int nodeID)
    {
        UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (hostHorMan == null)
        {
            return;
        }

        UEHostHorcruxLattice.LatticeNode CurrentNode = hostHorMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }

        if (_CurLatticeHorcConfig == null)
        {
            return;
        }

        if (nodeID <= 0 | nodeID >= (int)UEHostHorcruxLattice.GENERAL_CONSTS.LATTICE_NODE_NUM + 1)
        {
            return;
        }

        UEUITools.PlayTween(Nodes[nodeID - 1].locked_sprite.gameObject.transform.parent.gameObject, (int)TWEEN_TYPE.TYPE_WASH_TWEEN, true, false);
    }

    /// <summary>
    /// Same checks as the other node tweens, but plays the select tween on the node's select_obj.
    /// RefreshLatticeUI calls it for the highlighted node.
    /// </summary>
    public void play_select_node_tween(int nodeID)
    {
        UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (hostHorMan == null)
        {
            return;
        }

        UEHostHorcruxLattice.LatticeNode CurrentNode = hostHorMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }

        if (_CurLatticeHorcConfig == null)
        {
            return;
        }

        if (nodeID <= 0 | nodeID >= (int)UEHostHorcruxLattice.GENERAL_CONSTS.LATTICE_NODE_NUM + 1)
        {
            return;
        }

        UEUITools.PlayTween(Nodes[nodeID - 1].select_obj, (int)TWEEN_TYPE.TYPE_SELECT_TWEEN, true, false);
    }

    /// <summary>
    /// Plays the lighten tween on Edges[linkID - 1] for link IDs 1 through LATTICE_LINK_NUM. It
    /// also needs a node for the selected ID and a loaded config.
    /// </summary>
    public void play_link_lighten_tween(int linkID)
    {
        UEHostHorcruxLattice hostHorMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (hostHorMan == null)
        {
            return;
        }

        UEHostHorcruxLattice.LatticeNode CurrentNode = hostHorMan.GetLatticeNodeByID(_CurLattice, _CurSelectedLatticeNodeID);
        if (CurrentNode == null)
        {
            return;
        }

        if (_CurLatticeHorcConfig == null)
        {
            return;
        }

        if ( linkID <= 0| linkID >= (int)UEHostHorcruxLattice.GENERAL_CONSTS.LATTICE_LINK_NUM + 1)
        {
            return;
        }

        UEUITools.PlayTween(Edges[linkID - 1].gameObject, (int)TWEEN_TYPE.TYPE_LIGHTEN_TWEEN, true, false);
    }

    public void set_back_ground_tween_state()
    {
    }

    #endregion
}
