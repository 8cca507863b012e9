/*
 * Shows another player's details: name, level, profession, power, league, military title, ten
 * attribute values and an equipment grid. All data is read from the UEObserveMan singleton. OnInit
 * takes the observed id and title levels from it and fills the panel through UpdateShow. Tick
 * refreshes the league line every frame. Close releases the singleton's data.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

class DlgObserve : DlgPanel
{
    public DlgButton _playerPropBtn;
    public DlgSimpleGridView _simpleGridView;
    public UILabel _fightPowerLabel;
    public UILabel _NameLabel;
    public UILabel _Profession;
    public UILabel _Level;
    public UILabel _LeagueName;

    public UILabel MilitaryLevelDesc;
    public UISprite MilitarySprite;

    /// <summary>
    /// UpdateShow writes these only when there are at least ten labels. Indexes 0 to 9 map to max
    /// HP, high damage, defense, attack, armor, luck damage rate, crit rate, crit resistance, crit
    /// damage ratio and crit damage resistance ratio.
    /// </summary>
    public List<UILabel>   AttrLabel         = new List<UILabel>();
    public long mElsePlayerID = 0;
    public DlgButton FightPowerCompareBtn;

    /// <summary>
    /// These title levels are copied once in OnInit. UpdateShow uses the copies, not live values
    /// from the manager.
    /// </summary>
    private int mMilitaryTitleBigLevel = 0;
    private int mMilitaryTitleSmallLevel = 0;


    public override void OnInit()
    {
        base.OnInit();

        if(_playerPropBtn != null)
        {
            _playerPropBtn.SetOnClickCallback(PlayerPropBtnOnClick);
        }
        if (FightPowerCompareBtn != null)
        {
            FightPowerCompareBtn.SetOnClickCallback(OnClickFightPowerCompare);
        }
        mElsePlayerID = UEObserveMan.Get().ObservePlayerId;
        mMilitaryTitleBigLevel = UEObserveMan.Get().militaryBigLevel;
        mMilitaryTitleSmallLevel = UEObserveMan.Get().militarySmallLevel;
        UpdateShow();
    }

    private void PlayerPropBtnOnClick()
    {
        DlgPlayerProp dlgPlayerProp = UEGlobal.GetUIMan().OpenDialog<DlgPlayerProp>();
        if(dlgPlayerProp!=null)
        {
            // The property dialog is switched to the mode that compares against the observed
            // player.
            dlgPlayerProp.SetDisplayMode(DlgPlayerProp.PropDisplayMode.ElsePlayerCompare);
        }

    }

    private void OnClickFightPowerCompare()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgFightPowerCompare>();
    }

    protected override void Tick()
    {
        base.Tick();

        if (_LeagueName != null && UEGlobal.GetLeagueMan() != null)
        {
            // A league id of 0 means the observed player has no league. The label then shows a
            // fixed "none" string in white instead of a league-colored name.
            if(UEObserveMan.Get().leagueId == 0L)
            {
                _LeagueName.text = UEGlobal.GetString("LEAGUE_OBSERVE_NOT_HAVE");
                _LeagueName.color = Color.white;
            }
            else
            {
                string leagueName = UEGlobal.GetLeagueMan().GetLeagueName(UEObserveMan.Get().leagueId);
                string leagueCast = string.Empty;
                // A caste name is added only for caste values above 1. Otherwise the format gets
                // an empty string for its second argument.
                if(UEObserveMan.Get().leagueCast > 1)
                {
                    leagueCast = UELeagueUtils.GetCasteName(UEObserveMan.Get().leagueCast);
                }
                string leagueNameText = string.Format(UEGlobal.GetString("LEAGUE_NAME_FORMAT"), leagueName, leagueCast);
                _LeagueName.text = leagueNameText;
                _LeagueName.color = UEGlobal.GetLeagueNameColor(UEObserveMan.Get().leagueId);
            }
        }
    }

    public void UpdateShow()
    {
        UEHostDef.HostProp ExtProp = UEObserveMan.Get().ExtProp;
        // When the manager has no extended properties, the grid, labels and attributes are left
        // untouched, but the military title below is still updated.
        if (ExtProp != null)
        {
            if(this._simpleGridView != null)
            {
                // The grid callbacks are bound here, so each UpdateShow rebinds them before
                // redrawing.
                this._simpleGridView.Init(OnInitGridCell, OnSelectGridCell);
                this._simpleGridView.UpdateView();
            }
            if(this._NameLabel != null)
            {
                this._NameLabel.text = UEObserveMan.Get().Name;
            }
            if(this._fightPowerLabel != null)
            {

                this._fightPowerLabel.text = UEObserveMan.Get().Power.ToString();
            }
            if(this._Profession != null)
            {
                this._Profession.text = UEGlobal.GetString(UEPlayerUtil.GetProfChar(UEObserveMan.Get().Demoinfo.profession));
            }
            if(this._Level!=null)
            {
                this._Level.text = "Lv " + UEObserveMan.Get().level.ToString();
            }

            if(AttrLabel != null && AttrLabel.Count >9)
            {
                AttrLabel[0].text = UEObserveMan.Get().MaxHP.ToString();
                AttrLabel[1].text = ExtProp.dmgHigh.ToString();
                AttrLabel[2].text = ExtProp.def.ToString();
                AttrLabel[3].text = ExtProp.attack.ToString();
                AttrLabel[4].text = ExtProp.armor.ToString();
                AttrLabel[5].text = ExtProp.luckDmgRate.ToString();
                AttrLabel[6].text = ExtProp.critRate.ToString();
                AttrLabel[7].text = ExtProp.impairCritRate.ToString();
                // Ratios are shown as percentages, so 0.5 displays as "50%".
                AttrLabel[8].text = (ExtProp.critDmgRatio*100.0f).ToString()+"%";
                AttrLabel[9].text = (ExtProp.impairCritDmgRatio*100.0f).ToString()+"%";
            }
        }

        if (MilitaryLevelDesc != null)
        {
            MilitaryLevelDesc.text = UEGlobal.GetMilitaryTitleStageLevelDesc(mMilitaryTitleBigLevel, mMilitaryTitleSmallLevel);
        }

        if (MilitarySprite != null)
        {
            UEUITools.SetSpriteName(MilitarySprite, UEGlobal.GetMilitaryTitleIconName(mMilitaryTitleBigLevel, mMilitaryTitleSmallLevel));
        }
    }

    private void OnInitGridCell(DlgGridCell cell, int index)
    {
        DlgInventoryItem item = cell.GetComponent<DlgInventoryItem>();
        if(item != null)
        {
            // A missing item array or an empty slot shows the cell as empty; otherwise the item at
            // the same index fills it.
            if (UEObserveMan.Get()._ivtrItems == null || UEObserveMan.Get()._ivtrItems[index] == null)
            {
                item.SetItem(index, DlgInventoryItem.State.Empty);
            }
            else
            {
                item.SetItem(index, DlgInventoryItem.State.Occupied, UEObserveMan.Get()._ivtrItems[index]);
            }
        }
    }

    private void OnSelectGridCell(DlgGridCell cell, int index)
    {
        DlgInventoryItem item = cell.GetComponent<DlgInventoryItem>();
        if (item != null)
        {
            // The hover is opened in "Other" mode, for items owned by another player.
            UIUtility.ShowIvtrItemHover(item.IvtrItem, DlgEquipHover.From.Other);
        }
    }

    public override void Close()
    {
        base.Close();
        UEObserveMan.Get().Release();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        AttrLabel = null;
    }
}
