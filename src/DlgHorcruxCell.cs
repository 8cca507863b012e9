using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHorcruxCell: the members the code calls on it.
/// </summary>
public class DlgHorcruxCell : DlgGridCell
{
    public UILabel _nameLabel;

    private UIDataHorcrux mData;

    public uint GetHorId()
    {
        return mData != null ? mData.tid : 0;
    }

    public UIDataHorcrux GetUIData()
    {
        return mData;
    }

    public void RefreshHorState()
    {
        throw new NotImplementedException();
    }

    public void Init(UIDataHorcrux data)
    {
        mData = data;
        if (_nameLabel != null)
        {
            _nameLabel.text = data != null ? data.name : string.Empty;
        }
    }
}
