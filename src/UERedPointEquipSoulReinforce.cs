/// <summary>
/// CanShow returns false in every case, so no point is reported. SetRedPointBtns still names the
/// equip-soul tab of the equip dialog and the reinforce cell of the equip-soul dialog, each added
/// only when both the dialog and the cell exist.
/// </summary>
public class UERedPointEquipSoulReinforce : UERedPointBase
{
	public UERedPointEquipSoulReinforce() : base() { }

    public override bool CanShow()
    {
        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgEquipMain dlgEquip = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
        if (dlgEquip != null) {
            DlgGridCell cell = dlgEquip.GetTabCell(DlgEquipMain.ChildPanelEnum.equipSoul);
            if (cell != null)
            {
                AddBtn(cell);
            }
        }

        DlgEquipSoul equipSoulUI = UEGlobal.GetUIMan().GetDialog<DlgEquipSoul>();
        if (equipSoulUI != null) {
            DlgGridCell cell = equipSoulUI.GetCell(DlgEquipSoul.CHILD_TYPE.EQUIP_SOUL_REINFORCE);
            if (cell != null)
            {
                AddBtn(cell);
            }
        }
    }

}
