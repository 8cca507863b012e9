/*
 * Shows one cultivate entry as a grid cell: its name on both the locked and unlocked layouts,
 * which layout is visible, its level text and whether it is activated. Init must run first with a
 * non-null info, because it fills the labels, calls RefreshHorState and only then creates the
 * counter. Until then Tick does nothing. After Init, Tick re-evaluates the red point each time the
 * counter fires rather than every frame.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 通用养成格子
/// </summary>
public class DlgCommonCultivateCell : DlgGridCell
{
    public GameObject ActiveNode;
    
    public GameObject UnlockNode;
    public UILabel UnlockNameLabel;
    public UILabel UnlockLVLabel;

    public GameObject LockNode;
    public UILabel LockNameLabel;

    //存储静态配置信息结构
    private UECultivateInfo mCultivateInfo;

    private UECounter mCounter;

    public void Init(UECultivateInfo cultivateInfo)
    {
        mCultivateInfo = cultivateInfo;
        if (mCultivateInfo == null)
        {
            return;
        }

        if (UnlockNameLabel != null) 
        {
            UnlockNameLabel.text = cultivateInfo.GetName();
        }
        
        if(LockNameLabel != null)
        {
            LockNameLabel.text = cultivateInfo.GetName();
        }

        RefreshHorState();

        mCounter = new UECounter();
        // Tick feeds this counter whole milliseconds, so the red point check is spaced by elapsed
        // time rather than by frame count.
        mCounter.period = 500;
    }

    public void RefreshHorState()
    {
        if (mCultivateInfo == null)
        {
            return;
        }

        //刷新解锁状态和等级下阶段显示
        if (mCultivateInfo.StateType == UECultivateInfo.CultivateState.Lock)
        {
            if (UnlockNode != null) 
            {
                UnlockNode.SetActive(false);
            }
            if (LockNode != null)
            {
                LockNode.SetActive(true);
            }
        }
        else
        {
            if (LockNode != null)
            {
                LockNode.SetActive(false);
            }
            
            if (UnlockNode != null)
            {
                UnlockNode.SetActive(true);
            }
            
            if (UnlockLVLabel != null)
            {
                // Max counts as unlocked, so it uses the unlocked layout but shows the full-level
                // text instead of a stage number. Every other non-Lock state formats
                // CultivateStage into the level string.
                if (mCultivateInfo.StateType == UECultivateInfo.CultivateState.Max)
                {
                    UnlockLVLabel.text = UEGlobal.GetString("COMMON_CULTIVATE_LEVELFULL");
                }
                else
                {
                    UnlockLVLabel.text = string.Format(UEGlobal.GetString("COMMON_CULTIVATE_LEVEL"), mCultivateInfo.CultivateStage);
                }
            }
        }
        
        //刷新激活状态
        UECultivateInfo.ActiveState activeState = mCultivateInfo.GetActiveState();
        if (ActiveNode != null)
        {
            // Only the Actived state lights this node; CanActive, NoOpen and the rest leave it
            // hidden.
            ActiveNode.SetActive(activeState == UECultivateInfo.ActiveState.Actived);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        // The cast truncates, so a 0.0167 s frame adds 16 ms.
        uint delta = (uint)(Time.deltaTime * 1000);
        if (mCounter != null && mCounter.IncCounter(delta))
        {
            mCounter.Reset(false);

            if (mCultivateInfo != null)
            {
                //能解锁红点，突破红点，升级红点
                if (mCultivateInfo.CheckUnlock(false) || mCultivateInfo.CheckBreak(false) || mCultivateInfo.CheckUpgrade(false))
                {
                    ShowRedPoint(true, DlgButton.RedPointType.Red);
                }
                else
                {
                    ShowRedPoint(false, DlgButton.RedPointType.Red);
                }
            }
        }
    }
}
