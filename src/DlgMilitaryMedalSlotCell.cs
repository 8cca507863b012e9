/*
 * Draws one medal slot in a grid: a lock for DISABLE slots, an inlay prompt or the unlock stage
 * and level text, and a remove button shown only while the slot is USING. Init must run first; it
 * caches the managers, slot index and stage, and starts a 500 ms counter. Tick adds frame time to
 * that counter and rechecks the red point each time it fires, lit when the manager reports the
 * slot can take a medal or be unlocked. The remove button passes the slot index to whatever
 * handler the owner set with SetUnlayHandler.
 */
using System.Text;

public class DlgMilitaryMedalSlotCell : DlgGridCell
{
    public DlgButton RemoveBtn;
    public UILabel InlayFlag;
    public UnityEngine.GameObject Lock;

    UECounter mCounterForRedPoint;
    UEMilitaryTitleMan mMilitaryTitleMan;
    UEHostPlayer mHostPlayer;
    /// <summary>
    /// Stays INVALID until Init gets past its manager check.
    /// </summary>
    MedalSlotState mSlotState = MedalSlotState.INVALID;
    int mUnlockNeedLevel;
    int mSlot;
    int mBigLevel;

    public MedalSlotState SlotState
    {
        get
        {
            return mSlotState;
        }
    }

    public void Init(MedalSlotState slotState,int bigLevel,int slot,int needLevel)
    {
        mMilitaryTitleMan = UEGlobal.GetMilitaryTitleMan();
        mHostPlayer = UEGlobal.GetHostPlayer();
        if (mMilitaryTitleMan == null || mHostPlayer == null)
        {
            // Returning here leaves the counter null, so Tick never checks the red point for this
            // cell.
            return;
        }

        mUnlockNeedLevel = needLevel;
        mSlotState = slotState;
        mSlot = slot;
        mBigLevel = bigLevel;
        
        if (Lock != null)
        {
            if (mSlotState == MedalSlotState.DISABLE)
            {
                Lock.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
            }
        }

        if (InlayFlag != null)
        {
            // The flag is shown for UNLOCK and DISABLE, where the stage and level text written below
            // is visible.
            InlayFlag.gameObject.SetActive(mSlotState == MedalSlotState.UNLOCK || mSlotState == MedalSlotState.DISABLE);
            if (mSlotState == MedalSlotState.UNLOCK)
            {
                InlayFlag.text = UEGlobal.GetString("MEDAL_INLAY");
            }
            else if (mSlotState == MedalSlotState.DISABLE)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(mMilitaryTitleMan.GetStageText(mBigLevel, mUnlockNeedLevel));
                builder.AppendLine();
                builder.Append(mMilitaryTitleMan.GetLevelText(mBigLevel, mUnlockNeedLevel));
                InlayFlag.text = builder.ToString();
            }
        }

        if (RemoveBtn != null)
        {
            RemoveBtn.Show(mSlotState == MedalSlotState.USING);
            // The callback is wired whatever the state; the button is only visible while USING.
            RemoveBtn.SetOnClickCallback(UnlayClickHandler);
        }
        
        mCounterForRedPoint = new UECounter();
        // Period is in milliseconds, matching the deltaTime times 1000 that Tick feeds in.
        mCounterForRedPoint.period = 500;
        mCounterForRedPoint.pause = false;   
        CheckRedPoint();
    }

    /// <summary>
    /// Set by the owning view; while null a remove click does nothing.
    /// </summary>
    System.Action<int> UnlayHandler;
    public void SetUnlayHandler(System.Action<int> handler)
    {
        UnlayHandler = handler;
    }

    void UnlayClickHandler()
    {
        if (UnlayHandler != null)
        {
            UnlayHandler(mSlot);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        // Frame time is truncated to whole milliseconds; e.g. 0.0167 s adds 16.
        if (mCounterForRedPoint != null && mCounterForRedPoint.IncCounter((uint)((int)(UnityEngine.Time.deltaTime * 1000))))
        {
            CheckRedPoint();
            // Resetting after each firing spaces the red point checks about 500 ms apart.
            mCounterForRedPoint.Reset(false);
        }
    }

    void CheckRedPoint()
    {
        if (mMilitaryTitleMan == null)
        {
            return;
        }
        
        bool result = false;
        if (mMilitaryTitleMan.CheckCanInlayMedal(mBigLevel, mSlot))
        {
            result = true;
        }

        // Either condition alone lights the dot.
        if (mMilitaryTitleMan.CheckCanUnlockMedal(mBigLevel, mSlot))
        {
            result = true;
        }

        ShowRedPoint(result, DlgButton.RedPointType.Red);
    }
}
