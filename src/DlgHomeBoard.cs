using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgHomeBoard: the members the code calls on it.
/// </summary>
public class DlgHomeBoard : DlgPanel
{
    public void Refresh(HomeGetVisitorMessage_Re resData)
    {
        throw new NotImplementedException();
    }
}
