using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 146: the answer to a draw (UEGSC2SLuckyDraw): the result code,
/// the draw it answers and the items won (template id and count).
/// </summary>
public class UEGSS2CLuckyDrawResult : UEGSCmd
{
    public class Prize
    {
        public uint tid;
        public int count;
    }

    public int retcode;
    public byte fund_type;
    public byte draw_type;
    public Prize[] prizes = new Prize[0];

    public UEGSS2CLuckyDrawResult() : base(146) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(retcode);
        os.marshal(fund_type);
        os.marshal(draw_type);
        os.marshal(prizes.Length);
        for (int i = 0; i < prizes.Length; i++)
        {
            os.marshal(prizes[i].tid);
            os.marshal(prizes[i].count);
        }
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        retcode = os.unmarshal_int();
        fund_type = os.unmarshal_byte();
        draw_type = os.unmarshal_byte();
        prizes = new Prize[os.unmarshal_int()];
        for (int i = 0; i < prizes.Length; i++)
        {
            prizes[i] = new Prize();
            prizes[i].tid = os.unmarshal_uint();
            prizes[i].count = os.unmarshal_int();
        }
    }
}
