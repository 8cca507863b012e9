using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgExpCompensation : DlgPanel
{
    public void UpdateView()
    {
        throw new NotImplementedException();
    }
}
