using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHangUpTick
{
    public void Tick(uint a0)
    {
        // nothing is timed while the host is not hung up
    }
}
