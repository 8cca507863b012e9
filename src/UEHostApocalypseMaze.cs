using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostApocalypseMaze
{
    public void BuyTicket(bool a0)
    {
        throw new NotImplementedException();
    }

    public void ChooseLayer()
    {
        throw new NotImplementedException();
    }

    public void EnterGrid(int a0, bool a1)
    {
        throw new NotImplementedException();
    }

    public System.Collections.Generic.List<int> GetCanGoFloors(int a0)
    {
        throw new NotImplementedException();
    }

    public List<UEIvtrItem> GetCurFloorAwardItem()
    {
        throw new NotImplementedException();
    }

    public string GetGridPassIconPath()
    {
        throw new NotImplementedException();
    }

    public UEHostApocalypseMaze.MazeBuffInfo[] GetHostMazeBuffInfo()
    {
        throw new NotImplementedException();
    }

    public int GetHostMazeMoney()
    {
        throw new NotImplementedException();
    }

    public int GetHostPassMaxFloor()
    {
        throw new NotImplementedException();
    }

    public string GetHostSelfIconPath()
    {
        throw new NotImplementedException();
    }

    public string GetLayerName(int a0, bool a1 = false)
    {
        throw new NotImplementedException();
    }

    public string GetMapWorldIconPath(int a0)
    {
        throw new NotImplementedException();
    }

    public string GetMapWorldTypeName(int a0)
    {
        throw new NotImplementedException();
    }

    public UEHostApocalypseMaze.GridMoveInfo[] GetMoveGridInfos(int a0)
    {
        throw new NotImplementedException();
    }

    public string GetMoveMarkIconPath()
    {
        throw new NotImplementedException();
    }

    public string GetSpecialGridIconPath(UEHostApocalypseMaze.MAP_GRID_TYPE a0, int a1)
    {
        throw new NotImplementedException();
    }

    public string GetSpeicalGridTypeName(UEHostApocalypseMaze.MAP_GRID_TYPE a0)
    {
        throw new NotImplementedException();
    }

    public bool Init()
    {
        // no maze until the server sends its info
        curFloorInfo = new MazeFloorInfo();
        return true;
    }

    public bool IsInPlayerCurrentPosition(int a0)
    {
        throw new NotImplementedException();
    }

    public bool IsNeedToSelectLayer()
    {
        throw new NotImplementedException();
    }

    public bool IsPositionCanMove(int a0)
    {
        throw new NotImplementedException();
    }

    public void MovePosition(int a0)
    {
        throw new NotImplementedException();
    }

    public void OnBackToGlobalWorld()
    {
        throw new NotImplementedException();
    }

    public void OnGsCmdApocalypseMazeDropItemRe(UEGSS2CApocalypseMazeDrop a0)
    {
        throw new NotImplementedException();
    }

    public void OnGsCmdApocalypseMazeInfo(UEGSS2CApocalypseMazeInfo a0)
    {
        throw new NotImplementedException();
    }

    public void OnGsCmdApocalypseMazeOpRe(UEGSS2CApocalypseMazeRe a0)
    {
        throw new NotImplementedException();
    }

    public void SelectMazeLayer(int a0, bool a1)
    {
        throw new NotImplementedException();
    }

    public void ShowMazeResult(bool a0, int a1)
    {
        throw new NotImplementedException();
    }

    public void SpecialGridChoose(int a0, int a1, bool a2)
    {
        throw new NotImplementedException();
    }

    public void WipeOutMazeTopFloor(bool a0)
    {
        throw new NotImplementedException();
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
    }

    public enum MAP_GRID_TYPE
    {
        APOCALYPSE_MAZE_CANNOT_GO,
        APOCALYPSE_MAZE_INVALID,
        APOCALYPSE_MAZE_NORMAL_MAP,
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
