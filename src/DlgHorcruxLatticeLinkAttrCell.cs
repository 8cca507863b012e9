/// <summary>
/// Fills one link-attribute row. The index picks an entry from the lattice color config's
/// color_info and is also cast to an EdgeColor to tint the sprite. The name and value come from
/// that entry's add-on package. Both text labels turn gray when linkNum is zero or negative, e.g. a
/// link count of 0 shows "0" grayed out.
/// </summary>
internal class DlgHorcruxLatticeLinkAttrCell : DlgTabCell
{
    public UISprite color_sprite;
    public UILabel link_num;
    public UILabel skill_desc;

    public void set_info(int index, int linkNum, LATTICE_HORCRUX_CONFIG latticeHorcConf)
    {
        LATTICE_COLOR_CONFIG colorConfList = UEDataUtil.GetLatticeColorConfig();
        UEHostHorcruxLattice man = UEGlobal.GetHostHorcruxLatticeMan();
        if (colorConfList == null || man == null)
        {
            return;
        }

        LATTICE_COLOR_CONFIG.color_conf colorConf = colorConfList.color_info[index];

        string attr_desc = man.GetPropNameFromAddOnPackage(colorConf.addon_package_id);
        string attr_val = man.GetLinkValFromAddOnConf(latticeHorcConf, colorConf.addon_package_id, linkNum);
        skill_desc.text = string.Format(UEGlobal.GetString("HORCRUX_LATTICE_PROP_DESC"), attr_desc, attr_val);
        link_num.text = linkNum.ToString();
        color_sprite.color = man.GetColorByEnum((UEHostHorcruxLattice.EdgeColor)index);

        link_num.SetGray(linkNum <= 0);
        skill_desc.SetGray(linkNum <= 0);
    }
}
