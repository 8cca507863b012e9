using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTipProp: the members the code calls on it.
/// </summary>
public class DlgTipProp : DlgPanel
{
    public class PlayerPropInc
    {
        public bool isPercent;
        public bool isSpeed;
        public string name;
        public float num;
    }

    public void Init(List<DlgTipProp.PlayerPropInc> propInc)
    {
        throw new NotImplementedException();
    }
}
