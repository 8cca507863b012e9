/*
 * Holds a UI unlock row tying a limitId and lockType to a dialog name and button path.
 */
using UnityEngine;

public class UIDataUnLock : UIDataBase
{
    public string name;	    //名称
    public int limitId;
    public string dlgName;
    public string btnPath;
    public string errorTip;
    public int lockType;

    public UIDataUnLock() : base() { }

    /// <summary>
    /// Builds a label for messages, e.g. dlgName "Bag" and btnPath "Top/Btn" give "dlgName = Bag,
    /// btnPath = Top/Btn".
    /// </summary>
    public string GetFullName()
    {
        return "dlgName = " + dlgName + ", btnPath = " + btnPath;
    }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        limitId = ReadInt();
        dlgName = ReadString();
        btnPath = ReadString();
        // Every & becomes /, so "Top&Btn" is stored as "Top/Btn". Null or empty paths are left as
        // read.
        if (!string.IsNullOrEmpty(btnPath))
        {
            btnPath = btnPath.Replace("&", "/");
        }
        errorTip = ReadStringByID();
        lockType = ReadInt();

        return true;
    }
}
