using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgElementPowerShow : DlgChild
{
    public void InitResData(object arg0, object arg1)
    {
        throw new NotImplementedException();
    }
}
