using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgVision3V3 : DlgPanel
{
    public void UpdateSectoinInformation()
    {
        throw new NotImplementedException();
    }
}
