using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkinDemoPlayer: the members the code calls on it.
/// </summary>
public class DlgSkinDemoPlayer : DlgObject
{
    public void SetSkinId(uint arg0, float scale, float yoff)
    {
        throw new NotImplementedException();
    }

    public void ChangeGender(object arg0)
    {
        throw new NotImplementedException();
    }
}
