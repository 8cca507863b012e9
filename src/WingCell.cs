/*
 * Plain data holder for one wing entry: its state, id, name, activation flags and UI data, with
 * timed activation starting false.
 */
using UnityEngine;

public class WingCell
{
    public WING_STATE state;
    public int wingID;
    public string name;

    public bool isActive;
    public bool isTimeActive;

    public UIDataWing uiData;
    public WingCell()
    {
        isTimeActive = false;
    }
}
