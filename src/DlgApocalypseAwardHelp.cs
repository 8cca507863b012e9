/*
 * A dialog panel type that adds nothing beyond an empty constructor.
 */
using UnityEngine;

public class DlgApocalypseAwardHelp : DlgPanel
{
	public DlgApocalypseAwardHelp()
	{
	}
}
