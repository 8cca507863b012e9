/*
 * A DlgChild with two static uint fields and no other members.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgTiemr : DlgChild
{
    public static uint ONE_THOUSAND_MSEC;

    public static uint FIVE_HUNDRED_MSEC;
}
