/*
 * Fills the host player's info panel from global game state. OnInit binds button callbacks. OnShow
 * copies the name, profession, combat stats, fatigue, adventure stars, flowers, VIP and military
 * title into the widgets. Tick keeps the PK value and the PK-mode cooldown current. Most clicks
 * open other dialogs or send client-to-server commands, and several first refuse with an error
 * notice while UEGlobal.IsServerCentral() is true or the host is in a chaos maze map.
 * RefreshPVPModel picks the visible PK panel, and Tick checks which panel is active before drawing
 * the cooldown.
 */
using UnityEngine;

public class DlgHostInfo : DlgPanel {
    public UISprite _icon;
    public UILabel _nameLabel;
    public UILabel _professionLabel;
    public UISprite _prpfessionSp;
    public UILabel _powerLabel;
    public UILabel _vipLabel;
    public UILabel _hpLabel;
    public UILabel _dmgLabel;
    public UILabel _defLabel;
    public UILabel _attackLabel;
    public UILabel _armerLabel;
    public UILabel _luckDmgLabel;
    public UILabel _critRateLabel;
    public UILabel _impairLabel;
    public UILabel _critDmgLabel;
    public UILabel _impairCritDmgLabel;
    public UILabel CoolTimeLabel;
    public UISprite CoolTimeFlag;
    public UILabel PKValueLabel;
    public UILabel PKLevelLabel;
    public UILabel PKDetailLabel;
    public GameObject _peaceMode;
    public GameObject _killMode;
    public DlgButton _peaceChangeBtn;
    public DlgButton _killChangeBtn;
    public DlgButton _detailBtn;
    public DlgButton _adventureBtn;
    public DlgButton PKValueReduceBtn;
    public DlgButton FatigueReduceBtn;
	public DlgButton ChangeNameBtn;
	public DlgButton _fightPowerUpBtn;
	public DlgButton VipBtn;
    public UISprite VipInfoIco;
    public GameObject[] FatigueLevel;
    public UILabel[] FatigueValue;

    public DlgGridView _adventureStarGrid;
    /// <summary>
    /// Sprite names for the adventure stars: gold cells come first, then white, then gray, as
    /// CreateAdventureStars decides by cell index.
    /// </summary>
    public string grayStar;
    public string whiteStar;
    public string goldStar;

    //鲜花
    public UILabel FlowerNum;
    public DlgButton FlowerBtn;
    public GameObject FlowerTipObj;
    
    //勋章    
    public UILabel MilitaryLevelDesc;
    public DlgButton MilitaryBtn;
    public UISprite MilitarySprite;

    /// <summary>
    /// Last whole-second cooldown value written to CoolTimeLabel; it starts at -1 so the first
    /// non-negative reading always writes the text.
    /// </summary>
    private int mCoolTime = -1;

	public DlgHostInfo()
	{

	}
	
	/// <summary>
	/// Each callback is bound only when its widget is assigned, so a prefab may leave any of these
	/// buttons out. The flower button uses press down and press up instead of click, so the tip is
	/// visible only while held, and the tip starts hidden.
	/// </summary>
	public override void OnInit()
	{
		base.OnInit();

        if (_peaceChangeBtn != null)
        {
            _peaceChangeBtn.SetOnClickCallback(OnPeaceChange);
        }

        if (_killChangeBtn != null)
        {
            _killChangeBtn.SetOnClickCallback(OnKillChange);
        }

        if (_detailBtn != null)
        {
            _detailBtn.SetOnClickCallback(OnDetailClick);
        }
        
        if (_adventureBtn != null)
        {
            _adventureBtn.SetOnClickCallback(OnAdventureClick);
        }

        if (PKValueReduceBtn != null)
        {
            PKValueReduceBtn.SetOnClickCallback(OnPKValueReduceClick);
        }

        if (FatigueReduceBtn != null)
        {
            FatigueReduceBtn.SetOnClickCallback(OnFatigueReduceClick);
        }

        if (ChangeNameBtn != null)
        {
            ChangeNameBtn.SetOnClickCallback(OnChangeNameClick);
        }

		//玩家提升
		if(_fightPowerUpBtn != null)
		{
			_fightPowerUpBtn.SetOnClickCallback(FightPowerUpBtnClick);
		}

		if (VipBtn != null)
		{
			VipBtn.SetOnClickCallback(VipBtnClick);
		}

        if (FlowerBtn != null)
        {
            FlowerBtn.SetOnPressDownCallback(FlowerBtnOnPressDown);
            FlowerBtn.SetOnPressUpCallback(FlowerBtnOnPressUp);
            ShowFlowerTip(false);
        }

        if (MilitaryBtn != null)
        {
            MilitaryBtn.SetOnClickCallback(OnClickMilitaryBtn);
        }
	}

    void FlowerBtnOnPressDown()
    {
        ShowFlowerTip(true);
    }

    void FlowerBtnOnPressUp()
    {
        ShowFlowerTip(false);
    }

    /// <summary>
    /// Opens the medal preview and passes it the host's medal property strings; if the dialog or
    /// the title manager is null, no properties are passed.
    /// </summary>
    void OnClickMilitaryBtn()
    {
        DlgHostMedalPropPreview dlg = UEGlobal.GetUIMan().OpenDialog<DlgHostMedalPropPreview>(false);
        UEMilitaryTitleMan milMan = UEGlobal.GetMilitaryTitleMan();
        if (milMan != null && dlg != null)
        {
            dlg.ShowProp(milMan.GetHostMedalProps());
        }
    }

    void ShowFlowerTip(bool isShow)
    {
        if (FlowerTipObj != null)
        {
            FlowerTipObj.SetActive(isShow);
        }
    }

	/// <summary>
	/// When the host, its extended properties or the military title manager is missing, nothing
	/// below is refreshed, because most fields read from them.
	/// </summary>
	public override void OnShow()
	{
		base.OnShow();

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEMilitaryTitleMan milMan = UEGlobal.GetMilitaryTitleMan();
        if (host == null || host.ExtProp == null || milMan == null)
        {
            return;
        }

        if (_icon != null)
        {
            UEUITools.SetSpriteName(_icon, UEPlayerUtil.GetHeadIcon(host.Profession, host.Gender));
        }

        if (_nameLabel != null)
        {
            _nameLabel.text = host.Name;
        }

        if (_professionLabel != null)
        {
            _professionLabel.text = UEPlayerUtil.GetProfessionName(host.Profession);
        }

        if (_prpfessionSp != null)
        {
            UEUITools.SetSpriteName(_prpfessionSp, UEPlayerUtil.GetProfIcon(host.Profession));
        }

        if (_powerLabel != null)
        {
            _powerLabel.text = host.FightPower.ToString();
        }

		// The VIP level falls back to 0 when there is no VIP info.
		if (_vipLabel)
		{
			int vipLevel = (UEGlobal.GetVipInfo() == null) ? 0: UEGlobal.GetVipInfo().VipLevel;
			_vipLabel.text = UIUtility.FormatVipText(vipLevel.ToString());
		}

        if (_hpLabel != null)
        {
            _hpLabel.text = host.MaxHP.ToString();
        }

        if (_dmgLabel != null)
        {
            _dmgLabel.text = host.ExtProp.dmgHigh.ToString();
        }

        if (_defLabel != null)
        {
            _defLabel.text = host.ExtProp.def.ToString();
        }

        if (_attackLabel != null)
        {
            _attackLabel.text = host.ExtProp.attack.ToString();
        }

        if (_armerLabel != null)
        {
            _armerLabel.text = host.ExtProp.armor.ToString();
        }

        if (_luckDmgLabel != null)
        {
            _luckDmgLabel.text = host.ExtProp.luckDmgRate.ToString();
        }

        if (_critRateLabel != null)
        {
            _critRateLabel.text = host.ExtProp.critRate.ToString();
        }

        if (_impairLabel != null)
        {
            _impairLabel.text = host.ExtProp.impairCritRate.ToString();
        }

        if (_critDmgLabel != null)
        {
            // Ratios are shown as percentages: a critDmgRatio of 0.5 gives "50%".
            _critDmgLabel.text = (host.ExtProp.critDmgRatio * 100f).ToString() + "%";
        }

        if (_impairCritDmgLabel != null)
        {
            _impairCritDmgLabel.text = (host.ExtProp.impairCritDmgRatio * 100f).ToString() + "%";
        }

        RefreshPVPModel();

        // The fatigue level is derived from the raw fatigue value, and both are passed so the
        // level picks the indicator and the raw value fills its label.
        ShowFatigueInfo(UEPlayerUtil.GetFatigueLevel(host.Fatigue), host.Fatigue);

        if (_adventureStarGrid != null)
        {
            // The sum of every entry in the finished-states array sets the star cell count; for
            // {2, 1, 3} the grid gets 6 cells.
            int[] stares = UEGlobal.GetAdventureLVFinishedStates();
            int count = 0;
            for (int i = 0; i < stares.Length; i++)
            {
                count = count + stares[i];
            }

            _adventureStarGrid.Init(count, CreateAdventureStars);
            _adventureStarGrid.UpdateView();
        }

        if (FlowerNum != null)
        {
            FlowerNum.text = host.Flowers.ToString();
        }

		// The VIP button and the VIP icon both follow the same function switch, so they appear and
		// disappear together.
		if (VipBtn != null) 
		{
            if (UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_VIP))
            {
				VipBtn.Show();
			}
			else 
			{
				VipBtn.Hide();
			}
		}
		
        if (VipInfoIco != null)
        {
            VipInfoIco.gameObject.SetActive(UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_VIP));
        }

        if (MilitarySprite != null)
        {
            UEUITools.SetSpriteName(MilitarySprite, milMan.GetIconName(host.MilitaryTitleBigLevel, host.MilitaryTitleSmallLevel));
        }

        if (MilitaryLevelDesc != null)
        {
            MilitaryLevelDesc.text = milMan.GetStageLevelDesc(host.MilitaryTitleBigLevel, host.MilitaryTitleSmallLevel);
        }
		
	}

    /// <summary>
    /// Colours one star cell by comparing its index with the first two entries of the
    /// finished-states array. With {2, 1, 3}, cells 0 and 1 are gold, cell 2 is white and cells 3
    /// to 5 are gray. If the array has fewer than three entries, or the cell has no UISprite child,
    /// the method returns without setting a sprite.
    /// </summary>
    private void CreateAdventureStars(DlgGridCell cell, int index)
    {
        UISprite star = cell.GetComponentInChildren<UISprite>();
        if (star == null)
        {
            return;
        }
        int[] stares = UEGlobal.GetAdventureLVFinishedStates();
        if (stares.Length < 3)
        {
            return;
        }
        if (index < stares[0])
        {
            UEUITools.SetSpriteName(star, goldStar);
        }
        else if (index < stares[0] + stares[1])
        {
            UEUITools.SetSpriteName(star, whiteStar);
        }
        else
        {
            UEUITools.SetSpriteName(star, grayStar);
        }
    }

	/// <summary>
	/// Shows the peace panel for the JUSTICE model and the kill panel for CONSORTIA; any other mask
	/// leaves both panels as they were. Tick draws the cooldown only while _killMode is active.
	/// </summary>
	public void RefreshPVPModel()
	{
        UEHostPlayer host = UEGlobal.GetHostPlayer();

        if (host != null)
        {
            sbyte pvpModel = host.GetCurPKMask();

            if (pvpModel == UENetDef.PVP_ATTACK_MODEL.PVPMODEL_JUSTICE)
            {
                _peaceMode.SetActive(true);
                _killMode.SetActive(false);
            }
            else if (pvpModel == UENetDef.PVP_ATTACK_MODEL.PVPMODEL_CONSORTIA)
            {
                _peaceMode.SetActive(false);
                _killMode.SetActive(true);
            }
        }
	}

    /// <summary>
    /// Among indexes 0 through FATIGUE_LEVEL_HEAVY, only the FatigueLevel object at index level is
    /// set active. The raw fatigue number goes into the FatigueValue label at that same index.
    /// Slots past either array's length, or left null, are skipped: a level of 2 with a two-element
    /// FatigueValue updates no label.
    /// </summary>
    public void ShowFatigueInfo(int level, int fatigue)
    {
        if (FatigueLevel == null || FatigueValue == null)
        {
            return;
        }

        for (int i = 0; i <= (int)UEFatigueDef.FATIGUE_LEVEL.FATIGUE_LEVEL_HEAVY; i++)
        {
            GameObject obj = i < FatigueLevel.Length ? FatigueLevel[i] : null;
            if (obj != null)
            {
                obj.SetActive(i == level);
            }
        }

        UILabel label = level < FatigueValue.Length ? FatigueValue[level] : null;
        if (label != null)
        {
            label.text = fatigue.ToString();
        }
    }

	/// <summary>
	/// Uses the same central-server and chaos-maze guards as the other navigation buttons before
	/// opening the fight point tip.
	/// </summary>
	void FightPowerUpBtnClick()
	{
		if(UEGlobal.IsServerCentral())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
			return;
		}
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        DlgFightPointTip dlgInfo = UEGlobal.GetUIMan().OpenDialog<DlgFightPointTip>(false);
    }

	void VipBtnClick()
	{
		if(UEGlobal.IsServerCentral())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
			return;
		}

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        DlgChargeMain chargeDlg = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
        if (chargeDlg != null)
        {
            chargeDlg.ClickTab(DlgChargeMain.ChargeTab.VIP, null);
        }
	}


    /// <summary>
    /// Hosts below level 30 are refused, and the same 30 is formatted into the message; a null host
    /// skips the check. Otherwise it asks the server for the CONSORTIA model, the one
    /// RefreshPVPModel shows with _killMode.
    /// </summary>
    void OnPeaceChange()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.Level < 30)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("HOST_CHANGE_PVPMODEL_ENOUGH_LV"), 30.ToString()), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.CmdSetPvPModel(UENetDef.PVP_ATTACK_MODEL.PVPMODEL_CONSORTIA);
    }

    /// <summary>
    /// Requests the JUSTICE model, shown with _peaceMode, only after the level-30 check and only
    /// while the PK-state cooldown has no time left. A remaining CurTime of 65500 is divided down
    /// to 65 and formatted by UIUtility.TimeToString into the refusal message.
    /// </summary>
    void OnKillChange()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.Level < 30)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("HOST_CHANGE_PVPMODEL_ENOUGH_LV"), 30.ToString()), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEHostCoolTime coolTimeMan = UEGlobal.GetCoolTimeMan();
        if (coolTimeMan != null)
        {
            UEHostCoolTime.CoolTime coolTime = coolTimeMan.GetCoolTime((byte)UEDef.HOST_COOLTIME.HOST_COOLTIME_PK_STATE);
            if (coolTime != null && coolTime.CurTime > 0)
            {
                int second = coolTime.CurTime / 1000;
                string timeStr = UIUtility.TimeToString(second);
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("PK_MODEL_CD"), timeStr), DlgTipMan.MessageType.ERROR);
                return;
            }
        }
        UEC2SCmd.CmdSetPvPModel(UENetDef.PVP_ATTACK_MODEL.PVPMODEL_JUSTICE);
    }

	void OnDetailClick()
    {
        DlgPlayerProp dlg = UEGlobal.GetUIMan().OpenDialog<DlgPlayerProp>(false);
        if (dlg != null)
        {
            dlg.SetDisplayMode(DlgPlayerProp.PropDisplayMode.Host);
        }
    }
    void OnChangeNameClick()
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEGlobal.GetUIMan().OpenDialog<DlgChangeName>(false);
    }

    void OnAdventureClick()
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // The host main window and this panel are closed before the adventure dialog opens. The
        // adventure tab is selected only if the new dialog reports itself shown.
        UEGlobal.GetUIMan().CloseDialog<DlgHostMain>();
        UEGlobal.GetUIMan().CloseDialog<DlgHostInfo>();
        DlgAdventureMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgAdventureMain>(false);

        if (dlg != null && dlg.IsShow())
        {
            dlg.OpenSubPanel(DlgAdventureMain.TabType.ADVENTURE);
        }
    }

    /// <summary>
    /// Clearing costs cost_per_pk_point times the current PK value; for example, 10 per point with
    /// 5 points costs 50. The yes/no box showing the value and cost appears only when CheckCash
    /// passes, and CallbackClear sends the command. A PK value of zero or less gets a notice
    /// instead, and a missing config or host does nothing.
    /// </summary>
    void OnPKValueReduceClick()
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
      
        SPECIAL_ID_CONFIG con = UEDataUtil.GetSpecialIDConfig();
        if (con == null)
        {
            return;
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
		if(host != null)
		{
			if (host.PKValue > 0)
			{
				UEHostTreasure hostTre = UEGlobal.GetHostTreasure();
				if (hostTre != null)
				{
					long oldMoney = 0;
                    if (hostTre.CheckCash(con.cost_per_pk_point * host.PKValue, ref oldMoney,false,true))
                    {
                        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("PK_VALUE_CLEAR_NEED_CASH"), host.PKValue, con.cost_per_pk_point * host.PKValue), string.Empty, CallbackClear);
                    }
				}
			}
			else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("PK_VALUE_NO"), DlgTipMan.MessageType.ERROR);
			}
		}
    }

    /// <summary>
    /// Only the OK button sends the clear command; other buttons send nothing.
    /// </summary>
    public void CallbackClear(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEC2SCmd.CmdClearPKValue();
        }
    }


    void OnFatigueReduceClick()
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        // As with the adventure button, both host windows close before the fatigue clearing dialog
        // opens.
        UEGlobal.GetUIMan().CloseDialog<DlgHostMain>();
        UEGlobal.GetUIMan().CloseDialog<DlgHostInfo>();
        UEGlobal.GetUIMan().OpenDialog<DlgFatigueClear>(false);
    }

	/// <summary>
	/// Each tick refreshes the PK value and its description text. While the kill panel is active in
	/// the hierarchy, it also updates the PK-state cooldown display.
	/// </summary>
	protected override void Tick()
	{
		base.Tick();

		UEHostPlayer host = UEGlobal.GetHostPlayer();
		if (host == null)
		{
			return;
		}

		if (PKValueLabel != null)
		{
			PKValueLabel.text = host.PKValue.ToString();
		}

		if (PKDetailLabel != null)
		{
			if (host.PKValue > 0)
			{
                PKDetailLabel.text = UEGlobal.GetString("PK_VALUE_HAVE");
			}
			else
			{
                PKDetailLabel.text = UEGlobal.GetString("PK_VALUE_NOT_HAVE");
			}
		}

        if (_killMode.activeInHierarchy)
        {

            UEHostCoolTime coolTimeMan = UEGlobal.GetCoolTimeMan();
            if (coolTimeMan != null)
            {
                // bCoolDown is true only when the cooldown entry exists and its CurTime is exactly
                // 0. Then the flag is shown and the countdown label hidden, and the reverse
                // otherwise. A missing entry counts as still running but leaves the label text
                // unchanged.
                bool bCoolDown = false;
                UEHostCoolTime.CoolTime coolTime = coolTimeMan.GetCoolTime((byte)UEDef.HOST_COOLTIME.HOST_COOLTIME_PK_STATE);
                if (coolTime != null)
                {
                    if (coolTime.CurTime == 0)
                    {
                        bCoolDown = true;
                    }
                }
                if (CoolTimeFlag != null)
                {
                    // Active state is changed only when it differs, so SetActive is not called
                    // every tick.
                    if (CoolTimeFlag.gameObject.activeSelf != bCoolDown)
                    {
                        CoolTimeFlag.gameObject.SetActive(bCoolDown);
                    }
                }
                if (CoolTimeLabel.gameObject.activeSelf == bCoolDown)
                {
                    CoolTimeLabel.gameObject.SetActive(!bCoolDown);
                }
                if (!bCoolDown)
                {
                    if (CoolTimeLabel != null && coolTime != null)
                    {
                        // Text is rebuilt only when the whole-second value changes: readings of
                        // 65900 and 65100 both give 65, so only the first writes the label.
                        int second = coolTime.CurTime / 1000;
                        if (mCoolTime != second)
                        {
                            mCoolTime = second;
                            CoolTimeLabel.text = UIUtility.TimeToString(mCoolTime);
                        }
                    }
                }
            }
        }
        
	}

	/// <summary>
	/// Updates just the PK value label, the same text Tick writes, for callers that want it
	/// refreshed at once.
	/// </summary>
	public void RefreshPkValue()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();

        if (host == null)
        {
            return;
        }

        if (PKValueLabel != null)
        {
            PKValueLabel.text = host.PKValue.ToString();
        }
    }
}
