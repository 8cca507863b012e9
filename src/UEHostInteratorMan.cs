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
        // interactions start and end on the server's commands; nothing is timed here
    }
}
