using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostStatePathMove
{
    public void ForceEndPathMove()
    {
        throw new NotImplementedException();
    }
}
