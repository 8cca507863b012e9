/*
 * Drives the maze dialog: it wires buttons, caches the maze manager and blanks every widget on
 * init, then on each show either hands off to layer selection and closes or rebuilds the grid,
 * player stats, ticket, buffs, awards and floor name from the manager's current floor info.
 * Clicking an already-passed cell tweens the player marker there, and the manager is told of the
 * move only when the tween group finishes. Clicking an unpassed cell asks the manager to enter it
 * instead. mIsPlayAni locks cell clicks while the marker is animating. Tick periodically re-reads
 * only the ticket and player info.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgApocalypseMaze : DlgPanel
{
    private uint mRefreshPeroid = 500;  // in milliseconds
    /// <summary>
    /// Accumulates elapsed milliseconds from Tick; its period is set from mRefreshPeroid in
    /// InitData.
    /// </summary>
    private UECounter mRefreshCounter= new UECounter();

    private UEHostApocalypseMaze mApocalypseMazeMan;
    /// <summary>
    /// Snapshot of the manager's curFloorInfo taken in RefreshPanel; the grid callbacks read this
    /// copy of the reference, so they see the floor as of the last refresh.
    /// </summary>
    private UEHostApocalypseMaze.MazeFloorInfo mCurFloorInfo;

    [SerializeField]
    public UILabel playerLife_Label;

    [SerializeField]
    public UILabel playerMazeMoney_Label;

    [SerializeField]
    public UISlider playerLife_Slider;

    [SerializeField]
    public UISprite ticketItem_Sprite;

    [SerializeField]
    public UILabel ticketInfo_Label;

    [SerializeField]
    public DlgButton ticketQuickBuy_Btn;

    [SerializeField]
    public DlgButton ticketItem_Btn;

    [SerializeField]
    public DlgScrollView buffInfo_View;

    [SerializeField]
    public GameObject buffInfo_Empty;

    [SerializeField]
    public DlgGridView apocalypseMaze_GridView;

    [SerializeField]
    public UIWidget playerMove_Node;

    /// <summary>
    /// Filled by UpdatePlayerMoveIcons and indexed like MoveGridEnum, so slot 0 is the player's own
    /// cell and slots 1 to 4 are the neighbours.
    /// </summary>
    private UEHostApocalypseMaze.GridMoveInfo[] mMoveGridInfos;
    /// <summary>
    /// Backing data for the buff view cells; replaced on every RefreshBuffInfo.
    /// </summary>
    private UEHostApocalypseMaze.MazeBuffInfo[] mPlayerBuffInfos;

    /// <summary>
    /// Indexes both playerMove_Icons and mMoveGridInfos: Center is the player's own icon, the other
    /// four are direction marks, and Count (5) is the minimum move-info length
    /// UpdatePlayerMoveIcons accepts.
    /// </summary>
    private enum MoveGridEnum
    {
        Center = 0,
        Left,
        Top,
        Right,
        Down,
        Count,
    }
    [SerializeField]
    public UISprite[] playerMove_Icons;

    [SerializeField]
    public DlgScrollView awardItem_View;

    [SerializeField]
    public DlgButton floors_Btn;

    [SerializeField]
    public UILabel floor_Label;

    [SerializeField]
    public DlgButton awardPanel_Btn;

    [SerializeField]
    public DlgButton description_Btn;

    /// <summary>
    /// Backing data for the award view cells; replaced on every RefreshAwardInfo.
    /// </summary>
    private List<UEIvtrItem> mAwardItems;

    /// <summary>
    /// InitData must run first so mApocalypseMazeMan is set before InitBtnsAndUI chooses the marker
    /// icons; ResetMoveNodeAni then clears the click lock and any tween state.
    /// </summary>
    public void InitDataAndUI()
    {
        InitData();
        InitBtnsAndUI();
        ResetMoveNodeAni();
    }

    void InitData()
    {
        mApocalypseMazeMan = UEGlobal.GetApocalypseMazeMan();
        mRefreshCounter.period = mRefreshPeroid;
        mRefreshCounter.Reset();
    }

    /// <summary>
    /// Blanks labels and sprites, hides the marker node and empties each scroll view with Init(0)
    /// followed by UpdateView, and binds the button callbacks; the callbacks are bound only here,
    /// not in SetPanelEmpty.
    /// </summary>
    void InitBtnsAndUI()
    {
        if (playerLife_Label != null)
        {
            playerLife_Label.text = string.Empty;
        }

        if (playerMazeMoney_Label != null)
        {
            playerMazeMoney_Label.text = string.Empty;
        }

        if (ticketItem_Sprite != null)
        {
            ticketItem_Sprite.spriteName = string.Empty;
        }
        if (ticketInfo_Label != null)
        {
            ticketInfo_Label.text = string.Empty;
        }

        if (ticketItem_Btn != null)
        {
            ticketItem_Btn.SetOnClickCallback(OnTicketItemBtnClick);
        }
        if (ticketQuickBuy_Btn != null)
        {
            ticketQuickBuy_Btn.SetOnClickCallback(OnTicketQuickBuyBtnClick);
        }

        if (buffInfo_View != null)
        {
            buffInfo_View.Init(0);
            buffInfo_View.UpdateView();
        }
        if (buffInfo_Empty != null)
        {
            buffInfo_Empty.gameObject.SetActive(false);
        }

        if (apocalypseMaze_GridView != null)
        {
            apocalypseMaze_GridView.Init(0);
            apocalypseMaze_GridView.UpdateView();
        }

        if (playerMove_Node != null)
        {
            playerMove_Node.gameObject.SetActive(false);
        }
        // With a manager, the Center icon shows the host's own icon and every other slot shows the
        // move mark; their visibility is set later per position.
        if (mApocalypseMazeMan != null)
        {
            if (playerMove_Icons != null)
            {
                for (int i = 0; i < playerMove_Icons.Length; i++)
                {
                    if (playerMove_Icons[i] != null)
                    {
                        if (i == (int)MoveGridEnum.Center)
                        {
                            UEUITools.SetSpriteName(playerMove_Icons[i], mApocalypseMazeMan.GetHostSelfIconPath());
                        }
                        else
                        {
                            UEUITools.SetSpriteName(playerMove_Icons[i], mApocalypseMazeMan.GetMoveMarkIconPath());
                        }
                    }
                }
            }
        }
        else
        {
            // Without a manager every icon sprite is cleared.
            for (int i = 0; i < playerMove_Icons.Length; i++)
            {
                if (playerMove_Icons[i] != null)
                {
                    playerMove_Icons[i].spriteName = string.Empty;
                }
            }
        }

        if (awardItem_View != null)
        {
            awardItem_View.Init(0);
            awardItem_View.UpdateView();
        }

        if (floors_Btn != null)
        {
            floors_Btn.SetOnClickCallback(OnFloorsBtnClick);
        }
        if (floor_Label != null)
        {
            floor_Label.text = string.Empty;
        }

        if (awardPanel_Btn != null)
        {
            awardPanel_Btn.SetOnClickCallback(OnAwardBtnClick);
        }
        if (description_Btn != null)
        {
            description_Btn.SetOnClickCallback(OnDescriptionBtnClick);
        }
    }

    /// <summary>
    /// Same blanking as InitBtnsAndUI plus zeroing the life slider, but it binds no callbacks;
    /// RefreshPanel uses it when there is no manager or no current floor.
    /// </summary>
    public void SetPanelEmpty()
    {
        if (playerLife_Label != null)
        {
            playerLife_Label.text = string.Empty;
        }
        if (playerMazeMoney_Label != null)
        {
            playerMazeMoney_Label.text = string.Empty;
        }
        if (playerLife_Slider != null)
        {
            playerLife_Slider.value = 0;
        }

        if (ticketItem_Sprite != null)
        {
            ticketItem_Sprite.spriteName = string.Empty;
        }
        if (ticketInfo_Label != null)
        {
            ticketInfo_Label.text = string.Empty;
        }

        if (buffInfo_View != null)
        {
            buffInfo_View.Init(0);
            buffInfo_View.UpdateView();
        }

        if (apocalypseMaze_GridView != null)
        {
            apocalypseMaze_GridView.Init(0);
            apocalypseMaze_GridView.UpdateView();
        }

        if (playerMove_Node != null)
        {
            playerMove_Node.gameObject.SetActive(false);
        }
        if (mApocalypseMazeMan != null)
        {
            if (playerMove_Icons != null)
            {
                for (int i = 0; i < playerMove_Icons.Length; i++)
                {
                    if (playerMove_Icons[i] != null)
                    {
                        if (i == (int)MoveGridEnum.Center)
                        {
                            UEUITools.SetSpriteName(playerMove_Icons[i], mApocalypseMazeMan.GetHostSelfIconPath());
                        }
                        else
                        {
                            UEUITools.SetSpriteName(playerMove_Icons[i], mApocalypseMazeMan.GetMoveMarkIconPath());
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < playerMove_Icons.Length; i++)
            {
                if (playerMove_Icons[i] != null)
                {
                    playerMove_Icons[i].spriteName = string.Empty;
                }
            }
        }

        if (awardItem_View != null)
        {
            awardItem_View.Init(0);
            awardItem_View.UpdateView();
        }

        if (floor_Label != null)
        {
            floor_Label.text = string.Empty;
        }
    }

    void OnFloorsBtnClick()
    {
        UIManager.Instance.OpenDialog<DlgApocalypseFloorSelection>(false);
    }

    void OnTicketQuickBuyBtnClick()
    {
        if(mApocalypseMazeMan != null)
        {
            mApocalypseMazeMan.BuyTicket(true);
        }
    }

    /// <summary>
    /// Shows a hover for the configured ticket cost item; does nothing without a manager or config.
    /// </summary>
    void OnTicketItemBtnClick()
    {
        if(mApocalypseMazeMan != null)
        {
            var cfg = UEDataUtil.GetApocalypseMazeConfig();
            if(cfg != null)
            {
                UIUtility.ShowIvtrItemHover(cfg.cost_item_id, DlgEquipHover.From.Other);
            }
        }
    }

    void OnAwardBtnClick()
    {
        UIManager.Instance.OpenDialog<DlgApocalypseAwardHelp>(false);
    }

    void OnDescriptionBtnClick()
    {
        UIManager.Instance.OpenDialog<DlgApocalypseHelp>(false);
    }

    /// <summary>
    /// Called from OnShow; re-fetches the manager in case it was unavailable during InitData. If a
    /// layer must still be chosen, it starts the choice and closes this dialog without refreshing;
    /// otherwise it refreshes everything.
    /// </summary>
    public void CheckMazeState()
    {
        if (mApocalypseMazeMan == null)
        {
            mApocalypseMazeMan = UEGlobal.GetApocalypseMazeMan();
        }
        if (mApocalypseMazeMan != null)
        {
            if (mApocalypseMazeMan.IsNeedToSelectLayer() == true)
            {
                mApocalypseMazeMan.ChooseLayer();
                Close();
            }
            else
            {
                RefreshPanel();
            }
        }
    }

    public void RefreshPanel()
    {
        // Resetting first clears mIsPlayAni so a refresh during a move animation re-enables cell
        // clicks.
        ResetMoveNodeAni();
        if (mApocalypseMazeMan != null)
        {
            mCurFloorInfo = mApocalypseMazeMan.curFloorInfo;
            if (mCurFloorInfo != null)
            {
                // Only runs when a floor is present; RefreshMaze must precede nothing in
                // particular, but each Refresh method reads the manager independently.
                RefreshMaze();
                RefreshPlayerInfo();
                RefreshTicketInfo();
                RefreshBuffInfo();
                RefreshAwardInfo();
                RefreshFloorInfo();
            }
            else
            {
                SetPanelEmpty();
            }
        }
        else
        {
            SetPanelEmpty();
        }
    }

    /// <summary>
    /// The grid gets one cell per entry in gridInfos; UpdateView runs before the marker is placed
    /// so GetCell can find the current cell.
    /// </summary>
    void RefreshMaze()
    {
        if (mCurFloorInfo != null)
        {
            if (apocalypseMaze_GridView != null)
            {
                apocalypseMaze_GridView.Init(mCurFloorInfo.gridInfos.Count, OnCreateMazeCell, OnSelectMazeCell);
                apocalypseMaze_GridView.UpdateView();
            }
            UpdatePlayerMoveIcons(mCurFloorInfo.curGridIndex);
        }
    }
    
    /// <summary>
    /// The cell receives only its index and looks up its own grid data; indexes outside gridInfos
    /// are skipped.
    /// </summary>
    void OnCreateMazeCell(DlgGridCell cell, int index)
    {
        DlgApocalypseMazeCell mazeCell = cell as DlgApocalypseMazeCell;
        if (mazeCell != null
            && mCurFloorInfo != null
            && mCurFloorInfo.gridInfos.Count > index
            && index >= 0)
        {
            mazeCell.SetMazeGridInfo(index);
        }
    }

    /// <summary>
    /// Clicks are ignored while the marker animates, when the manager says the index cannot be
    /// reached, or on the current cell. A passed cell triggers the local move animation (the
    /// manager hears about it in TweenGroup2Finish); an unpassed cell goes straight to EnterGrid
    /// with no animation here.
    /// </summary>
    void OnSelectMazeCell(DlgGridCell cell, int index)
    {
        if (mIsPlayAni == true)
        {
            return;
        }
        DlgApocalypseMazeCell mazeCell = cell as DlgApocalypseMazeCell;
        if (apocalypseMaze_GridView != null
            && mazeCell != null
            && mCurFloorInfo != null
            && mCurFloorInfo.gridInfos.Count > index
            && index >= 0
            && mCurFloorInfo.gridInfos[index] != null)
        {
            var mazeInfo = mCurFloorInfo.gridInfos[index];
            if (mApocalypseMazeMan != null
                && mazeInfo != null
                && mCurFloorInfo != null)
            {
                if (mApocalypseMazeMan.IsPositionCanMove(index) == false) return;
                if (mCurFloorInfo.curGridIndex == index)
                    return;
                if (mazeInfo.isPass == true)
                {
                    MoveHostPosition(mCurFloorInfo.curGridIndex, index);
                }
                else
                {
                    if (mApocalypseMazeMan != null)
                    {
                        mApocalypseMazeMan.EnterGrid(index, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places the marker node on the cell at positionIndex and shows or hides each direction mark
    /// from the manager's move infos. The node is moved even when positionIndex is negative, but
    /// the icons are then left unchanged.
    /// </summary>
    public void UpdatePlayerMoveIcons(int positionIndex)
    {
        if (playerMove_Node == null || playerMove_Node.gameObject == null || playerMove_Node.transform == null)
        {
            return;
        }

        // The node starts hidden after InitBtnsAndUI or SetPanelEmpty and becomes visible on its
        // first placement.
        if (playerMove_Node.gameObject.activeSelf == false)
        {
            playerMove_Node.gameObject.SetActive(true);
        }

        // change node position
        if (apocalypseMaze_GridView != null)
        {
            DlgGridCell curGridCell = apocalypseMaze_GridView.GetCell(positionIndex);
            if(curGridCell != null)
            {
                playerMove_Node.transform.position = curGridCell.transform.position;
            }
        }

        // change playerMove icons
        if (mApocalypseMazeMan != null 
            && positionIndex >= 0
            && playerMove_Icons != null)
        {
            mMoveGridInfos = mApocalypseMazeMan.GetMoveGridInfos(positionIndex);
            // Fewer than Count (5) move infos leaves every direction icon as it was; for example,
            // three infos change nothing.
            if (mMoveGridInfos != null && mMoveGridInfos.Length >= (int)(MoveGridEnum.Count))
            {
                // Starts at 1 so the Center icon is never hidden here; entries beyond the icon
                // array are skipped by the next check.
                for (int i = 1; i < mMoveGridInfos.Length; i++)
                {
                    if (playerMove_Icons.Length <= i) continue;
                    if (playerMove_Icons[i] != null)
                    {

                        // A direction mark is visible only when its move info says the position is
                        // valid; a null info hides it.
                        if (mMoveGridInfos[i] != null)
                        {
                            if (playerMove_Icons[i].gameObject != null
                                && playerMove_Icons[i].gameObject.activeSelf != mMoveGridInfos[i].isPositionValid)
                            {
                                playerMove_Icons[i].gameObject.SetActive(mMoveGridInfos[i].isPositionValid);
                            }
                        }
                        else
                        {
                            if (playerMove_Icons[i].gameObject != null
                                && playerMove_Icons[i].gameObject.activeSelf == true)
                            {
                                playerMove_Icons[i].gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

    }
    /// <summary>
    ///  move to new position
    /// </summary>
    void MoveHostPosition(int startPosition, int endPosition)
    {
        // Re-checks reachability, then records the target cell's world position and index for
        // TweenGroup2Finish.
        if (playerMove_Icons != null && playerMove_Node != null && mApocalypseMazeMan != null && apocalypseMaze_GridView != null)
        {
            if (mApocalypseMazeMan.IsPositionCanMove(endPosition) == false) return;
            DlgGridCell curGridCell = apocalypseMaze_GridView.GetCell(endPosition);
            if (curGridCell == null)
            {
                return;
            }
            // The reset must come before setting mIsPlayAni, because ResetMoveNodeAni clears that
            // flag.
            ResetMoveNodeAni();
            mTargetPosition = curGridCell.transform.position;
            mTargetIndex = endPosition;

            mIsPlayAni = true;

            // disable unused tips
            for (int j = 0; j < playerMove_Icons.Length; j++)
            {
                if (j != (int)(MoveGridEnum.Center))
                {
                    playerMove_Icons[j].gameObject.SetActive(false);
                }
                else
                {
                    playerMove_Icons[j].gameObject.SetActive(true);
                }
            }

            if (TweenPos != null)
            {
                TweenPos.from = playerMove_Node.transform.position;
                TweenPos.to = mTargetPosition;
                TweenPos.worldSpace = true;
                // Forcing a reset before PlayForward restarts the position tween from the node's
                // current position even if it played before.
                TweenPos.ForceResetToBeginning(true, true);
                TweenPos.PlayForward();
            }
            // The string names TweenGroup2Finish as the completion handler, so the string and the
            // method name must stay in step; the manager's move happens only there.
            UEUITools.PlayTween(this, moveIconTweenGroup1, true, "TweenGroup2Finish");
        }
    }

    void TweenGroup1Finish()
    {

    }

    /// <summary>
    /// Runs when the tween group completes: it redraws the direction marks around the target,
    /// clears the click lock, and only then tells the manager to move to mTargetIndex.
    /// </summary>
    void TweenGroup2Finish()
    {
        UpdatePlayerMoveIcons(mTargetIndex);
        ResetMoveNodeAni();
        if (mApocalypseMazeMan != null)
        {
            mApocalypseMazeMan.MovePosition(mTargetIndex);
        }

        if (TweenPos != null)
        {
            TweenPos.enabled = false;
        }
    }

    /// <summary>
    /// Clears the click lock, resets tween group moveIconTweenGroup1 and disables the position
    /// tween; called at init, before every refresh, before and after each move.
    /// </summary>
    void ResetMoveNodeAni()
    {
        mIsPlayAni = false;
        UEUITools.ResetTween(this, moveIconTweenGroup1, true);
        if (TweenPos != null)
        {
            TweenPos.enabled = false;
        }
    }

    /// <summary>
    /// Current hp comes from the floor info and max hp from the host player; the max is only read
    /// inside the life-label branch, so it stays 0 when that label is absent.
    /// </summary>
    public void RefreshPlayerInfo()
    {
        if (mApocalypseMazeMan != null)
        {

            // player 
            long curMaxHp = 0;
            long curPlayerHp = 0;
            if (mApocalypseMazeMan.curFloorInfo != null)
            {
                curPlayerHp = mApocalypseMazeMan.curFloorInfo.curPlayerHp;
            }

            var player = UEGlobal.GetHostPlayer();
            if (playerLife_Label != null)
            {
                if (player != null)
                {
                    curMaxHp = player.MaxHP;
                }
                // The label shows only the floor's current hp, not the maximum.
                playerLife_Label.text = string.Format(UEGlobal.GetString("APOCAL_PLAYER_LIFE"), curPlayerHp);
            }
            if (playerMazeMoney_Label != null)
            {
                var mazeCoins = mApocalypseMazeMan.GetHostMazeMoney();
                // A negative coin count is displayed as 0.
                if (mazeCoins >= 0)
                {
                    playerMazeMoney_Label.text = mazeCoins.ToString();
                }
                else
                {
                    playerMazeMoney_Label.text = 0.ToString();
                }
            }
            if (playerLife_Slider != null)
            {
                // Ratio of floor hp to max hp: 750 of 1000 gives 0.75, 1200 of 1000 clamps to 1,
                // and a max of 0 or negative hp gives 0.
                float tmpFloat = (curMaxHp > 0 && curPlayerHp >= 0) ? (float)curPlayerHp / (float)curMaxHp : 0.0f;
                tmpFloat = Mathf.Clamp01(tmpFloat);
                playerLife_Slider.value = tmpFloat;
            }
        }
        else
        {
            if (playerLife_Label != null)
            {
                playerLife_Label.text = string.Empty;
            }
            if (playerMazeMoney_Label != null)
            {
                playerMazeMoney_Label.text = string.Empty;
            }
            if (playerLife_Slider != null)
            {
                playerLife_Slider.value = 0;
            }
        }
    }

    /// <summary>
    /// Rebuilds the award view from the manager's current-floor award list; a null or empty list,
    /// or no manager, leaves the view empty.
    /// </summary>
    public void RefreshAwardInfo()
    {
        if (mApocalypseMazeMan != null)
        {
            mAwardItems = mApocalypseMazeMan.GetCurFloorAwardItem();
            if (mAwardItems != null && mAwardItems.Count > 0)
            {
                if (awardItem_View != null)
                {
                    awardItem_View.Init(mAwardItems.Count, CreateAwardItemCell, SelectAwardItemCell);
                    awardItem_View.UpdateView();
                }
            }
            else
            {
                if (awardItem_View != null)
                {
                    awardItem_View.Init(0);
                    awardItem_View.UpdateView();
                }
            }
        }
        else
        {
            if (awardItem_View != null)
            {
                awardItem_View.Init(0);
                awardItem_View.UpdateView();
            }
        }
    }
    /// <summary>
    /// Each award cell shows its item with a count of 1; out-of-range indexes and null items are
    /// skipped.
    /// </summary>
    void CreateAwardItemCell(DlgGridCell cell, int index)
    {
        if (cell != null)
        {
            DlgInventoryItem invItem = cell.GetComponent<DlgInventoryItem>();
            if (invItem != null && mAwardItems != null && mAwardItems.Count > index && index >= 0 && mAwardItems[index] != null)
            {
                invItem.SetItem(mAwardItems[index], 1);
            }
        }
    }
    /// <summary>
    /// Selecting an award cell shows the item's hover for the same index checks as creation.
    /// </summary>
    void SelectAwardItemCell(DlgGridCell cell, int index)
    {
        DlgInventoryItem invItem = cell.GetComponent<DlgInventoryItem>();
        if (invItem != null && mAwardItems != null && mAwardItems.Count > index && index >= 0 && mAwardItems[index] != null)
        {
            UIUtility.ShowIvtrItemHover(mAwardItems[index], DlgEquipHover.From.Other);
        }
    }


    /// <summary>
    /// Counts the configured cost item in the host's packs (0 when no pack set) and shows the
    /// quick-buy button only when none are held. Without a manager, the sprite and label are
    /// cleared but the quick-buy button keeps its last visibility.
    /// </summary>
    public void RefreshTicketInfo()
    {
        if (mApocalypseMazeMan != null)
        {
            int costCnt = 0;
            var cfg = UEDataUtil.GetApocalypseMazeConfig();
            if (cfg != null)
            {
                // The item info is used only for the icon; a null result leaves the current sprite
                // in place.
                UEIvtrItem ivtr = UEDataUtil.GetIvrtInfo(cfg.cost_item_id);
                var curPackSet = UEGlobal.GetHostPackSet();
                if (curPackSet != null)
                {
                    costCnt = curPackSet.GetItemNum(cfg.cost_item_id);
                }

                if (costCnt <= 0)
                {
                    if (ticketQuickBuy_Btn != null)
                    {
                        ticketQuickBuy_Btn.Show(true);
                    }
                }
                else
                {
                    if (ticketQuickBuy_Btn != null)
                    {
                        ticketQuickBuy_Btn.Show(false);
                    }
                }

                if (ticketItem_Sprite != null && ivtr != null)
                {
                    UEUITools.SetSpriteName(ticketItem_Sprite, ivtr.GetIconName());
                }
                if (ticketInfo_Label != null)
                {
                    ticketInfo_Label.text = string.Format(UEGlobal.GetString("APOCAL_COST_ITEM_TEXT"), costCnt);
                }
            }
        }
        else
        {
            if (ticketItem_Sprite != null)
            {
                ticketItem_Sprite.spriteName = string.Empty;
            }
            if (ticketInfo_Label != null)
            {
                ticketInfo_Label.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Shows the manager's name for the current floor; no manager, no floor info or a negative
    /// floor clears the label.
    /// </summary>
    public void RefreshFloorInfo()
    {
        if (floor_Label != null)
        {
            if (mApocalypseMazeMan != null
                && mApocalypseMazeMan.curFloorInfo != null
                && mApocalypseMazeMan.curFloorInfo.curFloor >= 0)
            {
                floor_Label.text = mApocalypseMazeMan.GetLayerName(mApocalypseMazeMan.curFloorInfo.curFloor);
            }
            else
            {
                floor_Label.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Swaps the buff list and its empty placeholder: the view shows one cell per buff and the
    /// placeholder is visible only when there are none. Both widgets must exist for the buff branch
    /// to update either.
    /// </summary>
    public void RefreshBuffInfo()
    {
        if (mApocalypseMazeMan != null
            && mApocalypseMazeMan.curFloorInfo != null)
        {
            if (buffInfo_View != null
                && buffInfo_Empty != null)
            {
                mPlayerBuffInfos = mApocalypseMazeMan.GetHostMazeBuffInfo();
                if (mPlayerBuffInfos != null && mPlayerBuffInfos.Length > 0)
                {
                    buffInfo_View.Init(mPlayerBuffInfos.Length, OnCreateBuffInfoCell, OnSelectBuffInfoCell);
                    buffInfo_View.UpdateView();
                    buffInfo_Empty.gameObject.SetActive(false);
                }
                else
                {
                    buffInfo_View.Init(0);
                    buffInfo_View.UpdateView();
                    buffInfo_Empty.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (buffInfo_View != null)
            {
                buffInfo_View.Init(0);
                buffInfo_View.UpdateView();
            }
            if (buffInfo_Empty != null)
            {
                buffInfo_Empty.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Index checks guard against a callback arriving after mPlayerBuffInfos was replaced with a
    /// shorter array.
    /// </summary>
    void OnCreateBuffInfoCell(DlgGridCell cell, int index)
    {
        DlgApocalypseMazePlayerBuffCell buffCell = cell as DlgApocalypseMazePlayerBuffCell;
        if (buffCell != null
            && mPlayerBuffInfos != null
            && mPlayerBuffInfos.Length > index
            && index >= 0)
        {
            buffCell.SetBuffInfo(mPlayerBuffInfos[index]);
        }
    }

    /// <summary>
    /// Selecting a buff cell does nothing.
    /// </summary>
    public void OnSelectBuffInfoCell(DlgGridCell cell, int index)
    {
    }

    /// <summary>
    /// Moves the marker node in world space during a move; every use checks it for null, so it can
    /// be left unassigned.
    /// </summary>
    public TweenPosition TweenPos;

    /// <summary>
    /// True from MoveHostPosition until ResetMoveNodeAni; while set, OnSelectMazeCell ignores
    /// clicks.
    /// </summary>
    private bool mIsPlayAni;
    /// <summary>
    /// Target cell recorded by MoveHostPosition and consumed by TweenGroup2Finish.
    /// </summary>
    private int mTargetIndex;
    private Vector3 mTargetPosition;
    /// <summary>
    /// Tween group identifier passed to both PlayTween and ResetTween; it can be changed in the
    /// inspector.
    /// </summary>
    public int moveIconTweenGroup1 = 5;


    protected override void Tick()
    {
        base.Tick();

        // Converts the frame time from seconds to whole milliseconds, truncating: 0.0166 s becomes
        // 16.
        uint deltaTime = (uint)(Time.deltaTime * 1000);
        if (mRefreshCounter.IncCounter(deltaTime))
        {
            // Once the counter reports its period has elapsed it is reset, and only the ticket
            // count and player stats are re-read; the grid, buffs and awards wait for
            // RefreshPanel.
            mRefreshCounter.Reset();
            RefreshTicketInfo();
            RefreshPlayerInfo();
        }
    }

    public override void OnInit()
    {
        base.OnInit();

        // Runs once at dialog creation, before any OnShow calls CheckMazeState.
        InitDataAndUI();
    }

    public override void OnShow()
    {
        base.OnShow();
        // Every show re-checks whether a layer must be chosen before drawing the maze.
        CheckMazeState();
    }
}
