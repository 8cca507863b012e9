/*
 * Engaged-marriage panel that only exposes labels for the two partners' names.
 */
using UnityEngine;

public class DlgMarriageEngaged : DlgPanel 
{
	public UILabel MaleNameLabel = null;
	public UILabel FemaleNameLabel = null;
}
