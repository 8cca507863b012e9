/*
 * Declares DlgArena3V3Help as a panel that adds no members of its own.
 */
using UnityEngine;

public class DlgArena3V3Help : DlgPanel
{
}
