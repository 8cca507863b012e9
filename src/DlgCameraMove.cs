/*
 * A panel type that declares nothing, so all its behaviour is DlgPanel's.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgCameraMove : DlgPanel
{
}
