/*
 * Plain data holder for a medal choice, with no methods or checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MedalSelectInfo
{
    public int Index;
    public int bigLevel;
    public bool isCheck;
    public UEIvtrMedal medal;
    public int stackNum;
}
