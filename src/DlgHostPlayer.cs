/*
 * Shows the host player's portrait panel: level and HP text, HP bar, attack-mode label, profession
 * icon, low-HP warning, fatigue indicator, rage widget and VIP badge. OnInit wires the profession
 * button to open DlgHostMain and the VIP button to open the charge dialog on its VIP tab, then
 * draws the VIP badge once. Tick reads the host player and rewrites the level and HP text only
 * when they change, while the bar, icon, warning and fatigue slots are written on every Tick. The
 * VIP badge changes only when UpdateVip is called.
 */
using System;
using UnityEngine;
using System.Text;

public class DlgHostPlayer : DlgChild
{
	public UILabel _lv;
	public UILabel _hp;
	public UILabel _pvpModel;
	public DlgHPProgress _hpBar;
	public GameObject _warning;
	public float _warningHp = 0.2f;
	public DlgButton _prof;
	public UISprite _profSp;
	public GameObject[] FatigueLevel;
    public UISprite VipSprite;

	/// <summary>
	/// mLevel and mHp hold the last values written to the labels; -1 means nothing has been written
	/// yet, so the first Tick always fills both labels.
	/// </summary>
	private int mLevel = -1;
	private int mHp = -1;
	private StringBuilder builder = new StringBuilder();
    public GameObject ElementPowerObj;
    /// <summary>
    /// Vip按钮
    /// </summary>
	public DlgButton VipBtn;

    public DlgPlayerRage _hostRage;

    public override void OnInit()
    {
        base.OnInit();

        _prof.SetOnClickCallback(OnClickHandler);

        // Tick does not call UpdateVip, so the badge stays as drawn here until UpdateVip is called
        // again.
        UpdateVip();
       
        if (VipBtn != null)
        {
            VipBtn.SetOnClickCallback(OnVipBtnClick);
        }
        if(_hostRage != null)
        {
            _hostRage.SetPlayerId(UEGlobal.GetHostPlayerID());
        }
    }

	/// <summary>
	/// 更新该玩家VIP信息
	/// </summary>
	public void UpdateVip()
	{
		// The whole method is guarded by VipSprite, so without a sprite VipBtn is left as it was.
		if(VipSprite != null)
		{
			VIP_CONFIG config = UEDataUtil.GetVipConfig();
			if(config == null)
            {
				return;
			}
			UEHostVip vip_info = UEGlobal.GetVipInfo();
			if(vip_info == null)
            {
				return;
			}
		
			bool bIsVip = true;
			// A level counts as VIP only if it indexes into level_conf and that entry has a
			// nonzero portrait_path; for example, VipLevel 3 with a three-entry level_conf is out
			// of range and hides both button and badge.
			if(vip_info.VipLevel < 0 || vip_info.VipLevel >= config.level_conf.Length || config.level_conf[vip_info.VipLevel].portrait_path == 0)
            {
				bIsVip = false;
			}
           
			if(VipBtn != null)
			{
				VipBtn.Show(bIsVip);
			}
            if (VipSprite != null)
            {
                VipSprite.gameObject.SetActive(bIsVip);
                if (bIsVip)
                {
                    UEUITools.SetSpriteName(VipSprite,UIUtility.GetIconName((uint)config.level_conf[vip_info.VipLevel].portrait_path),UEUITools.SpriteSetType.None);
                }
            }
		}
	}

    void OnClickHandler()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgHostMain>(false);
    }

    public void UpdateFatigueLevel(int level)
    {
		if(FatigueLevel == null)
		{
			return;
		}
		
		// Walks exactly slots 0 to 2 and skips missing or null entries; a level outside 0..2, such
		// as -1, hides all three.
		for(int i = 0; i <= 2; i++)
		{
			GameObject obj = i < FatigueLevel.Length ? FatigueLevel[i] : null;
			if(obj != null)
			{
				obj.SetActive(i == level);
			}
		}
    }
    protected override void Tick()
    {
        base.Tick();

        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null)
        {
            return;
        }

        string mark = string.Empty;

        if (mLevel == -1 || mLevel != player.Level)
        {
            mLevel = player.Level;

            _lv.text = mLevel.ToString();
        }

        if (mHp == -1 || mHp != player.CurHP)
        {
            mHp = player.CurHP;
            _hp.text = mHp.ToString();
        }

        // League war state takes precedence over the PK mask for the mode label.
        if (player.IsInLeagueWarState())
        {
            mark = UEGlobal.GetString("PVPMODEL_LEAGUE_WAR");

            if (!_pvpModel.text.Equals(mark))
            {
                _pvpModel.text = mark;
            }
        }
        else
        {
            // Only the JUSTICE and CONSORTIA masks change the label; any other mask leaves the
            // previous text in place.
            sbyte curPkType = player.GetCurPKMask();
            if (curPkType == UENetDef.PVP_ATTACK_MODEL.PVPMODEL_JUSTICE)
            {
                mark = UEGlobal.GetString("PVPMODEL_PEACE");

                if (!_pvpModel.text.Equals(mark))
                {
                    _pvpModel.text = mark;
                }
            }
            else if (curPkType == UENetDef.PVP_ATTACK_MODEL.PVPMODEL_CONSORTIA)
            {
                mark = UEGlobal.GetString("PVPMODEL_KILL");

                if (!_pvpModel.text.Equals(mark))
                {
                    _pvpModel.text = mark;
                }
            }
        }

        // With MaxHP of zero, the bar keeps its last value instead of receiving a zero maximum.
        if (player.MaxHP != 0)
        {
            _hpBar.SetValue(player.CurHP, player.MaxHP);
        }

        UEUITools.SetSpriteName(_profSp, UEPlayerUtil.GetProfIcon(player.Profession));

        if (_warning != null)
        {
            // With the default 0.2, a bar value of 0.15 shows the warning and a value of exactly
            // 0.2 hides it.
            if (_hpBar.GetValue() < _warningHp)
            {
                _warning.SetActive(true);
            }
            else
            {
                _warning.SetActive(false);
            }
        }
        UpdateFatigueLevel(UEPlayerUtil.GetFatigueLevel(player.Fatigue));

        // Rebinds the rage widget to the current host ID on every Tick while it is hidden.
        if(_hostRage != null && !_hostRage.IsShow())
        {
            _hostRage.SetPlayerId(UEGlobal.GetHostPlayerID());
        }
    }

    #region 功能实现
    /// <summary>
    /// 转到VIP界面
    /// </summary>
    public void OnVipBtnClick()
    {
        // The VIP shortcut is refused with an error notice on the central server and inside the
        // chaos maze map, before any dialog opens.
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR, false);
            return;
        }
        if(UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR, false);
            return;
        }
		
		DlgChargeMain charge_dlg = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
		// OpenDialog may return null, in which case no tab is selected.
		if(charge_dlg != null)
		{
			charge_dlg.ClickTab(DlgChargeMain.ChargeTab.VIP);
		}
    }
    #endregion

}
