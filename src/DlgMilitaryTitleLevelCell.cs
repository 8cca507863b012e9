/*
 * Draws one rank row in the rank list: its name, its icon, stars up to starLevel, a gray state and
 * a selection background. It rechecks a red point on a 500-period counter. The red point shows if
 * the rank has a slot that can be inlaid or unlocked, or if it is the player's current rank and an
 * upgrade is possible.
 */
using System;

public class DlgMilitaryTitleLevelCell : DlgScrollCell
{
    public UILabel MilitaryName;

    public UISprite MilitaryIcon;

    public UnityEngine.GameObject SelectBg;

    public UISprite[] stars;

    private UECounter mCounterForRedPoint;

    private UEMilitaryTitleMan mMilitaryTitleMan;

    private UEMilitaryTitleMan.MilitaryTitleCell cellData;

    public void Init(UEMilitaryTitleMan.MilitaryTitleCell data)
    {
        mMilitaryTitleMan = UEGlobal.GetMilitaryTitleMan();

        cellData = data;
        if (data != null)
        {
            if (MilitaryName != null)
            {
                MilitaryName.text = data.name;
            }
            if (MilitaryIcon != null)
            {
                UEUITools.SetSpriteName(MilitaryIcon, data.icon);
            }
            if (stars != null)
            {
                for (int i = 0; i < stars.Length; i++)
                {
                    // Stars before starLevel are shown and the rest are hidden; for example,
                    // starLevel 2 with five stars shows the first two.
                    if (i < data.starLevel)
                    {
                        stars[i].active = true;
                    }
                    else
                    {
                        stars[i].active = false;
                    }
                }
            }
        }

        // The counter is recreated on each Init, and the red point is checked at once for the new
        // data.
        mCounterForRedPoint = new UECounter();
        mCounterForRedPoint.period = 500;
        mCounterForRedPoint.pause = false;
        CheckRedPoint();
    }

    public void SetCellGray(bool gray)
    {
        if (MilitaryName != null)
        {
            UEUITools.SetGameObjectGray(MilitaryName.gameObject, gray);
        }
        if (MilitaryIcon != null)
        {
            UEUITools.SetGameObjectGray(MilitaryIcon.gameObject, gray);
        }
    }

    public void OnShowSelectBg(bool show)
    {
        // The background is toggled only when its active state actually changes.
        if (SelectBg != null && SelectBg.activeSelf != show)
        {
            SelectBg.SetActive(show);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        if (mCounterForRedPoint != null && mCounterForRedPoint.IncCounter((UInt32)(UnityEngine.Time.deltaTime * 1000)))
        {
            CheckRedPoint();
            mCounterForRedPoint.Reset(false);
        }
    }

    /// <summary>
    /// Any one of the three conditions turns the red point on; the later checks never turn it off.
    /// </summary>
    void CheckRedPoint()
    {
        if (mMilitaryTitleMan == null)
        {
            return;
        }

        if (cellData == null)
        {
            return;
        }

        if (UEGlobal.GetHostPlayer() == null)
        {
            return;
        }

        bool showRedPoint = false;

        if (mMilitaryTitleMan.HaveCanInalySlotInBigLevel(cellData.bigLevel))
        {
            showRedPoint = true;
        }

        if (cellData.bigLevel == UEGlobal.GetHostPlayer().MilitaryTitleBigLevel)
        {
            if (mMilitaryTitleMan.CheckCanUpgrade())
            {
                showRedPoint = true;
            }
        }

        if (mMilitaryTitleMan.HaveCanUnlockSlot(cellData.bigLevel))
        {
            showRedPoint = true;
        }

        ShowRedPoint(showRedPoint, DlgButton.RedPointType.Red);
    }
}
