/*
 * A DlgChild with one method taking a profession and a branch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgElementPowerShow : DlgChild
{
    public void InitResData(object profession, object branch)
    {
        throw new NotImplementedException();
    }
}
