/*
 * Carries command 231's ints get_money, use_cash and use_bindcash, followed by a short
 * times_today.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 231.
/// </summary>
public class UEGSS2CMidasGetMoney : UEGSCmd
{
    public int get_money;
    public int use_cash;
    public int use_bindcash;
    public short times_today;

    public UEGSS2CMidasGetMoney() : base(231) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(get_money);
        os.marshal(use_cash);
        os.marshal(use_bindcash);
        os.marshal(times_today);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        get_money = os.unmarshal_int();
        use_cash = os.unmarshal_int();
        use_bindcash = os.unmarshal_int();
        // times_today comes last and at short width, matching the short that Marshal writes.
        times_today = os.unmarshal_short();
    }
}
