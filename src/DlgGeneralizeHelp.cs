/*
 * Declares a panel with no members of its own; it relies entirely on DlgPanel.
 */
using UnityEngine;

public class DlgGeneralizeHelp : DlgPanel
{
}
