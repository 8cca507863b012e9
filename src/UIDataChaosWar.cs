/*
 * Holds a row pairing param and ArenaId with an x, y, z position and a length and width. The
 * position and size values are floats read in that order after base.ReadData.
 */
using UnityEngine;

public class UIDataChaosWar : UIDataBase
{
    public int param;
    public int ArenaId;
    public float x;
    public float y;
    public float z;
    public float length;
    public float width;

    public UIDataChaosWar() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();
        param = ReadInt();
        ArenaId = ReadInt();
        x = ReadFloat();
        y = ReadFloat();
        z = ReadFloat();
        length = ReadFloat();
        width = ReadFloat();
        return true;
    }
}
