/// <summary>
/// Fills the medal tooltip's text from a UEIvtrMedal and does nothing when the medal is null. The
/// medal goes to MedalItem for the icon. Only when BaseAddonProp is not null does it set the title,
/// write one GetDesc line per base prop and show the reinforce level through the MEDAL_REINFORCE_LV
/// format. When AddonPropLst exists but is empty, it writes one MEDAL_ADDON_EMPTY placeholder per
/// addon_prop_num, for example three lines when that number is 3. Otherwise it writes one GetDesc
/// line per addon prop. Every line ends with AppendLine, and labels that are not assigned are
/// skipped.
/// </summary>
public class DlgMedalHoverMsg : DlgChild
{
    public DlgMedalItem MedalItem;

    public UISprite LockIcon;

    public UILabel ReinforceLv;

    public UILabel BasePropTitle;

    public UILabel BasePropLabel;

    public UILabel AddonPropLabel;

    public void Init(UEIvtrMedal medal)
    {
        if (medal == null)
        {
            return;
        }

        //设置图片
        if (MedalItem != null)
        {
            MedalItem.SetItem(medal);
        }

        if (medal.BaseAddonProp != null)
        {
            if (BasePropTitle != null)
            {
                BasePropTitle.text = UEGlobal.GetString("BASE_PROP");
            }
            if (BasePropLabel != null)
            {
                System.Text.StringBuilder stb = new System.Text.StringBuilder();

                for (int i = 0; i < medal.BaseAddonProp.Count; i++)
                {
                    stb.Append(medal.BaseAddonProp[i].GetDesc());
                    stb.AppendLine();
                }

                BasePropLabel.text = stb.ToString();
            }
            if (ReinforceLv != null)
            {
                ReinforceLv.text = string.Format(UEGlobal.GetString("MEDAL_REINFORCE_LV"), medal.reinforceLv.ToString());
            }
        }


        //强化属性1~4
        if (medal.AddonPropLst != null)
        {
            System.Text.StringBuilder stb = new System.Text.StringBuilder();

            if (medal.AddonPropLst.Count == 0)
            {
                for (int i = 0; i < medal.addon_prop_num; i++)
                {
                    stb.Append(UEGlobal.GetString("MEDAL_ADDON_EMPTY"));
                    stb.AppendLine();
                }
            }
            else
            {
                for (int i = 0; i < medal.AddonPropLst.Count; i++)
                {
                    stb.Append(medal.AddonPropLst[i].GetDesc());
                    stb.AppendLine();
                }
            }

           
            if (AddonPropLabel != null)
            {
                AddonPropLabel.text = stb.ToString();
            }
        }
    }

    
}
