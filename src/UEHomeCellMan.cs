using System;

/// <summary>
/// The floor cells of the house while decorating: the piece waiting to be deleted and the piece
/// pulled back (both -1 when none).
/// </summary>
public class UEHomeCellMan
{
    public int NeedDeleteFurnitureId = -1;
    public int PullbackFurniture = -1;

    public bool Init()
    {
        NeedDeleteFurnitureId = -1;
        PullbackFurniture = -1;
        return true;
    }

    /// <summary>Removes a piece from the cells (and, with sendToServer, asks the server to remove it).</summary>
    public void DeleteFuriniture(int mid, bool sendToServer)
    {
        throw new NotImplementedException();
    }
}
