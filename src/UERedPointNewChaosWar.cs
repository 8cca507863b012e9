/*
 * Flag-driven New point with no buttons, so GetRedPointBtns returns an empty list.
 */
using UnityEngine;

public class UERedPointNewChaosWar : UERedPointNewBase
{

    public UERedPointNewChaosWar()
    {
    }

    protected override void SetRedPointBtns()
    {
    }
    
}
