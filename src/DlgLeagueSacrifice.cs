using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgLeagueSacrifice : DlgPanel
{
}
