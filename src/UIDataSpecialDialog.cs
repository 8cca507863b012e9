/*
 * Holds a dialog's save settings. IsSaveOnLoad turns those settings into a yes or no for a given
 * player level.
 */
using UnityEngine;

public class UIDataSpecialDialog : UIDataBase
{
    public string name;
    public int saveOnLoad;
    public int saveOnLoadLevel;
    public bool saveOnLoadIsBigger;
    public int saveOnBtnClose;
    public UIDataSpecialDialog() : base() { }

    /// <summary>
    /// Returns false whenever saveOnLoad is zero or negative. Otherwise a level of 0 or below
    /// always passes. With saveOnLoadLevel 30, level 40 passes only when saveOnLoadIsBigger is set,
    /// level 20 only when it is not, and level 30 passes either way.
    /// </summary>
    public bool IsSaveOnLoad(int playerLevel)
    {
        if (saveOnLoad > 0)
        {
            if (playerLevel <= 0)
                return true;
            else if (saveOnLoadIsBigger)
                return playerLevel >= saveOnLoadLevel;
            else
                return playerLevel <= saveOnLoadLevel;
        }

        return false;
    }

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadString();
        saveOnLoad = ReadInt();
        saveOnLoadLevel = ReadInt();
        // Only exactly 1 sets the flag; 2 or -1 leave it false.
        saveOnLoadIsBigger = ReadInt() == 1;
        saveOnBtnClose = ReadInt();
        return true;
    }
}
