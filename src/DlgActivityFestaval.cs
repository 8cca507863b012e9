/*
 * Subclass of DlgActivity with only an empty constructor, so it lists NORMAL parent-type
 * activities the same way.
 */
using UnityEngine;

public class DlgActivityFestaval : DlgActivity
{
	public DlgActivityFestaval()
	{

	}
}
