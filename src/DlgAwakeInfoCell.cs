/*
 * Shows one required servant for awakening. It looks up the player's servant by the config id,
 * compares its star count and level with the config's minimums, colours each label green or red,
 * and records the result in MeetDemand. DlgAwakeInfo reads MeetDemand after Init to decide whether
 * awakening is allowed. A five-cell star grid lights one cell per star the servant has.
 */
using UnityEngine;


public class DlgAwakeInfoCell : DlgScrollCell
{
    public UILabel Name;
    public UISprite ServantAvatar;
    public DlgGridView StarView;
    public UILabel StarNumLabel;
    public UILabel ServantLevelLabel;
    public DlgCheckBox AchiveCheckBox;
    
    
    /// <summary>
    /// Config entry passed to Init; id, star and level are read from it.
    /// </summary>
    public AWAKE_LUCKY_CONFIG.servant AwakeConf;
    /// <summary>
    /// The player's servant for AwakeConf.id, or null when it is not owned; DlgAwakeInfo passes it
    /// to the servant info dialog.
    /// </summary>
    public UEHostServant.ServantItem Item;
    public bool MeetDemand;
    
    /// <summary>
    /// A null argument leaves every field unchanged, and when the servant is not owned no widget is
    /// updated.
    /// </summary>
    public void Init(AWAKE_LUCKY_CONFIG.servant baseAwakeData)
    {
        if(baseAwakeData != null)
        {
            AwakeConf = baseAwakeData;
            Item = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetServantItem((uint)baseAwakeData.id) : null;
            // Set true here and cleared by a failed star or level check. If the player does not
            // own the servant, Item is null and MeetDemand is false.
            MeetDemand = Item != null;
            if (Item != null)
            {
                if (StarView != null)
                {
                    // Always five star slots, whatever the required star count.
                    StarView.Init( 5, OnCreateStarCell);
                    StarView.UpdateView();
                }
                if(Name != null)
                {
                    Name.text = Item.GetName();
                }
                if (StarNumLabel != null)
                {
                    // A positive requirement shows current/required, so StarNum 3 against star 4
                    // shows 3/4 in red and clears MeetDemand; a requirement of 0 shows only the
                    // current count, in green.
                    if(AwakeConf.star > 0)
                    {
                        StarNumLabel.text = Item.StarNum.ToString() + "/" + AwakeConf.star.ToString();
                        if (Item.StarNum >= AwakeConf.star)
                        {
                            StarNumLabel.color = Color.green;
                        }
                        else
                        {
                            StarNumLabel.color = Color.red;
                            MeetDemand = false;
                        }
                    }
                    else
                    {
                        StarNumLabel.text = Item.StarNum.ToString();
                        StarNumLabel.color = Color.green;
                    }

                }
                if (ServantLevelLabel != null)
                {
                    // Level follows the same rule, and a level requirement of 0 always counts as
                    // met.
                    if (AwakeConf.level > 0)
                    {
                        ServantLevelLabel.text = Item.Level.ToString() + "/" + AwakeConf.level.ToString();
                        if (Item.Level >= AwakeConf.level)
                        {
                            ServantLevelLabel.color = Color.green;
                        }
                        else
                        {
                            ServantLevelLabel.color = Color.red;
                            MeetDemand = false;
                        }
                    }
                    else
                    {
                        ServantLevelLabel.text = Item.Level.ToString();
                        ServantLevelLabel.color = Color.green;
                    }
                }
                if(ServantAvatar != null)
                {
                    string iconName = Item.GetIcon();
                    if (!string.IsNullOrEmpty(iconName))
                    {
                        UEUITools.SetSpriteName(ServantAvatar, iconName);
                    }
                }
                // Locked so the player cannot toggle it; it only mirrors MeetDemand after both
                // checks.
                if(AchiveCheckBox != null)
                {
                    AchiveCheckBox.LockClick();
                    if (MeetDemand)
                    {
                        AchiveCheckBox.SetChecked(true, true);
                    }
                    else
                    {
                        AchiveCheckBox.SetChecked(false, true);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Shows the star cell only when index is below StarNum, so StarNum 3 lights cells 0 to 2 of
    /// the five.
    /// </summary>
    private void OnCreateStarCell(DlgGridCell cell, int index)
    {
        if(cell != null)
        {
            Transform star_t = cell.GetCellComponent<Transform>(0);
            if (Item != null)
            {
                star_t.gameObject.SetActive(Item.StarNum > index);
            }
        }
    }
}
