/*
 * Holds the fatigue level enumeration, which has a single value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UEFatigueDef
{
    public enum FATIGUE_LEVEL
    {
        FATIGUE_LEVEL_HEAVY,
    }
}
