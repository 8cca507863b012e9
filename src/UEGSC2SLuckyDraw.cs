using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 39: one draw of the lottery, what it is paid with
/// (UELottery.FUND_TYPE) and how many at once (UELottery.DRAW_TYPE).
/// </summary>
public class UEGSC2SLuckyDraw : UEGSCmd
{
    public byte fund_type;
    public byte draw_type;

    public UEGSC2SLuckyDraw() : base(39) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(fund_type);
        os.marshal(draw_type);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        fund_type = os.unmarshal_byte();
        draw_type = os.unmarshal_byte();
    }
}
