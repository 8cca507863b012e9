/*
 * A grid cell holding the servant that OnCreateServantCell assigns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgServantExpStoneCell : DlgGridCell
{
    public UEHostServant.ServantItem Item;
}
