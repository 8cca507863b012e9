/*
 * Shows one server of the list in a grid cell. SetInfo stores the info and hides the cell when the
 * info is null or marked hidden. It then fills whichever name, state and mark widgets are
 * assigned, and GetInfo returns whatever was last stored.
 */
using UnityEngine;

/// <summary>
/// One server of the server list: its name, state and the new / recommended marks.
/// </summary>
public class DlgServerListCell : DlgGridCell
{
    public UILabel _serverName;
    public UILabel _serverState;
    public GameObject _newMark;
    public GameObject _recommendMark;

    private UEServerInfo mInfo;

    public UEServerInfo GetInfo()
    {
        return mInfo;
    }

    public void SetInfo(UEServerInfo info)
    {
        mInfo = info;
        // Only null stops early. A hidden server still has its widgets filled below.
        Show(info != null && !info.IsHide);
        if (info == null)
        {
            return;
        }
        if (_serverName != null)
        {
            _serverName.text = info.ServerName;
        }
        if (_serverState != null)
        {
            _serverState.text = info.SevState.ToString();
        }
        if (_newMark != null)
        {
            _newMark.SetActive(info.IsNew);
        }
        if (_recommendMark != null)
        {
            _recommendMark.SetActive(info.Recommand);
        }
    }
}
