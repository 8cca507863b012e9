/*
 * Drives the detail panel for one cultivate entry. SetInfo stores the entry, and RefreshView then
 * picks the preview model, shows the lower panel that matches its state and sets up the activate
 * button. The lower panel content is not filled here: the lock, upgrade and break child dialogs
 * are fetched from the UI manager and handed the same entry. Entering or leaving the Break state
 * plays the break effect forward or backward, tracked through mCurState so it runs once per
 * transition. The activate button, UpgradeRe and BreakRe connect the panel to server commands and
 * their responses.
 */
using UnityEngine;

/// <summary>
/// 通用界面的属性面板
/// </summary>
public class DlgCommonCultivateInfo : DlgChild
{
    //锁住的面板
    public DlgChild LockNode;
    //升级的面板
    public DlgChild UpgradeNode;
    //突破的面板
    public DlgChild BreakNode;
    //突破特效的面板
    public DlgContainer BreakEffectNode;

    //预览面板
    public DlgObject[] ViewPorts = new DlgObject[7];

    //激活,取消激活按钮
    public DlgButton ActiveBtn;
    public UILabel ActiveLabel;
    //突破失败tween组
    private int mBreakFailTweenGroup = 11;

    public DlgCommonCultivateInfo()
    {

    }

    public override void OnInit()
    {
        base.OnInit();
        if (ActiveBtn != null)
        {
            ActiveBtn.SetOnClickCallback(OnClickActiveBtn);
        }
    }

    private void OnClickActiveBtn()
    {
        // Relies on SetInfo having stored an entry before the button is clicked.
        UECultivateInfo.ActiveState activeState = mCultivateInfo.GetActiveState();
        // The same button both activates and deactivates: CanActive sends true, Actived sends
        // false, and any other state sends nothing.
        if (activeState == UECultivateInfo.ActiveState.CanActive)
        {
            // The entry's storage value is mapped to a storage id through the common cultivate
            // manager before either command is sent.
            uint storageId = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCultivateInfo.Storage);
            UEC2SCmd.ActiveGeneralGrowth((int)storageId, (int)mCultivateInfo.CultivateId, true);
        }
        else if(activeState == UECultivateInfo.ActiveState.Actived)
        {
            uint storageId = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCultivateInfo.Storage);
            UEC2SCmd.ActiveGeneralGrowth((int)storageId, (int)mCultivateInfo.CultivateId, false);
        }
    }

    //存储静态配置信息结构
    private UECultivateInfo mCultivateInfo;

    //解锁状态
    private UECultivateInfo.CultivateState mCurState;


    public void SetInfo(UECultivateInfo info)
    {
        mCultivateInfo = info;
        // A null info is stored, but the refresh is skipped, so the previous view stays on screen.
        if (info == null)
        {
            return;
        }

        RefreshView();
    }

    /// <summary>
    /// 刷新界面状态
    /// </summary>
    private void RefreshView()
    {
        //刷新预览面板
        UECultivateInfo.VIEWPORTTYPE viewPort = mCultivateInfo.GetViewPortType();
        ShowViewPort(viewPort);

        //刷新下部状态
        RefreshPanelState(mCultivateInfo.StateType);

        //刷新激活按钮
        RefreshActiveBtnState();
    }

    /// <summary>
    /// 刷新下部信息面板
    /// </summary>
    /// <param name="state"></param>
    private void RefreshPanelState(UECultivateInfo.CultivateState state)
    {
        //刷新各面板UI
        if (LockNode != null)
        {
            LockNode.Show(state == UECultivateInfo.CultivateState.Lock);
        }

        if (UpgradeNode != null)
        {
            // Max shares the upgrade panel with Upgrade, so a full-level entry still sees the
            // upgrade view.
            UpgradeNode.Show(state == UECultivateInfo.CultivateState.Upgrade || state == UECultivateInfo.CultivateState.Max);
        }

        if (BreakNode != null)
        {
            BreakNode.Show(state == UECultivateInfo.CultivateState.Break);
        }

        //根据状态刷新各个面板数据
        switch (state)
        {
            case UECultivateInfo.CultivateState.Lock:
                RefreshLockView();
                break;
            case UECultivateInfo.CultivateState.Upgrade:
            case UECultivateInfo.CultivateState.Max:
                RefreshUpgradeView();
                break;
            case UECultivateInfo.CultivateState.Break:
                RefreshBreakView();
                break;
        }

        //统一刷新突破特效的面板
        if (mCurState != state)
        {
            if (mCurState == UECultivateInfo.CultivateState.Break)
            {
                PlayerEffect(false);
            }
            if (state == UECultivateInfo.CultivateState.Break)
            {
                PlayerEffect(true);
            }

            mCurState = state;
        }
    }

    private void RefreshLockView()
    {
        // Each refresh looks up the child panel by type from the UI manager; if that dialog is not
        // returned, its content is left unchanged.
        DlgCommonCultivateLockChild lockChild = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateLockChild>();
        if (lockChild != null)
        {
            lockChild.ResetCultivateInfo(mCultivateInfo);
        }
    }

    private void RefreshUpgradeView()
    {
        DlgCommonCultivateUpgradeChild upgradeChild = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateUpgradeChild>();
        if (upgradeChild != null)
        {
            upgradeChild.ResetCultivateInfo(mCultivateInfo);
        }
    }

    private void RefreshBreakView()
    {
        DlgCommonCultivateBreakChild breakChild = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateBreakChild>();
        if (breakChild != null)
        {
            breakChild.ResetCultivateInfo(mCultivateInfo);
        }
    }

    private void PlayerEffect(bool forward)
    {
        // When forward is false, the tween runs in reverse, and the same flag shows or hides the
        // effect container.
        UEUITools.PlayTween(this, 9, forward);
        
        if (BreakEffectNode != null)
        {
            BreakEffectNode.Show(forward);
        }
    }

    /// <summary>
    /// 显示预览面板
    /// </summary>
    /// <param name="type"></param>
    private void ShowViewPort(UECultivateInfo.VIEWPORTTYPE type)
    {
        // All slots are hidden first, so switching type never leaves two previews visible.
        for (int i = 0; i < ViewPorts.Length; i++)
        {
            if (ViewPorts[i] != null)
            {
                ViewPorts[i].Show(false);
            }
        }
        

        // A type value outside the array leaves every preview hidden.
        if (type >= 0 && (int)type < ViewPorts.Length)
        {
            ViewPorts[(int)type].Show(true);
        }

        float scale = mCultivateInfo.GetScale();
        float yoff = mCultivateInfo.GetYOffSet();
        switch (type)
        {
            case UECultivateInfo.VIEWPORTTYPE.WING:
                {
                    // Each case casts the slot with as, so a slot holding another component type
                    // gives null and no model is set.
                    DlgWingViewPort viewPort = ViewPorts[(int)type] as DlgWingViewPort;
                    if (viewPort != null)
                    {
                        viewPort.SetWingID(mCultivateInfo.GetWingID(), scale, yoff);
                    }
                }
                break;
            case UECultivateInfo.VIEWPORTTYPE.MOUNT:
                {
                    DlgMountViewPort viewPort = ViewPorts[(int)type] as DlgMountViewPort;
                    if (viewPort != null)
                    {
                        viewPort.SetMountID(mCultivateInfo.GetMountID(), scale, yoff);
                    }
                }
                break;
		    case UECultivateInfo.VIEWPORTTYPE.SERVANT:
			    {
                    DlgDemoNPC viewPort = ViewPorts[(int)type] as DlgDemoNPC;
                    if (viewPort != null)
                    {
                        viewPort.SetServantId(mCultivateInfo.GetServantID(), scale, yoff);
                    }
			    }
				break;
		    case UECultivateInfo.VIEWPORTTYPE.SKIN:
			    {
                    DlgSkinDemoPlayer viewPort = ViewPorts[(int)type] as DlgSkinDemoPlayer;
                    if (viewPort != null)
                    {
                        // Skin previews also take the host player's gender when a host player
                        // exists; otherwise the gender is not changed.
                        viewPort.SetSkinId((uint)mCultivateInfo.GetSkinID(), scale, yoff);
                        if (UEGlobal.GetHostPlayer() != null)
                        {
                            viewPort.ChangeGender(UEGlobal.GetHostPlayer().Gender);
                        }
                    }
			    }
				break;
            case UECultivateInfo.VIEWPORTTYPE.WEAPON:
                {
                    DlgWeaponPreivew viewPort = ViewPorts[(int)type] as DlgWeaponPreivew;
                    if (viewPort != null)
                    {
                        viewPort.RefreshUIByWeapon((uint)mCultivateInfo.GetWeaponID(), mCultivateInfo.GetWeaponEffectLv(), scale, yoff, true);
                    }
                }
                break;
            case UECultivateInfo.VIEWPORTTYPE.TITLE:
                {
                    DlgAdventureNameCell viewPort = ViewPorts[(int)type] as DlgAdventureNameCell;
                    if (viewPort != null) 
                    {
                        // The title preview takes only the title info and ignores scale and y
                        // offset.
                        viewPort.Init(UETitleMan.Get().getTitleInfo(mCultivateInfo.GetTitleId()));
                    }
                }
                break;
            case UECultivateInfo.VIEWPORTTYPE.HORCRUX:
                {
                    DlgWeaponPreivew viewPort = ViewPorts[(int)type] as DlgWeaponPreivew;
                    if (viewPort != null)
                    {
                        // Horcrux entries reuse the weapon preview type with the horcrux id and
                        // the weapon effect level, passing false where the weapon case passes
                        // true.
                        viewPort.RefreshUIByHorcrux((uint)mCultivateInfo.GetHorcruxId(), mCultivateInfo.GetWeaponEffectLv(), scale, yoff, false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 刷新激活按钮状态
    /// </summary>
    public void RefreshActiveBtnState()
    {
        // Needs an entry from SetInfo, because it is read before the ActiveBtn check.
        UECultivateInfo.ActiveState state = mCultivateInfo.GetActiveState();
        if (ActiveBtn != null)
        {
            // NoOpen and Invalid hide the button. CanActive and Actived show it with the activate
            // or deactivate text that matches what OnClickActiveBtn will send. Any other state
            // leaves the button as it was.
            if (state == UECultivateInfo.ActiveState.NoOpen || state == UECultivateInfo.ActiveState.Invalid)
            {
                ActiveBtn.Show(false);
            }
            else if (state == UECultivateInfo.ActiveState.CanActive)
            {
                ActiveBtn.Show();
                if (ActiveLabel != null)
                {
                    ActiveLabel.text = UEGlobal.GetString("COMMON_CULTIVATE_ACTIVE");
                }
            }
            else if (state == UECultivateInfo.ActiveState.Actived)
            {
                ActiveBtn.Show();
                if (ActiveLabel != null)
                {
                    ActiveLabel.text = UEGlobal.GetString("COMMON_CULTIVATE_UNACTIVE");
                }
            }
        }
    }

    /// <summary>
    /// 升级重响应
    /// </summary>
    public void UpgradeRe(uint stroage, uint cultivateId, int index)
    {
        // Upgrade responses are forwarded to the upgrade child dialog, which owns the upgrade
        // view.
        DlgCommonCultivateUpgradeChild upgradeChild = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateUpgradeChild>();
        if (upgradeChild != null)
        {
            upgradeChild.CultivateUpgradeRe(stroage, cultivateId, index);
        }
    }

    /// <summary>
    /// 突破重响应
    /// </summary>
    /// <param name="success"></param>
    public void BreakRe(bool success)
    {
        // Only a failed break gets feedback here; a success does nothing in this method.
        if (success)
        {
        }
        else
        {
            //播放特效
            UEUITools.PlayTween(this, mBreakFailTweenGroup, true);
        }
    }
}
