using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostMarry
{
    public bool CanDoMarryOp(bool a0 = false)
    {
        throw new NotImplementedException();
    }

    public bool CanEngaged(long a0, bool a1)
    {
        throw new NotImplementedException();
    }

    public GNET.Rpcdata.CoupleMember CoupleInfo;
    public int GetCurMarryLv()
    {
        throw new NotImplementedException();
    }

    public int GetCurMarryRepu()
    {
        throw new NotImplementedException();
    }

    public float GetCurMarryTransProgressSec()
    {
        throw new NotImplementedException();
    }

    public string GetHostWedTypeName()
    {
        throw new NotImplementedException();
    }

    public string GetSpouseName()
    {
        throw new NotImplementedException();
    }

    public void Tick(uint a0)
    {
        // the marriage state changes only on the server's commands
    }
}
