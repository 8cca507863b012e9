/*
 * Shows a rage bar for one bound player and keeps it in step with that player. SetPlayerId binds
 * an id, or unbinds with a negative one. UpdatePlayerRage then looks the player up, and it runs
 * again on every Tick. It shows the widget and fills it with CurRage/MaxRage, or hides it when no
 * player is found. The bar colour changes only when IsInRageState flips, and preRageState
 * remembers the last value. The first SetPlayerId call lazily hides the widget through InitRageUI.
 */
using UnityEngine;

/// <summary>
/// 人物怒气条
/// </summary>
public class DlgPlayerRage : DlgWidget
{
    public string RageEffectPath = "Effect&UI&Prefabs&UI_JingYanHuoDe";
    public UISprite RageAmount;
    public GameObject RageEffectNode;
    public Color[] ConfigColors;

    /// <summary>
    /// Any value of zero or below means no player, and UpdatePlayerRage hides the bar for it.
    /// </summary>
    long playerId = -1;                             // 绑定玩家的ID
    /// <summary>
    /// Because this starts false, SetRageEffect(false) does nothing until a rage state has been
    /// seen. Until then the sprite keeps whatever colour it already had.
    /// </summary>
    bool preRageState;                              // 上一次的状态，true代表上次是怒气满状态，false代表非满
    private bool isInited;
    /// <summary>
    /// Runs once, guarded by isInited, and starts the widget hidden.
    /// </summary>
    private void InitRageUI()
    {
        if (!this.isInited)
        {
            this.isInited = true;
            SetRageUIOpen(false);
            Hide();
        }
    }

    protected override void Tick()
    {
        base.Tick();
        UpdatePlayerRage();
    }
    public void HideRageUI()
    {
        SetPlayerId(-1);
    }

    public void SetPlayerId(long id)
    {
        if (!isInited)
        {
            InitRageUI();
        }
        // Rebinding the same positive id while the bar is visible is skipped, since Tick already
        // keeps it current.
        if (id == playerId && id > 0 && this.IsShow())
            return;

        // Unbinding a bar that is already hidden returns early, so playerId keeps its old value.
        if (id < 0 && !this.IsShow())
            return;

        playerId = id;
        UpdatePlayerRage();
    }

    /// <summary>
    /// 打开怒气条特效
    /// </summary>
    /// <param name="isOpen"></param>
    private void SetRageUIOpen(bool isOpen)
    {
        if (isOpen)
        {
             if (!this.IsShow())
            {
                Show(true);
            }
        }
        else
        {
            // Closing puts the bar back to its normal colour before hiding it.
            this.SetRageEffect(false);
            if (this.IsShow())
            {
                Show(false);
            }
        }
    }
    private void UpdatePlayerRage()
    {
        bool isFind = false;

        UEPlayer player = null;
        // The host player is fetched directly. Any other id is looked up only if
        // UENetDef.IsPlayerID accepts it.
        if (playerId > 0)
        {
            long hostId = UEGlobal.GetHostPlayerID();
            if(hostId == playerId)
            {
                player = UEGlobal.GetHostPlayer();
                if(player != null)
                {
                    isFind = true;
                }
            }
            else if(UENetDef.IsPlayerID(playerId))
            {
                player = UEGlobal.GetPlayer(playerId, 0, false);
                if (player != null)
                {
                    isFind = true;
                }
            }
        }

        if(!isFind)
        {
            SetRageUIOpen(false);
            return;
        }

        SetRageUIOpen(true);
        float amount = 0f;
        // With MaxRage at 0 or a negative CurRage, the fill stays 0. Otherwise CurRage 30 of
        // MaxRage 120 gives 0.25, and 150 of 120 is clamped to 1.
        if (player.MaxRage > 0 && player.CurRage >= 0)
        {
            amount = (float)player.CurRage / player.MaxRage;
        }
        SetRageFillAmount(Mathf.Clamp01(amount));
        this.SetRageEffect(player.IsInRageState);
    }

    private void SetRageFillAmount(float val)
    {
        if(this.RageAmount != null)
            this.RageAmount.fillAmount = val;
    }

    private void SetRageEffect(bool isSet)
    {
        // The colour is written only on a transition, not on every tick.
        if(preRageState != isSet)
        {
            preRageState = isSet;
            if (isSet)
            {
                if (this.RageAmount != null)
                {
                    // ConfigColors[0] is the normal colour and [1] the rage colour. With fewer
                    // than two entries, yellow and red are used instead.
                    if (this.ConfigColors != null && this.ConfigColors.Length >= 2)
                    {
                        this.RageAmount.color = this.ConfigColors[1];
                    }
                    else
                    {
                        this.RageAmount.color = Color.red;
                    }
                }
            }
            else
            {
                if (this.RageAmount != null)
                {
                    if (this.ConfigColors != null && this.ConfigColors.Length >= 2)
                    {
                        this.RageAmount.color = this.ConfigColors[0];
                    }
                    else
                    {
                        this.RageAmount.color = Color.yellow;
                    }
                }
            }
        }
    }

}
