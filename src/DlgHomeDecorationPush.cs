using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgHomeDecorationPush : DlgPanel
{
    public DlgButton decorationBtn;
}
