/// <summary>
/// What a demo (preview) player is built from: who it shows and what it wears.
/// </summary>
public class DemoPlayerInfo
{
    // the demo player's id in the demo manager
    public long pid;
    public int profession;
    public int gender;
    public uint skinId;
    public uint weaponId;
    public int effectLvl;
    public uint horcruxId;
}
