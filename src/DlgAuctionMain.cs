using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgAuctionMain: the members the code calls on it.
/// </summary>
public class DlgAuctionMain : DlgPanel
{
    public void SelectTabView(bool arg0)
    {
        throw new NotImplementedException();
    }

    public DlgTabView TabView;
}
