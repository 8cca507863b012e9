using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgGemCompose : DlgPanel
{
    /// <summary>
    /// The server composed the gems (the bag's items come with their own commands): the player is
    /// told.
    /// </summary>
    public void ComposeResult()
    {
        UEGlobal.ShowNotify(UEGlobal.GetString("GEM_COMPOSE_SUCCESS"), DlgTipMan.MessageType.SUCCES);
    }
}
