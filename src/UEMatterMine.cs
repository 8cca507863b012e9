using System;

/// <summary>
/// A mine the host can gather, with its configuration.
/// </summary>
public class UEMatterMine : UEMatter
{
    public UEMatterMine(UEMatterMan man) : base(man)
    {
    }

    public override bool IsMine() { return true; }

    public MINE_CONFIG MineConf { get; private set; }

    public override bool Init(InfoMatter info)
    {
        if (!base.Init(info))
            return false;

        DATA_TYPE dt;
        MineConf = UEGlobal.GetDataMan().GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as MINE_CONFIG;
        return MineConf != null;
    }

    /// <summary>
    /// The host is near enough to gather.
    /// </summary>
    public bool CanTouch()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        return host != null && BelraVex.UEMathUtil.MagnitudeH(host.GetPos() - GetServerPos()) <= host.TouchRadius + TouchRadius;
    }
}
