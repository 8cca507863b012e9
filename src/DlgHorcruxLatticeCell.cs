/*
 * Shows one horcrux grid cell as either locked or unlocked and keeps a red-point hint up to date.
 * Init stores the horcrux data and writes its name to both name labels. It then calls
 * RefreshHorState, which uses the host horcrux manager's unlock info to choose which nodes are
 * visible. Only after that does Init create the counter. RefreshHorState also caches the lattice
 * manager. Tick later uses that manager, when the counter fires, to ask whether any of eight nodes
 * can be unlocked or upgraded.
 */
using UnityEngine;

public class DlgHorcruxLatticeCell : DlgGridCell
{

    public GameObject ActiveNode;
    public GameObject UnlockNode;
    public UILabel UnlockNameLabel;
    public UILabel UnlockLVLabel;

    public GameObject LockNode;
    public UILabel LockNameLabel;

    private UIDataHorcrux mDataHorcrux;

    private UECounter mCounter;

    private UnlockHorInfo mUnlockInfo;
    private UEHostHorcrux mHorMan;

    private UEHostHorcruxLattice mHorLatticeMan;
    /// <summary>
    /// A null config returns before the counter is created, so Tick never checks the red point for
    /// such a cell.
    /// </summary>
    public void Init(UIDataHorcrux horConfig)
    {
        mDataHorcrux = horConfig;
        if (mDataHorcrux == null)
        {
            return;
        }

        if (UnlockNameLabel != null)
        {
            UnlockNameLabel.text = horConfig.name;
        }

        if (LockNameLabel != null)
        {
            LockNameLabel.text = horConfig.name;
        }

        RefreshHorState();

        // The period is in milliseconds, matching the elapsed milliseconds Tick feeds in.
        mCounter = new UECounter();
        mCounter.period = 500;
    }

    /// <summary>
    /// Every early return leaves the node visibility as it was. If the horcrux manager is missing,
    /// mHorLatticeMan is not cached, and Tick then skips the red-point check.
    /// </summary>
    public void RefreshHorState()
    {
        if (mDataHorcrux == null)
        {
            return;
        }

        mHorMan = UEGlobal.GetHostHorcruxMan();
        if (mHorMan == null)
        {
            return;
        }

        mHorLatticeMan = UEGlobal.GetHostHorcruxLatticeMan();
        if (mHorLatticeMan == null)
        {
            return;
        }

        HORCRUX_CONFIG HorConf = UEHostHorcrux.GetHorcruxConfig(mDataHorcrux.tid);
        if (HorConf == null)
        {
            return;
        }

        //是否解锁
        mUnlockInfo = mHorMan.GetUnlockHorInfoById(mDataHorcrux.tid);
        // No unlock info means the horcrux is still locked: only LockNode is shown.
        if (mUnlockInfo == null)
        {
            if (ActiveNode != null)
            {
                ActiveNode.SetActive(false);
            }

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

            if (ActiveNode != null)
            {
                // The active marker shows only on the cell whose id matches the manager's active
                // horcrux.
                ActiveNode.SetActive(mHorMan.GetActiveHorcruxId() == mDataHorcrux.tid);
            }

            if (UnlockNode != null)
            {
                UnlockNode.SetActive(true);
            }

            if (UnlockLVLabel != null)
            {
                // At max stage the label shows the full-level text instead of a formatted stage
                // number.
                if (mUnlockInfo.GetStageType() == UEHostHorcrux.HorcruxStageType.Max)
                {
                    UnlockLVLabel.text = UEGlobal.GetString("MOUNT_LEVELFULL");
                }
                else
                {
                    UnlockLVLabel.text = string.Format(UEGlobal.GetString("MOUNT_LEVEL"), mUnlockInfo.HorcruxStage);
                }
            }
        }
    }

    public uint GetHorId()
    {
        if (mDataHorcrux != null)
        {
            return mDataHorcrux.tid;
        }

        // Zero stands for a cell that was never given data.
        return 0;
    }

    protected override void Tick()
    {
        base.Tick();

        // The cast truncates, e.g. a deltaTime of 0.0167 seconds gives 16.7, which becomes 16 ms.
        uint span = (uint)(Time.deltaTime * 1000);

        //每隔500毫秒根据IncCounter返回值决定是否检查红点提示
        if (mCounter != null && mCounter.IncCounter(span))
        {
            mCounter.Reset(false);

            if (mHorLatticeMan != null)
            {
                bool show = false;
                // The loop does not stop early; one unlockable or upgradable node among indices 0
                // to 7 is enough to show the red point.
                for (int i = 0; i < 8; i++)
                {
                    if (mHorLatticeMan.CanUnlockNode((int)GetHorId(), i)
                        || mHorLatticeMan.CanUpgradeNode((int)GetHorId(), i))
                    {
                        show = true;
                    }
                }
                // This is called on every counter firing, so the hint is also hidden again once no
                // node qualifies.
                ShowRedPoint(show, DlgButton.RedPointType.Red);
            }
        }
    }
}
