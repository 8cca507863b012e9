using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostInteratorMan
{
    public bool IsInPVPInteraction()
    {
        throw new NotImplementedException();
    }

    public void Tick(uint a0)
    {
        throw new NotImplementedException();
    }
}
