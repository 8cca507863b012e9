/*
 * Registration panel for the chaos maze activity. OnInit loads the maze config, wires the buttons,
 * starts an async load of the background texture and fills the award grid from the config's Awards
 * list. Registering first goes through IsCanRegister, which runs a fixed series of checks on the
 * host and shows the first failure's notice. If another team dungeon is already registered, it
 * then asks for confirmation before sending ChaosMazeRegister. The config read in OnInit is shared
 * by the award cells and the level check, and OnDestroy releases the background asset loaded in
 * OnInit.
 */
using System.Text;
using ProtoTable;
using UnityEngine;

public class DlgChaosMaze : DlgPanel
{
    public UITexture BgTexture;
    public DlgButton register_Btn;
    public DlgButton cancel_Btn;
    public DlgGridView award_view;

    /// <summary>
    /// Read once in OnInit and may stay null; in that case the grid is empty and the level check is
    /// skipped.
    /// </summary>
    private CHAOSMAZE_CONFIG config = null;

    /// <summary>
    /// OnDestroy passes the same path and the same callback to ReleaseAsset.
    /// </summary>
    public string BgPath = "Interface&Atlas&Textures&Texture_Map&12";

    public override void OnInit()
    {
        base.OnInit();
        InitUIConfig();
    }

    void InitUIConfig()
    {
        config = UEDataUtil.GetChaosMazeConfig();
        if (this.register_Btn != null)
        {
            this.register_Btn.SetOnClickCallback(this.OnRegisterBtnClickCallBack);
        }
        if (this.cancel_Btn != null)
        {
            this.cancel_Btn.SetOnClickCallback(this.OnCancelBtnClickCallBack);
        }
        if (null != this.BgTexture)
        {
            UEGlobal.GetUIAsset(BgPath, BgTextureLoaded, true);
        }
        // Starts with the register button shown and the cancel button hidden.
        SetBtnState(false);
        if (this.award_view != null)
        {
            if (config != null && config.Awards != null && config.Awards.Length > 0)
            {
                // Counts only the leading run of valid awards: the scan stops at the first null
                // entry or the first tid of 0 or less. So tids {10, 20, 0, 30} give 2 cells, and
                // the 30 is never shown.
                int valid_cnt = 0;
                for (int i = 0; i < config.Awards.Length; ++i)
                {
                    if (config.Awards[i] != null && config.Awards[i].tid > 0)
                        ++valid_cnt;
                    else
                        break;
                }
                this.award_view.Init(valid_cnt, this.OnCreatePrizeItem, this.OnSelectPrizeItem);
                this.award_view.UpdateView();
            }
            else
            {
                // With no config or no awards the grid is still initialized, with zero cells and
                // no callbacks.
                this.award_view.Init(0, null, null);
                this.award_view.UpdateView();
            }
        }
    }

    void BgTextureLoaded(string str, object obj)
    {
        // A failed load leaves the texture unchanged.
        if (obj == null)
        {
            return;
        }
        if (this.BgTexture != null)
        {
            this.BgTexture.mainTexture = obj as Texture;
        }
    }


    void OnRegisterBtnClickCallBack()
    {
        if (IsCanRegister(true))
        {
            // If a team dungeon registration already exists, a YES/NO box asks first, and
            // CallbackRegister sends the registration only on OK.
            if (UEGlobal.isAnyTeamDungeonRegistered())
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEGlobal.GetString("GENERAL_IN_TEAM_PLAY_SINGGLE_HINT"), string.Empty, CallbackRegister);
            }
            else
            {
                UEC2SCmd.ChaosMazeRegister();
            }
        }
    }

    void OnCancelBtnClickCallBack()
    {
    }

    /// <summary>
    /// Shows exactly one of the two buttons: cancel when isCancel is true, register otherwise.
    /// </summary>
    void SetBtnState(bool isCancel)
    {
        if (isCancel)
        {
            if (this.register_Btn != null)
            {
                this.register_Btn.Show(false);
            }
            if (this.cancel_Btn != null)
            {
                this.cancel_Btn.Show(true);
            }
        }
        else
        {
            if (this.register_Btn != null)
            {
                this.register_Btn.Show(true);
            }
            if (this.cancel_Btn != null)
            {
                this.cancel_Btn.Show(false);
            }
        }
    }

    void CallbackRegister(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEC2SCmd.ChaosMazeRegister();
        }
    }

    /// <summary>
    /// Returns false on the first check that fails, in this order: team, instance, maze map,
    /// combat, PVP interaction, parade, bind mode, path move, level, activity lock. Notices appear
    /// only when isShowNotify is true. A missing player, interactor manager or state machine fails
    /// without any notice.
    /// </summary>
    bool IsCanRegister(bool isShowNotify = false)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null)
            return false;

        UEHostInteratorMan interatorMana = UEGlobal.GetHostInteratorMan();
        if (interatorMana == null)
            return false;

        if (player.Team != null)
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_TEAM_REGISTER_FORBID"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }
        if (UEPlayerUtil.IsHostInInstance())
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_INDUNGEON_REGISTER_FORBID"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_INCHAOSMAZE_REGISTER_FORBID"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }
        if (player.Fighting)
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_FIGHTING_REGISTER_FORBID"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }
        if (interatorMana.IsInPVPInteraction())
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_PVP_REGISTER_FORBID"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }
        if (player.IsInParade())
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_PARADE_FORBID"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        if (player.BindMode != UENetDef.PlayerBindMode.None)
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_BIND_MODE_FORBID"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        if (player.FSM == null || player.FSM.curState == null)
            return false;

        UEHostState playerState = player.FSM.curState as UEHostState;

        if (playerState.idState == STATE_ID.STATE_PATHMOVE)
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_PATH_MOVE_FORBID"), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        // A level_min of 0 or less turns the check off. For example, level_min 30 with the host at
        // level 29 blocks registration and shows 30 in the notice.
        if (this.config != null
            && this.config.level_min > 0
            && this.config.level_min > UEGlobal.GetHostPlayerLevel())
        {
            if (isShowNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("CHAOSMAZE_LEVEL_LIMIT"), this.config.level_min), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }

        UEActivity activity = UEGlobal.GetActivityMan().GetActivityByType(ACTIVITY_TYPE.ACTIVITY_CHAOSMAZE);
        // The notify flag is passed on, so any lock message comes from the activity; a missing
        // activity does not block.
        if (activity != null && activity.GetActivityOpenState(isShowNotify) == ACTIVITY_OPEN_STATE.LOCK)
        {
            return false;
        }

        return true;
    }

    void OnCreatePrizeItem(DlgGridCell cell, int index)
    {
        var item = cell.GetComponent<DlgInventoryItem>();
        if (item != null)
        {
            // The index is checked against Awards, and a cell without a positive tid is left
            // unset.
            if (this.config != null && this.config.Awards != null && index >= 0
                && index < this.config.Awards.Length
                && this.config.Awards[index].tid > 0)
            {
                item.SetItem((uint)this.config.Awards[index].tid);
            }
        }
    }

    /// <summary>
    /// The hover shows the item that OnCreatePrizeItem already set on the cell.
    /// </summary>
    void OnSelectPrizeItem(DlgGridCell cell, int index)
    {
        DlgInventoryItem inventoryItem = cell.GetComponent<DlgInventoryItem>();
        if (inventoryItem != null)
            UIUtility.ShowIvtrItemHover(inventoryItem.IvtrItem, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Clears the texture reference, then releases the asset with the same path and callback
        // used to load it.
        if (this.BgTexture != null)
        {
            this.BgTexture.mainTexture = null;
            UEUITools.ReleaseAsset(BgPath, BgTextureLoaded, true);
        }
    }
}
