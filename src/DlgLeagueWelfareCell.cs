/*
 * Shows one league welfare entry as an award cell. OnInit binds the two button callbacks, so it
 * must run before clicks can do anything. Init then takes a welfare record and fills the inherited
 * item award slot, the remaining/total label, the caste name and the reputation label. It also
 * sets the host-versus-other and claimed-versus-unclaimed object pairs. InitCasteSetting walks the
 * inspector-configured CasteSettings, shows only the entries whose caste matches the record, and
 * tints their widgets. Every inspector reference is null-checked, so an unassigned one only skips
 * its part of the display.
 */
using UnityEngine;

public class DlgLeagueWelfareCell : DlgAwardCell
{
    private UESkillLeagueMan.LeagueWelfare mWelfare = null;
    public UILabel CasteName;
    public DlgButton CostRepuBtn;
    public UILabel  RepuLabel;
    public DlgButton AwardItemBtn;
    public GameObject OtherCasteObj;
    public GameObject HostCasteObj;
    public GameObject UngetedObj;
    public GameObject GetedObj;
    public UILabel LeftAwardNumLabel;
    public CasteSetting[] CasteSettings;  

	public DlgLeagueWelfareCell() 
    {
	}

	public override void OnInit() 
    {
		base.OnInit ();

        if (CostRepuBtn != null)
        {
            CostRepuBtn.SetOnClickCallback(CostRepuBtnOnClick);
        }

        if (AwardItemBtn != null)
        {
            AwardItemBtn.SetOnClickCallback(AwardItemBtnOnClick);
        }
        
		SetEnable(false, false);
	}

    private void AwardItemBtnOnClick()
    {
        ShowAwardHover();
    }

    private void CostRepuBtnOnClick()
    {
        ///请求兑换社交系统道具
        UEC2SCmd.GainLeagueSkillItem();
        // The growth event is sent only when a host league exists, but the item request on the
        // line above goes out either way.
        UELeague hostLeague = UEGlobal.GetHostLeague();
        if (hostLeague != null)
        {
            UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.GET_GUILD_BONUS, hostLeague.GetId(), hostLeague.GetLevel());
        }
    }

    public void Init(UESkillLeagueMan.LeagueWelfare welfare)
    {
        mWelfare = welfare;

        // A null welfare returns without touching any label or object, so the cell keeps whatever
        // it showed before.
        if (mWelfare != null)
        {
            InitAward(AwardType.Item, mWelfare.GetItemCount(), mWelfare.GetItemID());
            if (LeftAwardNumLabel != null)
            {
                // Shows remaining over total; for example, 3 left of 5 gives "3/5".
                LeftAwardNumLabel.text = mWelfare.GetLeftAwardNum().ToString() + "/" + mWelfare.GetTotalAwardNum();
            }
            if (CasteName != null)
            {
                CasteName.text = mWelfare.GetCasteName();
            }
            if (RepuLabel != null)
            {
                RepuLabel.text = mWelfare.GetLeagueRepu().ToString();
            }
            if (CostRepuBtn != null)
            { 
               CostRepuBtn.Show();
            }

            // The claimed/unclaimed pair is set only for the host welfare. For other rows GetedObj
            // and UngetedObj keep their previous active state.
            if (mWelfare.IsHostWelfare())
            {
                ShowHostCasteObj(true);
                // The claimed flag comes from the global skill league manager rather than from the
                // welfare record, so all host rows read the same value.
                if (UEGlobal.GetSkillLeagueMan().HasGetLeagueAward)
                {
                    ShowGetAwardObj(true);
                }
                else
                {
                    ShowGetAwardObj(false);
                }
            }
            else
            { 
                ShowHostCasteObj(false);
            }

            InitCasteSetting();
        }   
    }

    void InitCasteSetting()
    {
        if (mWelfare != null && CasteSettings != null)
        {
            for (int i = 0; i < CasteSettings.Length; ++i)
            {
                if (CasteSettings[i] != null)
                {
                    // Null entries are skipped and keep their state. If several entries share the
                    // record's caste, each one is shown and tinted.
                    if (mWelfare.GetCaste() == CasteSettings[i].caste)
                    {
                        CasteSettings[i].ShowObj(true);
                        CasteSettings[i].ApplyColor();
                    }
                    else
                    {
                        CasteSettings[i].ShowObj(false);
                    }
                }
            }
        }
    }

    void ShowHostCasteObj(bool isShow)
    {
        // The two objects are always set to opposite states, so when both are assigned exactly one
        // of them is active.
        if (HostCasteObj != null)
        {
            HostCasteObj.SetActive(isShow);
        }
        if (OtherCasteObj != null)
        {
            OtherCasteObj.SetActive(!isShow);
        }
    }

    void ShowGetAwardObj(bool isShow)
    {
        // Same opposite-state rule as ShowHostCasteObj: GetedObj follows isShow and UngetedObj
        // gets its inverse.
        if (GetedObj != null)
        {
            GetedObj.SetActive(isShow);
        }
        if (UngetedObj != null)
        {
            UngetedObj.SetActive(!isShow);
        }
    }

    /// <summary>
    /// Serializable so each caste's objects, widgets and color can be set in the inspector on the
    /// cell.
    /// </summary>
    [System.Serializable]
    public class CasteSetting
    {
        public LEAGUE_CASTES caste;
        public GameObject[]  activeObjs;
        public UIWidget[]    colorWidgets;
        public Color         casteColor;

        public void ShowObj(bool isShow)
        {
            if (activeObjs != null)
            {
                for (int i = 0; i < activeObjs.Length; ++i)
                {
                    if (activeObjs[i] != null)
                    {
                        activeObjs[i].SetActive(isShow);
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites every assigned widget color with casteColor. Hiding an entry with
        /// ShowObj(false) does not restore the earlier colors.
        /// </summary>
        public void ApplyColor()
        {
            if (colorWidgets != null)
            {
                for (int i = 0; i < colorWidgets.Length; ++i)
                {
                    if (colorWidgets[i] != null)
                    {
                        colorWidgets[i].color = casteColor;
                    }
                }
            }
        }
    }
}
