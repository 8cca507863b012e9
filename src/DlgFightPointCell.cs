/*
 * Shows one fight-power category row. Init looks up the star count, the localized name and the
 * manager's power value for the given type, then fills a fixed 5-cell star grid. Each cell is
 * switched on or off by comparing its index with the star count.
 */
using UnityEngine;

internal class DlgFightPointCell : DlgScrollCell
{
    public UILabel FightPointNameLabel;
    public UILabel FightPointValueLabel;
    public UILabel starDecLabel;
    public DlgGridView starsGirdView;

    private int starsNum;
    public void Init(UEFightPowerMan.FPType mFPType, float mFightValue)
    {
        UEFightPowerMan mFightPowerMan = UEGlobal.GetFightPowerMan();
        if (mFightPowerMan == null)
        {
            return;
        }
        // Must be set before the star grid is built below, because OnCreateStar reads it for every
        // cell.
        starsNum = mFightPowerMan.getStarNum(mFPType);
        string FightPointName = string.Empty;
        // Each type maps to its own localized name key; a type not listed leaves the name empty.
        switch (mFPType)
        {
            case UEFightPowerMan.FPType.EQUIP:
                FightPointName = UEGlobal.GetString("FIGHT_POWER_HELPER_EQUIP");
                break;
            case UEFightPowerMan.FPType.GEM:
                FightPointName = UEGlobal.GetString("FIGHT_POWER_HELPER_GEM");
                break;
            case UEFightPowerMan.FPType.MOUNT:
                FightPointName = UEGlobal.GetString("FIGHT_POWER_HELPER_MOUNT");
                break;
            case UEFightPowerMan.FPType.SERVANT:
                FightPointName = UEGlobal.GetString("FIGHT_POWER_HELPER_SERVANT");
                break;
            case UEFightPowerMan.FPType.SKILL:
                FightPointName = UEGlobal.GetString("FIGHT_POWER_HELPER_SKILL");
                break;
            case UEFightPowerMan.FPType.WING:
                FightPointName = UEGlobal.GetString("FIGHT_POWER_HELPER_WING");
                break;
        }

        if (starsGirdView != null)
        {
            // There are always five star slots; the star count only decides how many are visible.
            starsGirdView.Init(5, OnCreateStar);
            starsGirdView.UpdateView();
        }

        if (FightPointNameLabel != null)
        {
            FightPointNameLabel.text = FightPointName;
        }

        if (FightPointValueLabel != null)
        {
            // The value comes from the manager's getFightMyPower for this type.
            FightPointValueLabel.text = mFightPowerMan.getFightMyPower(mFPType).ToString();
        }
        if (starDecLabel != null)
        {
            // The key is built from the star count, e.g. 3 stars → FIGHT_POWER_HELPER_STAR_3.
            starDecLabel.text = UEGlobal.GetString("FIGHT_POWER_HELPER_STAR_" + starsNum);
        }
    }

    void OnCreateStar(DlgGridCell cell, int index)
    {
        UISprite star = cell.GetCellComponent<UISprite>(0);
        if (star != null)
        {
            // Cells below starsNum are lit: with starsNum 3, indexes 0–2 show and 3–4 hide.
            if (index < starsNum)
            {
                star.gameObject.SetActive(true);
            }
            else
            {
                star.gameObject.SetActive(false);
            }
        }
    }
}
