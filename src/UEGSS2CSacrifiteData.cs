using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 178. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CSacrifiteData : UEGSCmd
{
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
}
