using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgGemSlotRefine : DlgPanel
{
    // the piece the last refine was for
    public IVTR_TYPE RefinedPack = IVTR_TYPE.IVTR_INVALID;
    public int RefinedIndex = -1;

    /// <summary>
    /// The server refined the gem slots of the piece at item.index of pack item.packType (the
    /// piece comes with its own item command): the page keeps it and the player is told.
    /// </summary>
    public void RefineResult(UEGSS2CRefineResult item)
    {
        RefinedPack = (IVTR_TYPE)item.packType;
        RefinedIndex = item.index;
        UEGlobal.ShowNotify(UEGlobal.GetString("GEM_REFINE_SUCCESS"), DlgTipMan.MessageType.SUCCES);
    }
}
