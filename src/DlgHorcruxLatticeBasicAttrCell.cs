/// <summary>
/// Fills one attribute row with the property name and its value at the given level, both looked up
/// through the host lattice manager; labels stay unchanged if either label or the manager is
/// missing.
/// </summary>
internal class DlgHorcruxLatticeBasicAttrCell : DlgTabCell
{
    //Components
    public UILabel attr_desc;
    public UILabel value;
	
    public void set_info(int propID, int proplevel, LATTICE_HORCRUX_CONFIG LatticeHorcConf)
    {
        UEHostHorcruxLattice man = UEGlobal.GetHostHorcruxLatticeMan();
        if (attr_desc != null && value != null && man != null)
        {
            attr_desc.text = man.GetPropNameFromAddOnPackage(propID);
            value.text = man.GetSkillValueFromAddOnConf(LatticeHorcConf, propID, proplevel);
        }
    }
}
