using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 188: the random shop's goods today (exchange ids of the random
/// store, each with whether the host bought it), the times the host refreshed it today and when it
/// refreshes by itself next (server time).
/// </summary>
public class UEGSS2CRandomStoreData : UEGSCmd
{
    public class Goods
    {
        public int exchange_id;
        public bool bought;
    }

    public int next_refresh_time;
    public int refresh_times;
    public Goods[] goods = new Goods[0];

    public UEGSS2CRandomStoreData() : base(188) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(next_refresh_time);
        os.marshal(refresh_times);
        os.marshal(goods.Length);
        for (int i = 0; i < goods.Length; i++)
        {
            os.marshal(goods[i].exchange_id);
            os.marshal(goods[i].bought);
        }
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        next_refresh_time = os.unmarshal_int();
        refresh_times = os.unmarshal_int();
        goods = new Goods[os.unmarshal_int()];
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i] = new Goods();
            goods[i].exchange_id = os.unmarshal_int();
            goods[i].bought = os.unmarshal_boolean();
        }
    }
}
