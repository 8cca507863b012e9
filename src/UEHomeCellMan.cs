using System;
using System.Collections.Generic;

/// <summary>
/// The floor cells of the house while decorating: which piece stands on each cell, the piece
/// waiting to be deleted and the piece pulled back (both -1 when none).
/// </summary>
public class UEHomeCellMan
{
    public int NeedDeleteFurnitureId = -1;
    public int PullbackFurniture = -1;

    // cell -> object id of the piece standing on it
    private Dictionary<long, int> mCells = new Dictionary<long, int>();

    public bool Init()
    {
        NeedDeleteFurnitureId = -1;
        PullbackFurniture = -1;
        mCells.Clear();
        return true;
    }

    private static long CellKey(int cellX, int cellZ)
    {
        return ((long)cellX << 32) | (uint)cellZ;
    }

    /// <summary>The piece on the cell, -1 when it is free.</summary>
    public int GetFurnitureOnCell(int cellX, int cellZ)
    {
        int mid;
        return mCells.TryGetValue(CellKey(cellX, cellZ), out mid) ? mid : -1;
    }

    /// <summary>The piece stands on the cell (a piece already there keeps it: two on one cell is illegal).</summary>
    public void PutOnCell(int mid, int cellX, int cellZ)
    {
        long key = CellKey(cellX, cellZ);
        if (!mCells.ContainsKey(key))
        {
            mCells.Add(key, mid);
        }
    }

    /// <summary>The piece leaves every cell it stood on.</summary>
    public void TakeFromCells(int mid)
    {
        List<long> keys = new List<long>();
        foreach (KeyValuePair<long, int> kv in mCells)
        {
            if (kv.Value == mid)
            {
                keys.Add(kv.Key);
            }
        }
        for (int i = 0; i < keys.Count; i++)
        {
            mCells.Remove(keys[i]);
        }
    }

    /// <summary>Removes a piece from the cells (and, with sendToServer, asks the server to take it back).</summary>
    public void DeleteFuriniture(int mid, bool sendToServer)
    {
        if (mid < 0)
            return;
        TakeFromCells(mid);
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        if (furnitureMan == null)
            return;
        UEHomeFurnitureObjBase obj = furnitureMan.GetFurnitureObj(mid);
        if (sendToServer && obj != null && obj.isBuy)
        {
            UEC2SCmd.PutFurniture(mid, 0, 0, 0, false, (int)obj.TID);
        }
        furnitureMan.DeleteFurnitureByIndex(mid);
    }
}
