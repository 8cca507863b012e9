using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 133. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CTitleList : UEGSCmd
{
    public int titles;
    public int cur_title_id;

    public UEGSS2CTitleList() : base(133) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(titles);
        os.marshal(cur_title_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        titles = os.unmarshal_int();
        cur_title_id = os.unmarshal_int();
    }
}
