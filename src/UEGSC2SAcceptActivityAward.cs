/*
 * Builds game command 72 from the activity id, the award indexes and a condition, written in that
 * order after what the base Marshal writes.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 72.
/// </summary>
public class UEGSC2SAcceptActivityAward : UEGSCmd
{
    public int activity_id;
    public int[] award_indexes;
    public int condition;

    public UEGSC2SAcceptActivityAward() : base(72) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(activity_id);
        // A count prefix comes first, then each index; award_indexes must not be null here.
        os.marshal(award_indexes.Length);
        for (int i = 0; i < award_indexes.Length; i++)
            os.marshal(award_indexes[i]);
        os.marshal(condition);
        return os;
    }
}
