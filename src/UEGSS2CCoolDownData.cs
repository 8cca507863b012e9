/*
 * Sends a list of cooldown entries, each an index plus a current time and a maximum time. Marshal
 * writes the count and then each entry through the entry's own Marshal. UnMarshal reads the count,
 * allocates an array of that length and fills it entry by entry.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 53.
/// </summary>
public class UEGSS2CCoolDownData : UEGSCmd
{
    /// <summary>
    /// UnMarshal sizes itemList from this value. A negative count makes the array allocation throw,
    /// and a count of zero yields an empty array.
    /// </summary>
    public int count;
    public item[] itemList;

    public UEGSS2CCoolDownData() : base(53) { }

    public class item
    {
        public int idx;
        public int cdTime;
        public int maxCDTime;

        public void UnMarshal(OctetsStreamLE os)
        {
            idx = os.unmarshal_int();
            cdTime = os.unmarshal_int();
            maxCDTime = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(idx);
            os.marshal(cdTime);
            os.marshal(maxCDTime);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(count);
        for (int i = 0; i < itemList.Length; i++)
            itemList[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        count = os.unmarshal_int();
        itemList = new item[(int)count];
        for (int i = 0; i < itemList.Length; i++)
        {
            itemList[i] = new item();
            itemList[i].UnMarshal(os);
        }
    }
}
