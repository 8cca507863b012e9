/*
 * Panel type that adds nothing to DlgPanel's own behaviour.
 */
using UnityEngine;

public class DlgApocalypseHelp : DlgPanel {

}
