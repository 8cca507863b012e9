using System;

/// <summary>A furniture piece put on the floor cells of the house: its cell, direction and put state.</summary>
public class UEHomeFurnitureNormal : UEHomeFurnitureObjBase
{
    /// <summary>Direction of a piece on its cell.</summary>
    public enum DIR_TYPE
    {
        DIR_0 = 0,
        DIR_90 = 1,
        DIR_180 = 2,
        DIR_270 = 3,
    }

    public int CellX;
    public int CellZ;
    public DIR_TYPE dirType = DIR_TYPE.DIR_0;
    public bool isSelected;

    public UEHomeFurnitureNormal(UEHomeFurnitureMan man)
        : base(man)
    {
    }

    public override bool Init(FurnitureInitInfo info)
    {
        if (!base.Init(info))
        {
            return false;
        }
        SetCellXZ(info.cellX, info.cellZ);
        dirType = (DIR_TYPE)info.dir;
        return true;
    }

    public void SetCellXZ(int cellX, int cellZ)
    {
        CellX = cellX;
        CellZ = cellZ;
    }

    /// <summary>A piece bought with game money, prestige or virtual currency is bought with the others in one go.</summary>
    public bool CanOneKeyBuy()
    {
        if (mFurnitureConfig == null)
        {
            return false;
        }
        return mFurnitureConfig.buy_type == (int)BUY_TYPE.GAME_MONEY || mFurnitureConfig.buy_type == (int)BUY_TYPE.PRESTIGE
            || mFurnitureConfig.buy_type == (int)BUY_TYPE.VIRTUAL_CURRENCY;
    }

    /// <summary>Puts the piece on its cells (true) or takes it off them (false).</summary>
    public void PutFurniture(bool put)
    {
        UEHomeCellMan cellMan = UEGlobal.GetHomeCellMan();
        if (cellMan == null)
            return;
        cellMan.TakeFromCells(MID);
        if (put)
        {
            cellMan.PutOnCell(MID, CellX, CellZ);
        }
    }

    /// <summary>The put waits until decoration mode is really entered.</summary>
    public bool IsDelayPut()
    {
        return !isBuy && !IsDecorating();
    }

    /// <summary>The removal waits (a bought piece is not removed while decorating).</summary>
    public bool isDelayDelete()
    {
        return isBuy && IsDecorating() && !isLegal();
    }

    /// <summary>The piece stands alone on its cell (notify: the player is told when it does not).</summary>
    public bool isLegal(bool notify = false)
    {
        UEHomeCellMan cellMan = UEGlobal.GetHomeCellMan();
        int other = cellMan != null ? cellMan.GetFurnitureOnCell(CellX, CellZ) : -1;
        bool legal = other == -1 || other == MID;
        if (!legal && notify)
        {
            string name = mFurnitureConfig != null ? mFurnitureConfig.name : string.Empty;
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("HOME_DECORATION_PUT_ERR_POISITION"), name), DlgTipMan.MessageType.ERROR);
        }
        return legal;
    }

    // the host is decorating while the decoration dialog shows
    private static bool IsDecorating()
    {
        DlgHomeDecoration dlg = UEGlobal.GetUIMan().GetDialog<DlgHomeDecoration>();
        return dlg != null && dlg.IsShow();
    }
}
