using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgLeagueWelfare : DlgPanel
{
    public void Refresh()
    {
        throw new NotImplementedException();
    }
}
