/*
 * Holds one row with a single task ID, read as an int right after base.ReadData.
 */
using UnityEngine;
public class UIDataFeederTask : UIDataBase
{
    public int task_id;
    public UIDataFeederTask() : base() {}
    protected override bool ReadData()
    {
        base.ReadData();
        task_id = ReadInt();
        return true;
    }
}
