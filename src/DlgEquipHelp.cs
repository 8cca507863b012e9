/*
 * Equipment help panel with no behaviour beyond the DlgPanel base.
 */
using UnityEngine;

public class DlgEquipHelp: DlgPanel
{
}
