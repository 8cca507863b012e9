/*
 * A grid cell declaring a component-type enum with one value, Label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgEquipComposeTypeCell : DlgGridCell
{
    public enum DlgComponentType
    {
        Label = 0,
    }
}
