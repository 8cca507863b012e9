using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgHomeDecoration : DlgPanel
{
    public DlgButton shopBtn;

    public DlgButton storeBtn;
}
