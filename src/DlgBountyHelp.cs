/*
 * Empty panel class, opened by the bounty dialog's help button.
 */
using UnityEngine;

public class DlgBountyHelp : DlgPanel
{
}
