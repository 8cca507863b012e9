/*
 * Help panel for the hundred tower; it adds nothing to DlgPanel.
 */
using UnityEngine;

public class DlgHundredTowerHelp : DlgPanel
{
}
