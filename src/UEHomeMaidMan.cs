using System;
using System.Collections.Generic;

/// <summary>
/// The maids of the host's house: the maids owned (index -> template) and the one at work, as the
/// house sync, the get reply and the activate reply give them.
/// </summary>
public class UEHomeMaidMan
{
    private Dictionary<int, int> mMaids = new Dictionary<int, int>();

    /// <summary>Index of the maid at work; -1 for none.</summary>
    public int ActiveMaidIndex { get; private set; }

    public bool Init()
    {
        mMaids.Clear();
        ActiveMaidIndex = -1;
        return true;
    }

    /// <summary>The host's house as the server syncs it: the maids owned and the one at work.</summary>
    public void SyncMaids(UEGSS2CSyncFurnitureInfo.Maid_Info[] maids, UEGSS2CSyncFurnitureInfo.Maid_Info active)
    {
        mMaids.Clear();
        if (maids != null)
        {
            for (int i = 0; i < maids.Length; i++)
            {
                mMaids[maids[i].index] = maids[i].tid;
            }
        }
        ActiveMaidIndex = active != null && mMaids.ContainsKey(active.index) ? active.index : -1;
    }

    public void OnMsgHomeGetMaidRe(UEGSS2CHomeGetMaidRe cmd)
    {
        mMaids[cmd.index] = cmd.tid;
        UEGlobal.ShowNotify(UEGlobal.GetString("HOME_GET_MAID_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
    }

    public void OnMsgHomeActiveMaidRe(UEGSS2CHomeActiveMaidRe cmd)
    {
        mMaids[cmd.index] = cmd.tid;
        ActiveMaidIndex = cmd.index;
        UEGlobal.ShowNotify(UEGlobal.GetString("HOME_ACTIVE_MAID_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
    }
}
