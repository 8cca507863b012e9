using System;

/// <summary>Furniture upgrades: whether a piece of the host can be upgraded now (red point).</summary>
public class UEHomeFunitureUpgradeMan
{
    public bool Init()
    {
        return true;
    }

    public bool isAnyOneCanUpgrade()
    {
        throw new NotImplementedException();
    }
}
