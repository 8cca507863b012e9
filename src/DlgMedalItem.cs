/*
 * An inventory cell for a medal that adds a reinforce-level label and a toggleable selection
 * background. Init stores the medal before SetItem, so the SetItemContent override sees the new
 * medal.
 */
using UnityEngine;

public class DlgMedalItem : DlgInventoryItem
{
    public GameObject SelectBg;

    public UEIvtrMedal Medal;

    public void Init(UEIvtrMedal medal , int count = -1)
    {
        Medal = medal;

        SetItem(Medal , count);
    }

    /// <summary>
    /// 徽章显示强化等级
    /// </summary>
    protected override void SetItemContent()
    {
        base.SetItemContent();

        if (Medal == null)
            return;

        // The level is shown only for reinforced medals, meaning level above 0 and not an
        // experience medal.
        if (_reinforce != null && Medal.reinforceLv > 0 && !Medal.isExperience)
        {
            _reinforce.text = Medal.GetLevelStr();
            _reinforce.gameObject.SetActive(true);
        }
        
    }
    
    public void ShowSelectBg( bool show )
    {
        // The object is toggled only when its state actually changes.
        if (SelectBg != null && SelectBg.activeSelf != show)
        {
            SelectBg.SetActive(show);
        }
    }
}
