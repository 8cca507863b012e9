/*
 * Flag-driven New point with no buttons, so GetRedPointBtns returns an empty list.
 */
using UnityEngine;

public class UERedPointNewCampBattle : UERedPointNewBase
{

    public UERedPointNewCampBattle()
    {
    }

    protected override void SetRedPointBtns()
    {
    }
    
}
