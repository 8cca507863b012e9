using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgArena3V3Ticket : DlgPanel
{
}
