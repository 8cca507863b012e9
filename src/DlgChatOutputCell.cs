using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatOutputCell: the members the code calls on it.
/// </summary>
public class DlgChatOutputCell : DlgGridCell
{
    public BgLabelOther BgLabelOther;

    public bool mMsg;

    public object mChannelName;

    public object GetSelfName()
    {
        throw new NotImplementedException();
    }

    public BgLabelSelf BgLabelSelf;

    public object SetOtherContent;

    public object SetSelfContent;

    public object OnClickPlayerNameLink;

    public object OnClickNoLinkArea;
}
