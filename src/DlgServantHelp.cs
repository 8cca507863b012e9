/*
 * A distinct dialog type that keeps DlgPanel's behaviour unchanged.
 */
using UnityEngine;

public class DlgServantHelp : DlgPanel
{
}
