using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgFailedToLogin: the members the code calls on it.
/// </summary>
public class DlgFailedToLogin : DlgPanel
{
    public enum RECONNET_STATE
    {
        BACK_TO_LOGIN = 0,
        RECONNET = 1,
    }

    public void SetWaitState(DlgFailedToLogin.RECONNET_STATE arg0)
    {
        throw new NotImplementedException();
    }

    public void Reconnect()
    {
        throw new NotImplementedException();
    }

    public void SetErrorReason(string errStr)
    {
        throw new NotImplementedException();
    }
}
