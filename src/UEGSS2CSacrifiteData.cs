/*
 * Carries a long refresh_time followed by a counted list of AltarData records, each handled by the
 * record's own Marshal and UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 178: the league altars and the time they were last refreshed.
/// </summary>
public class UEGSS2CSacrifiteData : UEGSCmd
{
    public long refresh_time;
    public AltarData[] altars;

    public UEGSS2CSacrifiteData() : base(178) { }

    public class AltarData
    {

        public void UnMarshal(OctetsStreamLE os)
        {
        }

        public void Marshal(OctetsStreamLE os)
        {
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(refresh_time);
        // The count comes from altars.Length, so it cannot disagree with the records written; a
        // null altars throws here.
        os.marshal(altars.Length);
        for (int i = 0; i < altars.Length; i++)
            altars[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        refresh_time = os.unmarshal_long();
        // The count read from the stream sizes the array; a negative one throws OverflowException,
        // and each slot gets a fresh AltarData before it reads itself.
        altars = new AltarData[os.unmarshal_int()];
        for (int i = 0; i < altars.Length; i++)
        {
            altars[i] = new AltarData();
            altars[i].UnMarshal(os);
        }
    }
}
