/*
 * Dialog opened by the lucky wheel's help button; it adds nothing to DlgPanel.
 */
using UnityEngine;

public class DlgWelfareLuckyWheelHelp : DlgPanel
{
}
