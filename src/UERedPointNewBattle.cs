/*
 * Flag-driven New point with no buttons, so GetRedPointBtns returns an empty list.
 */
using UnityEngine;

public class UERedPointNewBattle : UERedPointNewBase
{
    public UERedPointNewBattle()
    {

    }

    protected override void SetRedPointBtns()
    {
   
    }
}
