/*
 * Holds a servant shape row pairing tid with awake_tid. Both are uints read after a name that goes
 * through ReadStringByID.
 */
using UnityEngine;

public class UIDataServantShape : UIDataBase
{
	public string name;				// 名称
	public uint tid;				// id
	public uint awake_tid;				// id

    public UIDataServantShape() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        tid = ReadUInt();
        awake_tid = ReadUInt();
        return true;
    }
}
