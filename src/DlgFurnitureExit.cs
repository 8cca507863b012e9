using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgFurnitureExit: the members the code calls on it.
/// </summary>
public class DlgFurnitureExit : DlgPanel
{
    public void SetEventType(FURNITURE_CONFIG.InteractEvent type)
    {
        throw new NotImplementedException();
    }

    public void PlayAddVitalAction()
    {
        throw new NotImplementedException();
    }
}
