/*
 * Sends game command 123: store_id and then exchange_id, both ints, written in that order after
 * the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 123.
/// </summary>
public class UEGSC2SPlayerExchange : UEGSCmd
{
    public int store_id;
    public int exchange_id;

    public UEGSC2SPlayerExchange() : base(123) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(store_id);
        os.marshal(exchange_id);
        return os;
    }
}
