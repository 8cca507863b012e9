/*
 * Drives a panel that raises a military title, either by upgrade or by advance, and shows the
 * current and next-level stats with the cost. OnInit caches the title manager and host treasure
 * and wires the button. ShowType must then be called to set the mode, fetch the now and next base
 * props and fill the title, cost and stat views. A click runs CheckCanUpgrade, which asks the
 * title manager whether the chosen mode is allowed and then checks the cost; only then is the
 * matching advance or upgrade command sent. IsUpgrade and IsAdvance read the stored mode back.
 */
using System;
using System.Text;
using UnityEngine;

public class DlgMilitaryUpgrade : DlgPanel
{
    public DlgButton UpgradeBtn;
    public UILabel UpgradeLabel;
    public UILabel TitleLabel;
    /// <summary>
    /// Label set for the current-level stats; NextPropLabels holds the same set for the next level,
    /// and SetProps fills both.
    /// </summary>
    public PropView NowPropLabels;
    public PropView NextPropLabels;
    public UISprite MaterialSprite;
    public UILabel MaterialNum;
    
    /// <summary>
    /// Mode from the last ShowType call that got past its guards. Until then it keeps the enum
    /// default, and both the click checks and the material icon depend on it.
    /// </summary>
    private MilitaryUpgradeType mShowType;
    private UEMilitaryTitleMan mMilitaryTitleMan;
    private UEMilitaryTitleMan.MilitaryCellBaseProp nowBaseProp;
    private UEMilitaryTitleMan.MilitaryCellBaseProp nextBaseProp;

    /// <summary>
    /// Costs are re-read from the title manager on each UpdateMaterial and CheckMaterial call, so
    /// they follow the latest level.
    /// </summary>
    int mNeedMoney;
    int mNeedMeritorious;

    UEHostTreasure mTreasure;
    /// <summary>
    /// Serializable so Unity can show the label references in the inspector; any of them may be
    /// left unset, because SetProps skips null labels.
    /// </summary>
    [Serializable]
    public class PropView
    {
        public UILabel levelDesc;
        public UILabel level;
        //攻击
        public UILabel atk;
        //防御
        public UILabel def;
        //生命
        public UILabel hp;
        //当前军衔图标
        public UISprite militaryIcon;
        
    }

    // Use this for initialization
    public override void OnInit()
    {
        base.OnInit();
        mMilitaryTitleMan = UEGlobal.GetMilitaryTitleMan();

        mTreasure = UEGlobal.GetHostTreasure();
        // The button may be unset, in which case the panel only displays.
        if (UpgradeBtn != null)
        {
            UpgradeBtn.SetOnClickCallback(OnClickUpgrade);
        }
    }
    public void ShowType(MilitaryUpgradeType type)
    {
        // INVALID or a missing title manager returns before any state changes, leaving the
        // previous mode and labels in place.
        if (type == MilitaryUpgradeType.INVALID)
        {
            return;
        }
        if (mMilitaryTitleMan == null)
        {
            return;
        }

        // Level labels are visible only in upgrade mode and hidden in advance mode.
        if (NowPropLabels != null && NowPropLabels.level != null)
        {
            NowPropLabels.level.gameObject.SetActive(type == MilitaryUpgradeType.UPGRADE);
        }

        if (NextPropLabels != null && NextPropLabels.level != null)
        {
            NextPropLabels.level.gameObject.SetActive(type == MilitaryUpgradeType.UPGRADE);
        }


        mShowType = type;
        // Both props are fetched fresh here, and RefreshProps uses these cached values without
        // fetching them again.
        nowBaseProp = mMilitaryTitleMan.GetNowLevelBaseProp();
        nextBaseProp = mMilitaryTitleMan.GetNextLevelBaseProp();


        if (UpgradeLabel != null)
        {
            UpgradeLabel.text = UEGlobal.GetString("MILITARY_UPGRADE");
        }
        if (TitleLabel != null)
        {
            TitleLabel.text = mMilitaryTitleMan.GetUpgradeText();
        }
        // Runs after mShowType is set, because the material icon and the check below depend on the
        // new mode.
        UpdateMaterial();
        RefreshProps();
    }
    //点击升级
    void OnClickUpgrade()
    {
        // When any check fails nothing is sent; a cost failure has already shown its own notice
        // inside CheckMaterial.
        if (CheckCanUpgrade())
        {
            if (mShowType == MilitaryUpgradeType.ADVANCE)
            {
                UEC2SCmd.MilitaryTitleAdvance();
            }
            else if (mShowType == MilitaryUpgradeType.UPGRADE)
            {
                UEC2SCmd.MilitaryTitleUpgrade();
            }
        }
    }
    /// <summary>
    /// Returns false for INVALID. Otherwise the mode permission is checked first, so a refused mode
    /// gives no notice, and the cost is checked last.
    /// </summary>
    bool CheckCanUpgrade()
    {
        if (mShowType == MilitaryUpgradeType.INVALID)
        {
            return false;
        }

        if (mShowType == MilitaryUpgradeType.ADVANCE)
        {
            if (!CanAdvance())
            {
                return false;
            }
        }
        else if (mShowType == MilitaryUpgradeType.UPGRADE)
        {
            if (!CanUpgrade())
            {
                return false;
            }
        }

        if (!CheckMaterial())
        {
            return false;
        }

        return true;
    }
    bool CanAdvance()
    {
        if (mMilitaryTitleMan != null)
        {
            return mMilitaryTitleMan.CanAdvance();
        }
        return false;
    }
    public bool CanUpgrade()
    {
        if (mMilitaryTitleMan != null)
        {
            return mMilitaryTitleMan.CanUpgrade();
        }
        return false;
    }

    /// <summary>
    /// Picks the currency by the merit requirement: any nonzero merit need is compared to the
    /// host's merit, and money is compared only when it is zero. For example, a merit need of 0 and
    /// a money need of 500 against a treasure of 300 shows the money notice and returns false.
    /// </summary>
    bool CheckMaterial()
    {
        if (mMilitaryTitleMan == null && mTreasure == null)
        {
            return false;
        }
        
        mNeedMeritorious = mMilitaryTitleMan.GetUpgradeMeritorious();
        mNeedMoney = mMilitaryTitleMan.GetUpgradeMoney();

        if (mNeedMeritorious != 0)
        {
            if (UEGlobal.GetHostMeritorious() < mNeedMeritorious)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_MERITORIOUS"), DlgTipMan.MessageType.ERROR, false);
                return false;
            }
        }
        else
        {
            if (mTreasure.Money < mNeedMoney)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_MONEY"), DlgTipMan.MessageType.ERROR, false);
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Applies the same currency rule as CheckMaterial, but for display. Merit shows "have/need"
    /// and money shows only the need, in green when affordable and red otherwise; for example, 40
    /// merit against a need of 100 shows "40/100" in red.
    /// </summary>
    void UpdateMaterial()
    {
        if (mMilitaryTitleMan == null && mTreasure == null)
        {
            return;
        }
        mNeedMeritorious = mMilitaryTitleMan.GetUpgradeMeritorious();
        mNeedMoney = mMilitaryTitleMan.GetUpgradeMoney();
        
        Color color = Color.white;
        if (MaterialNum != null)
        {
            if (mNeedMeritorious != 0)
            {
                MaterialNum.text = UEGlobal.GetHostMeritorious() + "/" + mNeedMeritorious;
                color = UEGlobal.GetHostMeritorious() >= mNeedMeritorious ? Color.green : Color.red;
            }
            else
            {
                MaterialNum.text = mNeedMoney.ToString();
                color = mTreasure.Money >= mNeedMoney ? Color.green : Color.red;
            }

            MaterialNum.color = color;
        }
        if (MaterialSprite != null)
        {
            // The icon follows the mode, not the currency chosen above; for INVALID the empty name
            // is passed.
            string spriteName = string.Empty;
            if (mShowType == MilitaryUpgradeType.ADVANCE)
            {
                spriteName = "Item_Gongxun";
            }
            else if (mShowType == MilitaryUpgradeType.UPGRADE)
            {
                spriteName = "common_ico_gold";
            }
            UEUITools.SetSpriteName(MaterialSprite, spriteName);
        }
    }

    void RefreshProps()
    {
        SetProps(NowPropLabels, nowBaseProp);
        SetProps(NextPropLabels, nextBaseProp);
    }
    /// <summary>
    /// Fills one label set from one prop; a null view or prop leaves the labels unchanged. The
    /// level text also needs the title manager.
    /// </summary>
    void SetProps(PropView view, UEMilitaryTitleMan.MilitaryCellBaseProp prop)
    {
        if (view == null || prop == null)
        {
            return;
        }

        if (view.levelDesc != null)
        {
            view.levelDesc.text = prop.levelDesc + "";
        }
        if (view.level != null && mMilitaryTitleMan != null)
        {
            view.level.text = mMilitaryTitleMan.GetLevelText(prop.bigLevel, prop.level);
        }
        if (view.atk != null)
        {
            view.atk.text = prop.GetATKString();
        }
        if (view.def != null)
        {
            view.def.text = prop.GetDefString();
        }
        if (view.hp != null)
        {
            view.hp.text = prop.GetHPString();
        }
        if (view.militaryIcon != null)
        {
            UEUITools.SetSpriteName(view.militaryIcon, prop.spriteName);
            
        }
    }
    /// <summary>
    /// Both report the mode from the last ShowType call that got past its guards.
    /// </summary>
    public bool IsUpgrade()
    {
        return mShowType == MilitaryUpgradeType.UPGRADE;
    }
    public bool IsAdvance()
    {
        return mShowType == MilitaryUpgradeType.ADVANCE;
    }

}
