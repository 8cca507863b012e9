using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHangUpTick
{
    public void Tick(uint a0)
    {
        throw new NotImplementedException();
    }
}
