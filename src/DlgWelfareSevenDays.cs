/*
 * Shows a seven-day award activity one day at a time, with previous/next paging, a day number, a
 * per-day title tween and a per-day background texture. OnInit binds the activity the welfare
 * manager returns for ID 6, which runs the base selection logic and UpdateCurAward. It then
 * replaces the page count with the activity's award count. Every page change runs UpdateCurAward,
 * which refreshes the buttons, titles and label, marks days that cannot be claimed yet and swaps
 * the background. The current texture path is tracked so each swap and OnClose release the
 * previous asset.
 */
using UnityEngine;

public class DlgWelfareSevenDays : DlgWelfareSingleOper
{
    /// <summary>
    /// Index of the award-cell state shown when the selected day cannot be claimed yet.
    /// </summary>
    public const int BTN_NOT_ALLOWED_STATE_INDEX = 3;

    public UILabel DayLabel;
    public DlgButton PreBtn;
    public DlgButton NextBtn;
    public GameObject[] Titles;
    public int TitleTweenID;
    public UITexture BgTexture;
    public string[] BgTextPaths;

    /// <summary>
    /// Path of the background texture currently requested or shown; null means none.
    /// </summary>
    private string mCurTexPath = null;

    private static string LOADING_TEXTURE_PATH = "Interface&Atlas&Textures&Texture_Loading&Theme";
	private int mBatchAwardCount = 7;

	public override void OnInit ()
	{
		base.OnInit ();

        if (PreBtn != null)
        {
            PreBtn.SetOnClickCallback(PreBtnOnClick);
        }

        if (NextBtn != null)
        {
            NextBtn.SetOnClickCallback(NextBtnOnClick);
        }

        if (UEGlobal.GetWelfareMan() != null)
        {
            InitActivity(UEGlobal.GetWelfareMan().GetActivityByID(6));
        }

		// This reads the award count only when mActivity is set. The default of 7 is replaced by the
		// real award count.
		if (mActivity != null)
		{
			mBatchAwardCount = mActivity.GetAwardCount();
		}
	}

    private void PreBtnOnClick()
    {
		// Wraps backwards through the pages: with 7 awards, index 0 becomes (0 - 1 + 7) % 7 = 6.
		mCurSelectIndex = (mCurSelectIndex - 1 + mBatchAwardCount) % mBatchAwardCount; ;
        UpdateCurAward();
    }

    private void NextBtnOnClick()
    {
        // Wraps forwards: with 7 awards, index 6 becomes (6 + 1) % 7 = 0.
        mCurSelectIndex = (mCurSelectIndex + 1) % mBatchAwardCount; ;
        UpdateCurAward();
    }

    protected override void UpdateCurAward()
    {
        base.UpdateCurAward();

        if (mActivity == null)
        {
            return;
        }

        // An expired activity hides the dialog, but the remaining refresh below still runs.
        if (mActivity.GetState() == UEWelfareBase.ActivityState.OutofDate)
        {
            Hide();
        }

        if (PreBtn != null)
        {
            PreBtn.Show(mCurSelectIndex > 0);
        }
        if (NextBtn != null)
        {
            NextBtn.Show(mCurSelectIndex < mActivity.GetAwardCount() - 1);
        }

        if (Titles != null)
        {
            for (int i = 0; i < Titles.Length; ++ i)
            {
                // Turns every other title off before the current one is turned on, so at most one
                // title stays active.
                if (Titles[i] != null && i != mCurSelectIndex)
                {
                    Titles[i].SetActive(false);
                }
            }

            if (mCurSelectIndex >= 0 && mCurSelectIndex < Titles.Length)
            {
                if (Titles[mCurSelectIndex] != null)
                {
                    Titles[mCurSelectIndex].SetActive(true);
                    UEUITools.PlayTween(Titles[mCurSelectIndex], TitleTweenID);
                }
            }
        }

        if (DayLabel != null)
        {
            // The label is 1-based: selected index 0 shows day 1.
            DayLabel.text = (mCurSelectIndex + 1).ToString();
        }

        int surplusTime = GetLeftSecond(mCurSelectIndex);
        // Days unlocking more than a day ahead are shown as not allowed. With a 86400-second day,
        // award index 1 and 3600 s passed today, index 3 gives 2 * 86400 - 3600 = 169200, so it is
        // blocked, while index 2 gives 82800 and is not.
        if (surplusTime > UETimeUtil.GetOneDayTotalSeconds())
        {
            BatchAwardCell.ShowAwardStates(BTN_NOT_ALLOWED_STATE_INDEX);
        }
        else if (mCurSelectIndex == 1)
        {
            // Day index 1 is also blocked while the remaining delay outlasts what is left of
            // today.
            int delaySecond = mActivity.GetDelayLeftSeconds();
            int firstDayLeftSecond = UETimeUtil.GetOneDayTotalSeconds() - UETimeUtil.GetTodayPassSeconds();
            if (delaySecond > firstDayLeftSecond)
            {
                BatchAwardCell.ShowAwardStates(BTN_NOT_ALLOWED_STATE_INDEX);
            }
        }

        if (BgTextPaths != null && mCurSelectIndex >= 0 && mCurSelectIndex < BgTextPaths.Length)
        {
            LoadTexture(BgTextPaths[mCurSelectIndex]);
        }
    }

    private int GetLeftSecond(int index)
    {
        if (mActivity != null)
        {
            // Seconds until the day at index unlocks: days ahead of the current award index times
            // the day length, minus seconds already passed today. Without an activity it returns
            // int.MaxValue, so the day counts as locked.
            return (index - mActivity.GetAwardIndex()) * UETimeUtil.GetOneDayTotalSeconds() - UETimeUtil.GetTodayPassSeconds();
        }

        return int.MaxValue;
    }

    private void LoadTexture(string path)
    {
        // The request runs only for a new path. The old texture is released first unless the
        // loading screen is showing the same asset.
        if (string.IsNullOrEmpty(mCurTexPath) || mCurTexPath != path)
        {
            if (DlgLoading.GetCurTexturePath() != mCurTexPath)
            {
                BgTexture.mainTexture = null;
                UEUITools.ReleaseAsset(mCurTexPath, OnTextureLoaded, true);
            }

            mCurTexPath = path;
            UEGlobal.GetUIAsset(mCurTexPath, OnTextureLoaded, false);
        }
    }

    private void OnTextureLoaded(string str, object obj)
    {
        if (null == obj)
        {
            return;
        }

        if (BgTexture != null)
        {
            // obj is assigned through as Texture, so a non-texture result leaves mainTexture null.
            BgTexture.mainTexture = obj as Texture;
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        // Releases the texture unless the loading screen still uses it. Clearing mCurTexPath makes
        // the next open request the texture again.
        if (!string.IsNullOrEmpty(mCurTexPath) && DlgLoading.GetCurTexturePath() != mCurTexPath)
        {
            BgTexture.mainTexture = null;
            UEUITools.ReleaseAsset(mCurTexPath, OnTextureLoaded, true);
        }
        if (BgTexture != null)
        {
            BgTexture.mainTexture = null;
            mCurTexPath = null;
        }
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        // Any operation result that leaves the activity missing or expired closes the dialog.
        if (mActivity == null || mActivity.GetState() == UEWelfareBase.ActivityState.OutofDate)
        {
            Close();
        }
    }
}
