/// <summary>
/// A mount equipment in the pack and its slot index there.
/// </summary>
public class MOUNTEQUIP_INFO
{
    public short Index;
    public UEIvtrMountEquip MountEquip;
}
