using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHangUpTick
{
    public void Tick(uint delTime)
    {
        // nothing is timed while the host is not hung up
    }
}
