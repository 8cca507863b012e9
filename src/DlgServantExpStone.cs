using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgServantExpStone: the members the code calls on it.
/// </summary>
public class DlgServantExpStone : DlgPanel
{
    public DlgScrollView ServantView;

    public void UpdateView()
    {
        throw new NotImplementedException();
    }
}
