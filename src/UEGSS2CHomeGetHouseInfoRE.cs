/*
 * Carries one nested house record holding the world id, house id, state and price as four ints.
 * The outer Marshal and UnMarshal handle only the base content and hand the rest to the record's
 * own methods.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 303.
/// </summary>
public class UEGSS2CHomeGetHouseInfoRE : UEGSCmd
{
    /// <summary>
    /// Marshal uses this directly, so it must be assigned first. UnMarshal always creates a new
    /// instance before reading.
    /// </summary>
    public InfoInfo info;

    public UEGSS2CHomeGetHouseInfoRE() : base(303) { }

    public class InfoInfo
    {
        public int world_id;
        public int house_id;
        public int house_state;
        public int price;

        public void UnMarshal(OctetsStreamLE os)
        {
            world_id = os.unmarshal_int();
            house_id = os.unmarshal_int();
            house_state = os.unmarshal_int();
            price = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(world_id);
            os.marshal(house_id);
            os.marshal(house_state);
            os.marshal(price);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        info.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        info = new InfoInfo();
        info.UnMarshal(os);
    }
}
