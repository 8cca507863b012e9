/*
 * An empty panel class: it adds no members to DlgPanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgVision3V3Match : DlgPanel
{
}
