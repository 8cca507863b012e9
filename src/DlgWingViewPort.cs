using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgWingViewPort: the members the code calls on it.
/// </summary>
public class DlgWingViewPort : DlgObject
{
    public void SetWingID(int curSelWingID, float scale, float yOffset)
    {
        throw new NotImplementedException();
    }
}
