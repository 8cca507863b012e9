using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The apocalypse maze of the host: the floor it is on (a 5 x 5 board of fights, events, camps,
/// chests and shops), its hp, buffs, money and the floor's awards, as the server's maze info gives
/// them; the requests (floor, move, event choice, tickets, wipe-out) go through UEC2SCmd.
/// </summary>
public class UEHostApocalypseMaze
{
    // reputation that holds the highest floor the host passed (the exchange names it as a layer)
    public const int REPU_PASS_MAX_FLOOR = 47;
    // the floor is a 5 x 5 board
    public const int GRID_SIDE = 5;

    // the path ids of APOCALYPSE_MAZE_CONFIG.barrier_icon: self, move mark, passed grid, then one
    // a special grid type
    const int ICON_SELF = 0;
    const int ICON_MOVE_MARK = 1;
    const int ICON_PASS = 2;
    const int ICON_SPECIAL_FIRST = 3;

    private MazeBuffInfo[] mBuffs = new MazeBuffInfo[0];
    private readonly List<UEIvtrItem> mFloorAwards = new List<UEIvtrItem>();
    private int mMazeMoney;
    private int mTicketBuyCount;
    // no floor yet this run: the layer is chosen first
    private bool mNeedSelectLayer = true;

    /// <summary>
    /// Buys a ticket for cash (the price grows with the tickets bought); with askFirst a box asks first.
    /// </summary>
    public void BuyTicket(bool askFirst)
    {
        APOCALYPSE_MAZE_CONFIG config = UEDataUtil.GetApocalypseMazeConfig();
        if (config == null)
        {
            return;
        }
        if (config.cost_item_buy_limit > 0 && mTicketBuyCount >= config.cost_item_buy_limit)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("APOCALYPSE_MAZE_TICKET_BUY_LIMIT"));
            return;
        }
        int price = config.cash_buy_price[Math.Min(mTicketBuyCount, config.cash_buy_price.Length - 1)];
        if (!askFirst)
        {
            UEC2SCmd.ApocalypseMazeBuyTicket();
            return;
        }
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("APOCALYPSE_MAZE_BUY_TICKET"), price), string.Empty,
            (btn, i1, i2, i3) =>
            {
                if (btn == DlgMsgBox.MB_BUTTON.OK)
                {
                    UEC2SCmd.ApocalypseMazeBuyTicket();
                }
            });
    }

    /// <summary>
    /// Opens the floor selection.
    /// </summary>
    public void ChooseLayer()
    {
        DlgApocalypseFloorSelection dlg = UEGlobal.GetUIMan().OpenDialog<DlgApocalypseFloorSelection>(false);
        if (dlg != null)
        {
            dlg.ShowFloorInfo();
        }
    }

    /// <summary>
    /// Steps onto a grid not passed yet (its fight or event starts there); with askFirst a box asks first.
    /// </summary>
    public void EnterGrid(int gridIndex, bool askFirst)
    {
        if (!IsPositionCanMove(gridIndex))
        {
            return;
        }
        if (!askFirst)
        {
            MovePosition(gridIndex);
            return;
        }
        MazeGridInfo grid = curFloorInfo.gridInfos[gridIndex];
        string name = grid.gridType == MAP_GRID_TYPE.APOCALYPSE_MAZE_NORMAL_MAP ? GetMapWorldTypeName(grid.worldType) : GetSpeicalGridTypeName(grid.gridType);
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("APOCALYPSE_MAZE_ENTER_GRID"), name), string.Empty,
            (btn, i1, i2, i3) =>
            {
                if (btn == DlgMsgBox.MB_BUTTON.OK)
                {
                    MovePosition(gridIndex);
                }
            });
    }

    /// <summary>
    /// The floors the host can choose: 1 up to the one after the highest passed, then lockedCount more
    /// shown locked.
    /// </summary>
    public System.Collections.Generic.List<int> GetCanGoFloors(int lockedCount)
    {
        List<int> floors = new List<int>();
        int last = GetHostPassMaxFloor() + 1 + Math.Max(0, lockedCount);
        for (int i = 1; i <= last; i++)
        {
            floors.Add(i);
        }
        return floors;
    }

    public List<UEIvtrItem> GetCurFloorAwardItem()
    {
        return mFloorAwards;
    }

    static string GetIconPath(int index)
    {
        APOCALYPSE_MAZE_CONFIG config = UEDataUtil.GetApocalypseMazeConfig();
        if (config == null || index < 0 || index >= config.barrier_icon.Length || UEGlobal.GetDataMan() == null)
        {
            return string.Empty;
        }
        return UEGlobal.GetDataMan().GetPathByID(config.barrier_icon[index]);
    }

    public string GetGridPassIconPath()
    {
        return GetIconPath(ICON_PASS);
    }

    public UEHostApocalypseMaze.MazeBuffInfo[] GetHostMazeBuffInfo()
    {
        return mBuffs;
    }

    public int GetHostMazeMoney()
    {
        return mMazeMoney;
    }

    public int GetHostPassMaxFloor()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        return host != null ? host.GetReputaionByIndex((UEHostDef.ReputationIndex)REPU_PASS_MAX_FLOOR) : 0;
    }

    public string GetHostSelfIconPath()
    {
        return GetIconPath(ICON_SELF);
    }

    /// <summary>
    /// "Floor N"; isPassed: the highest floor passed ("passed floor N").
    /// </summary>
    public string GetLayerName(int layer, bool isPassed = false)
    {
        return string.Format(UEGlobal.GetString(isPassed ? "APOCALYPSE_MAZE_LAYER_PASSED" : "APOCALYPSE_MAZE_LAYER"), layer);
    }

    public string GetMapWorldIconPath(int worldType)
    {
        return UEGlobal.GetString("APOCALYPSE_MAZE_WORLD_ICON_" + worldType);
    }

    public string GetMapWorldTypeName(int worldType)
    {
        return UEGlobal.GetString("APOCALYPSE_MAZE_WORLD_" + worldType);
    }

    /// <summary>
    /// The host's grid (0) and its neighbours left, top, right and down (1 to 4), each valid when
    /// the host can go there.
    /// </summary>
    public UEHostApocalypseMaze.GridMoveInfo[] GetMoveGridInfos(int gridIndex)
    {
        int[] dx = { 0, -1, 0, 1, 0 };
        int[] dy = { 0, 0, -1, 0, 1 };
        GridMoveInfo[] infos = new GridMoveInfo[5];
        int x = gridIndex % GRID_SIDE;
        int y = gridIndex / GRID_SIDE;
        for (int i = 0; i < infos.Length; i++)
        {
            infos[i] = new GridMoveInfo();
            int nx = x + dx[i];
            int ny = y + dy[i];
            infos[i].gridIndex = nx >= 0 && nx < GRID_SIDE && ny >= 0 && ny < GRID_SIDE ? ny * GRID_SIDE + nx : -1;
            infos[i].isPositionValid = i == 0 ? IsWalkable(gridIndex) : infos[i].gridIndex >= 0 && IsWalkable(infos[i].gridIndex);
        }
        return infos;
    }

    bool IsWalkable(int index)
    {
        if (curFloorInfo == null || index < 0 || index >= curFloorInfo.gridInfos.Count)
        {
            return false;
        }
        MAP_GRID_TYPE type = curFloorInfo.gridInfos[index].gridType;
        return type != MAP_GRID_TYPE.APOCALYPSE_MAZE_CANNOT_GO && type != MAP_GRID_TYPE.APOCALYPSE_MAZE_INVALID;
    }

    public string GetMoveMarkIconPath()
    {
        return GetIconPath(ICON_MOVE_MARK);
    }

    public string GetSpecialGridIconPath(UEHostApocalypseMaze.MAP_GRID_TYPE gridType, int specialEventTid)
    {
        // a mystic event shows its own icon
        if (gridType == MAP_GRID_TYPE.APOCALYPSE_MAZE_SPECIAL_EVENT && UEGlobal.GetDataMan() != null)
        {
            APOCALYPSE_MYSTIC_CONFIG mystic = UEDataUtil.GetApocalypseMysticConfig((uint)specialEventTid);
            if (mystic != null && mystic.specialgrid_iconpath_id != 0)
            {
                return UEGlobal.GetDataMan().GetPathByID(mystic.specialgrid_iconpath_id);
            }
        }
        return GetIconPath(ICON_SPECIAL_FIRST + (int)gridType - (int)MAP_GRID_TYPE.APOCALYPSE_MAZE_CAMP);
    }

    public string GetSpeicalGridTypeName(UEHostApocalypseMaze.MAP_GRID_TYPE gridType)
    {
        return UEGlobal.GetString("APOCALYPSE_MAZE_GRID_" + gridType.ToString());
    }

    public bool Init()
    {
        // no maze until the server sends its info
        curFloorInfo = new MazeFloorInfo();
        return true;
    }

    public bool IsInPlayerCurrentPosition(int gridIndex)
    {
        return curFloorInfo != null && curFloorInfo.gridInfos.Count > 0 && curFloorInfo.curGridIndex == gridIndex;
    }

    /// <summary>
    /// No floor is going on: the host chooses one first.
    /// </summary>
    public bool IsNeedToSelectLayer()
    {
        return mNeedSelectLayer || curFloorInfo == null || curFloorInfo.curFloor <= 0 || curFloorInfo.gridInfos.Count == 0;
    }

    /// <summary>
    /// gridIndex is next to the host's grid (left, top, right or down) and can be walked on.
    /// </summary>
    public bool IsPositionCanMove(int gridIndex)
    {
        if (curFloorInfo == null || gridIndex == curFloorInfo.curGridIndex || !IsWalkable(gridIndex))
        {
            return false;
        }
        GridMoveInfo[] infos = GetMoveGridInfos(curFloorInfo.curGridIndex);
        for (int i = 1; i < infos.Length; i++)
        {
            if (infos[i].gridIndex == gridIndex && infos[i].isPositionValid)
            {
                return true;
            }
        }
        return false;
    }

    public void MovePosition(int gridIndex)
    {
        if (IsPositionCanMove(gridIndex))
        {
            UEC2SCmd.ApocalypseMazeMovePosition(gridIndex);
        }
    }

    /// <summary>
    /// Back from a maze fight: the board shows again.
    /// </summary>
    public void OnBackToGlobalWorld()
    {
        DlgApocalypseMaze dlg = UEGlobal.GetUIMan().OpenDialog<DlgApocalypseMaze>(false);
        if (dlg != null)
        {
            dlg.CheckMazeState();
        }
    }

    /// <summary>
    /// An item (to the floor's awards) or maze money the host got.
    /// </summary>
    public void OnGsCmdApocalypseMazeDropItemRe(UEGSS2CApocalypseMazeDrop cmd)
    {
        UEIvtrItem info = cmd.drop_id > 0 ? UEDataUtil.GetIvrtInfo((uint)cmd.drop_id) : null;
        if (info == null)
        {
            mMazeMoney += cmd.drop_num;
        }
        else
        {
            UEIvtrItem item = mFloorAwards.Find(x => x.Tid == (uint)cmd.drop_id);
            if (item == null)
            {
                item = UEIvtrItem.CreateItem((uint)cmd.drop_id, 0, 0);
                mFloorAwards.Add(item);
            }
            item.Count += cmd.drop_num;
        }
        RefreshDialog();
    }

    /// <summary>
    /// The state of the maze: floor, grid, hp, buffs and the 25 grids of the floor. A host on an
    /// event grid not passed yet chooses the event's condition.
    /// </summary>
    public void OnGsCmdApocalypseMazeInfo(UEGSS2CApocalypseMazeInfo cmd)
    {
        if (curFloorInfo == null || curFloorInfo.curFloor != cmd.instance_cur_layer)
        {
            mFloorAwards.Clear();
        }
        MazeFloorInfo floor = new MazeFloorInfo();
        floor.curFloor = cmd.instance_cur_layer;
        floor.curGridIndex = cmd.instance_cur_grid;
        floor.curPlayerHp = cmd.instance_cur_hp;
        for (int i = 0; i < cmd.grid_data.Length; i++)
        {
            UEGSS2CApocalypseMazeInfo.grid_info g = cmd.grid_data[i];
            MazeGridInfo grid = new MazeGridInfo();
            grid.gridIndex = i;
            if (g != null)
            {
                grid.gridType = (MAP_GRID_TYPE)g.grid_type;
                grid.worldType = g.map_type;
                grid.specialEventTid = g.instance_id;
                grid.isPass = g.is_pass != 0;
            }
            floor.gridInfos.Add(grid);
        }
        curFloorInfo = floor;
        mTicketBuyCount = cmd.instance_ticket_buy_count;
        List<MazeBuffInfo> buffs = new List<MazeBuffInfo>();
        foreach (UEGSS2CApocalypseMazeInfo.buff_info b in cmd.buff_data)
        {
            if (b != null && b.buff_id != 0 && b.buff_count > 0)
            {
                buffs.Add(new MazeBuffInfo { buffId = b.buff_id, buffCount = b.buff_count });
            }
        }
        mBuffs = buffs.ToArray();
        mNeedSelectLayer = floor.curFloor <= 0;

        DlgApocalypseMaze dlg = UEGlobal.GetUIMan().GetDialog<DlgApocalypseMaze>();
        if (dlg != null && dlg.IsShow())
        {
            dlg.CheckMazeState();
        }

        MazeGridInfo cur = floor.curGridIndex >= 0 && floor.curGridIndex < floor.gridInfos.Count ? floor.gridInfos[floor.curGridIndex] : null;
        if (cur != null && !cur.isPass && cur.gridType == MAP_GRID_TYPE.APOCALYPSE_MAZE_SPECIAL_EVENT)
        {
            DlgApocalypseSpecialEvent eventDlg = UEGlobal.GetUIMan().OpenDialog<DlgApocalypseSpecialEvent>(false);
            if (eventDlg != null)
            {
                eventDlg.InitSpeicalEvent(cur);
            }
        }
    }

    /// <summary>
    /// The answer to a request: a failure shows the server's error; a chosen layer opens the board.
    /// </summary>
    public void OnGsCmdApocalypseMazeOpRe(UEGSS2CApocalypseMazeRe cmd)
    {
        if (cmd.retcode != 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.retcode));
            return;
        }
        switch ((UEGSS2CApocalypseMazeRe.EventResultType)cmd.eventType)
        {
            case UEGSS2CApocalypseMazeRe.EventResultType.RE_CHOOSE_LAYER:
                mNeedSelectLayer = false;
                mMazeMoney = 0;
                mFloorAwards.Clear();
                DlgApocalypseFloorSelection sel = UEGlobal.GetUIMan().GetDialog<DlgApocalypseFloorSelection>();
                if (sel != null)
                {
                    sel.Close();
                }
                OnBackToGlobalWorld();
                break;
            case UEGSS2CApocalypseMazeRe.EventResultType.RE_BUY_TICKET:
                mTicketBuyCount++;
                RefreshDialog();
                break;
            case UEGSS2CApocalypseMazeRe.EventResultType.RE_WIPEOUT:
                mNeedSelectLayer = true;
                RefreshDialog();
                break;
        }
    }

    void RefreshDialog()
    {
        DlgApocalypseMaze dlg = UEGlobal.GetUIMan().GetDialog<DlgApocalypseMaze>();
        if (dlg != null && dlg.IsShow())
        {
            dlg.RefreshPanel();
        }
    }

    /// <summary>
    /// Asks for floor layer (askFirst: a box asks first); only floors the host can go to.
    /// </summary>
    public void SelectMazeLayer(int layer, bool askFirst)
    {
        if (layer <= 0 || layer > GetHostPassMaxFloor() + 1)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("APOCALYPSE_MAZE_LAYER_LOCKED"));
            return;
        }
        if (!askFirst)
        {
            UEC2SCmd.ApocalypseMazeChooseLayer(layer);
            return;
        }
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("APOCALYPSE_MAZE_CHOOSE_LAYER"), GetLayerName(layer)), string.Empty,
            (btn, i1, i2, i3) =>
            {
                if (btn == DlgMsgBox.MB_BUTTON.OK)
                {
                    UEC2SCmd.ApocalypseMazeChooseLayer(layer);
                }
            });
    }

    /// <summary>
    /// The end of a maze fight in instance instId: the result with the floor's awards.
    /// </summary>
    public void ShowMazeResult(bool isWin, int instId)
    {
        DlgApocalypseMazeResult dlg = UEGlobal.GetUIMan().OpenDialog<DlgApocalypseMazeResult>(false);
        if (dlg != null)
        {
            dlg.ShowResult(isWin, new List<UEIvtrItem>(mFloorAwards), instId);
        }
    }

    /// <summary>
    /// Condition conditionIndex of the event on grid gridIndex (askFirst: a box asks first).
    /// </summary>
    public void SpecialGridChoose(int gridIndex, int conditionIndex, bool askFirst)
    {
        if (curFloorInfo == null || gridIndex < 0 || gridIndex >= curFloorInfo.gridInfos.Count
            || curFloorInfo.gridInfos[gridIndex].gridType != MAP_GRID_TYPE.APOCALYPSE_MAZE_SPECIAL_EVENT)
        {
            return;
        }
        if (!askFirst)
        {
            UEC2SCmd.ApocalypseMazeSpecialBarrierChoose(gridIndex, conditionIndex);
            return;
        }
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("APOCALYPSE_MAZE_CHOOSE_EVENT"), string.Empty,
            (btn, i1, i2, i3) =>
            {
                if (btn == DlgMsgBox.MB_BUTTON.OK)
                {
                    UEC2SCmd.ApocalypseMazeSpecialBarrierChoose(gridIndex, conditionIndex);
                }
            });
    }

    /// <summary>
    /// Clears the highest floor passed (with the wipe-out item); with askFirst a box asks first.
    /// </summary>
    public void WipeOutMazeTopFloor(bool askFirst)
    {
        if (GetHostPassMaxFloor() <= 0)
        {
            return;
        }
        if (!askFirst)
        {
            UEC2SCmd.ApocalypseMazeWipeOut();
            return;
        }
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("APOCALYPSE_MAZE_WIPEOUT"), GetLayerName(GetHostPassMaxFloor())), string.Empty,
            (btn, i1, i2, i3) =>
            {
                if (btn == DlgMsgBox.MB_BUTTON.OK)
                {
                    UEC2SCmd.ApocalypseMazeWipeOut();
                }
            });
    }

    public UEHostApocalypseMaze.MazeFloorInfo curFloorInfo;

    public enum ConditionType
    {
        MYSTIC_ADD_PERCENT_HP,
        MYSTIC_BUFF,
        MYSTIC_DECLINE_HP,
        MYSTIC_DECLINE_PERCENT_HP,
        MYSTIC_INSTANCE,
        MYSTIC_RECOVER_HP,
        MYSTIC_REPU,
    }

    public class GridMoveInfo
    {
        public bool isPositionValid;
        // the grid it points at; -1 off the board
        public int gridIndex = -1;
    }

    /// <summary>
    /// The grid types of the server's maze info (grid_type).
    /// </summary>
    public enum MAP_GRID_TYPE
    {
        APOCALYPSE_MAZE_INVALID = 0,
        APOCALYPSE_MAZE_NORMAL_MAP = 1,
        APOCALYPSE_MAZE_CANNOT_GO = 2,
        APOCALYPSE_MAZE_CAMP = 3,
        APOCALYPSE_MAZE_CHEST = 4,
        APOCALYPSE_MAZE_SHOP = 5,
        APOCALYPSE_MAZE_SPECIAL_EVENT = 6,
    }

    public class MazeBuffInfo
    {
        public int buffCount;
        public int buffId;
    }

    public class MazeFloorInfo
    {

        public int curGridIndex;
        public int curFloor;
        public long curPlayerHp;
        public List<MazeGridInfo> gridInfos = new List<MazeGridInfo>();
    }

    public class MazeGridInfo
    {
        public int gridIndex;
        public UEHostApocalypseMaze.MAP_GRID_TYPE gridType;
        public bool isPass;
        public int specialEventTid;
        public int worldType;
    }
}
