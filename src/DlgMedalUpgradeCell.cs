/*
 * A grid cell in the medal upgrade list. It shows a red point while its medal can be upgraded and
 * the host has enough merit, and it plays the upgrade effect on request. The red point is checked
 * when the info is set and again roughly every 500 ms from Tick.
 */
using UnityEngine;

public class DlgMedalUpgradeCell : DlgGridCell
{
    MedalSelectInfo MedalInfo;

    /// <summary>
    /// 特效节点
    /// </summary>
    public Transform EffectNode;

    /// <summary>
    /// 升级特效
    /// </summary>
    public string ChongNengEffectPath = "Effect&UI&Prefabs&UI_ChongNeng";

    /// <summary>
    /// 用于检查红点
    /// </summary>
    UECounter mCounterForRedPoint;

    public override void OnInit()
    {
        base.OnInit();

        mCounterForRedPoint = new UECounter();
        mCounterForRedPoint.period = 500;
        mCounterForRedPoint.pause = false;
    }

    public void SetMedalInfo(MedalSelectInfo medalInfo)
    {
        MedalInfo = medalInfo;
        CheckRedPoint();
    }

    protected override void Tick()
    {
        base.Tick();
        if (mCounterForRedPoint != null && mCounterForRedPoint.IncCounter((uint)(Time.deltaTime * 1000)))
        {
            CheckRedPoint();
            mCounterForRedPoint.Reset(false);
        }
    }
      
    void CheckRedPoint()
    {
        if (MedalInfo != null && MedalInfo.medal != null)
        {
            bool bShow = false;

            // bigLevel -1 never shows the point. Otherwise a cost of 300 against a host merit of
            // 450 shows it, while 200 hides it.
            if (MedalInfo.bigLevel != -1 && MedalInfo.medal.CanUpgrade() && UEGlobal.GetHostMeritorious() >= MedalInfo.medal.GetCurrentUpgradeMeritorious())
            {
                bShow = true;
            }
            ShowRedPoint(bShow, DlgButton.RedPointType.Red);
        }
    }

    //播放升级特效
    public void PlayEffect()
    {
        if (EffectNode != null)
        {
            // Old effect children are destroyed first so that repeated upgrades do not stack
            // effects.
            NGUITools.DestroyChildren(EffectNode);
            UEGlobal.AddUIEffect(ChongNengEffectPath, EffectNode);
        }
    }
}
