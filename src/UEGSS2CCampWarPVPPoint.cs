/*
 * Carries command 273's two camp point totals and the winning camp as three ints. Marshal appends
 * them after the base contents, and UnMarshal reads them back in the same order: CampAPoint,
 * CampBPoint, WinCamp.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 273.
/// </summary>
public class UEGSS2CCampWarPVPPoint : UEGSCmd
{
    public int CampAPoint;
    public int CampBPoint;
    public int WinCamp;

    public UEGSS2CCampWarPVPPoint() : base(273) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(CampAPoint);
        os.marshal(CampBPoint);
        os.marshal(WinCamp);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        CampAPoint = os.unmarshal_int();
        CampBPoint = os.unmarshal_int();
        WinCamp = os.unmarshal_int();
    }
}
