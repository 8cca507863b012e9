/*
 * Pairs a UEIvtrMedal with a MedalSlotState; it holds data and no logic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MedalInfo
{
    public UEIvtrMedal medal;
    public MedalSlotState slotState;
}
