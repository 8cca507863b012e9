/*
 * Carries a list of item id and exchanges-left pairs as a count followed by each pair. Marshal and
 * UnMarshal walk the list in the same order after the base command fields, so the two must change
 * together.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 284: the exchanges left today for each cost item that has a
/// daily limit (UEDailyExchangeLimitMan keeps them).
/// </summary>
public class UEGSS2CExchangeLimitItemInfo : UEGSCmd
{
    public class LimitItem
    {
        public uint item_id;
        public int rest_times;
    }

    /// <summary>
    /// Starts empty rather than null, so Marshal can take Length on a command that was never
    /// filled.
    /// </summary>
    public LimitItem[] items = new LimitItem[0];

    public UEGSS2CExchangeLimitItemInfo() : base(284) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(items.Length);
        for (int i = 0; i < items.Length; i++)
        {
            os.marshal(items[i].item_id);
            os.marshal(items[i].rest_times);
        }
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // A count of 0 read from the stream leaves an empty array.
        items = new LimitItem[os.unmarshal_int()];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new LimitItem();
            items[i].item_id = os.unmarshal_uint();
            items[i].rest_times = os.unmarshal_int();
        }
    }
}
