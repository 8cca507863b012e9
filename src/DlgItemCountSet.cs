/*
 * A bare DlgPanel subclass that declares no members of its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgItemCountSet : DlgPanel
{
}
