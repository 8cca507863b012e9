/// <summary>
/// Shows a yellow point on minion tab cell 1 for a free mount draw, once mounts are unlocked and
/// the player has a mount that can be equipped.
/// </summary>
public class UERedPointFreeMountLottery : UERedPointBase
{
	public UERedPointFreeMountLottery() : base() { }

    public override bool CanShow()
    {
        SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
        // All five checks must pass before the lottery is asked. Example: with
        // mount_equip_unlock_level 30, a level 29 player gets false, and a GetFirstCanEquipMountId
        // result below zero also gives false.
        if (config != null &&
            config.mount_equip_unlock_level <= UEGlobal.GetHostPlayerLevel() &&
            UEGlobal.GetMountSealMan() != null &&
            UEGlobal.GetMountSealMan().GetFirstCanEquipMountId(MountDisPlayType.All)>=0&&
            UEGlobal.GetLottery() != null)
        {
            return UEGlobal.GetLottery().CanFreeLotteryMount();
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null)
        {
            AddBtn(main._openMainButtons);
        }

        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            AddBtn(menu._minionButton);
        }

        DlgMinionMain minion = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (minion != null)
        {
            AddBtn(minion._gridViewTab.GetCell(1));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
