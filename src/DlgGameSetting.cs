using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgGameSetting: the members the code calls on it.
/// </summary>
public class DlgGameSetting : DlgPanel
{
    public void UpdateSoundSetting()
    {
        throw new NotImplementedException();
    }
}
