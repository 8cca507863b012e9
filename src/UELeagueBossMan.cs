using GNET.Common;

/// <summary>The host league's boss data as LeagueGet_Re carries it (boss_infos).</summary>
public class UELeagueBossMan
{
    public Octets BossInfos { get; private set; }

    public bool Init()
    {
        return true;
    }

    public void Tick(uint delTime)
    {
    }

    public void SetLeagueBossInfo(Octets bossInfos)
    {
        BossInfos = bossInfos;
    }
}
