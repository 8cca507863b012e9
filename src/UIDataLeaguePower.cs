/*
 * Holds one league power row: a name through ReadStringByID and five ints, one per role from
 * chairman down to member, read in that order.
 */
using UnityEngine;

public class UIDataLeaguePower : UIDataBase
{
    public string name;
    public int chairman;
    public int vice_chairman;
    public int law_man;
    public int elite;
    public int member;

    public UIDataLeaguePower() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        chairman = ReadInt();
        vice_chairman = ReadInt();
        law_man = ReadInt();
        elite = ReadInt();
        member = ReadInt();
        return true;
    }
}
