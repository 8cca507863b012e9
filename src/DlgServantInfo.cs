using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One servant's details: name, level, stars, fight power, attack, defence and hp; the upgrade
/// button activates the servant or raises its stars, the refine button refines an active one; the
/// back button closes it and calls back the page that opened it.
/// </summary>
public class DlgServantInfo : DlgPanel
{
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel StarLabel;
    public UILabel FightPowerLabel;
    public UILabel AttackLabel;
    public UILabel DefenceLabel;
    public UILabel HPLabel;
    public DlgButton BackBtn;
    public DlgButton UpgradeBtn;
    public DlgButton RefineBtn;
    public int ShowTweenGroup = 1;

    private UEHostServant.ServantItem mItem;
    private Action mBackCallback;

    public UEHostServant.ServantItem Item
    {
        get { return mItem; }
    }

    public override void OnInit()
    {
        base.OnInit();
        if (BackBtn != null)
        {
            BackBtn.SetOnClickCallback(OnBackClick);
        }
        if (UpgradeBtn != null)
        {
            UpgradeBtn.SetOnClickCallback(OnUpgradeClick);
        }
        if (RefineBtn != null)
        {
            RefineBtn.SetOnClickCallback(OnRefineClick);
        }
    }

    /// <summary>
    /// Shows a servant; with playTween the panel's show tween plays.
    /// </summary>
    public void UpdateView(UEHostServant.ServantItem item, bool playTween = false, System.Action backCallback = null)
    {
        mItem = item;
        mBackCallback = backCallback;
        UpdateView(playTween);
    }

    /// <summary>
    /// Shows the servant again (its figures may have changed).
    /// </summary>
    public void UpdateView(bool playTween)
    {
        if (mItem == null)
        {
            return;
        }
        if (NameLabel != null)
        {
            NameLabel.text = mItem.GetName();
        }
        if (LevelLabel != null)
        {
            LevelLabel.text = UIUtility.GetLevelText(mItem.GetShowLevel());
        }
        if (StarLabel != null)
        {
            StarLabel.text = mItem.GetShowStarNum().ToString();
        }
        if (FightPowerLabel != null)
        {
            FightPowerLabel.text = mItem.GetShowFightPower().ToString();
        }
        if (AttackLabel != null)
        {
            AttackLabel.text = mItem.GetShowAttack().ToString();
        }
        if (DefenceLabel != null)
        {
            DefenceLabel.text = mItem.GetShowDefence().ToString();
        }
        if (HPLabel != null)
        {
            HPLabel.text = mItem.GetShowHP().ToString();
        }
        if (playTween)
        {
            UEUITools.PlayTween(gameObject, ShowTweenGroup, true);
        }
    }

    // activation and star upgrades need the stones the servant common config asks, below 5 stars
    void OnUpgradeClick()
    {
        if (mItem == null)
        {
            return;
        }
        if (!mItem.CanActive() && !mItem.CanUpgrade())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_STONE_NOT_ENOUGH"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.CmdServantUpgrade(mItem.GetID());
    }

    void OnRefineClick()
    {
        if (mItem != null && mItem.Actived)
        {
            UEC2SCmd.CmdRefineServant(mItem.GetID());
        }
    }

    void OnBackClick()
    {
        Close();
        if (mBackCallback != null)
        {
            mBackCallback();
        }
    }
}
