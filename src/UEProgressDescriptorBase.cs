/// <summary>
/// Holds the state of one progress bar of a given type: current and maximum values, whether it is
/// shown, whether it hides itself when full, its title and an optional callback for reaching the
/// maximum. A Show overload sets all of these and marks it active. Tick advances the current value
/// by elapsed milliseconds converted to seconds and clamps it at the maximum. Hide only clears the
/// active flag. GetTitle either asks the global progress manager for the default title of this type
/// or returns the title passed to Show.
/// </summary>
public class UEProgressDescriptorBase
{
    UEProgressMan.DlgProgressType _type;
    bool mActive = false;
    float mCur = 0.0f;
    float mMax = 0.0f;

    bool mHideIfFull = false;

    bool mAutoTitle = false;
    string mTitle = null;
    bool mIsForward = true;
    UEProgressMan.FullDelegate mFullCallback = null;

    public UEProgressDescriptorBase(UEProgressMan.DlgProgressType type)
    {
        _type = type;
    }

    public UEProgressMan.DlgProgressType GetProgressType()
    {
        return _type;
    }

    public float GetCurProgress()
    {
        return mCur;
    }

    public float GetMaxProgress()
    {
        return mMax;
    }

    public void SetCurProgress(float cur)
    {
        mCur = cur;
    }

    public void SetMaxProgress(float max)
    {
        mMax = max;
    }

    public bool IsActive()
    {
        return mActive;
    }

    public bool IsForward()
    {
        return mIsForward;
    }
	
	/// <summary>
	/// Uses the automatic title, so GetTitle looks it up from the progress manager by type each
	/// time it is read; the last explicit title stays stored but is not returned.
	/// </summary>
	public void Show(float cur, float max, bool hideIfFull = true, bool froward = true, UEProgressMan.FullDelegate callback = null)
	{
		mCur = cur;
		mMax = max;
		mHideIfFull = hideIfFull;
		mActive = true;
		mAutoTitle = true;
        mIsForward = froward;
        mFullCallback = callback;
	}

    /// <summary>
    /// Sets an explicit title that GetTitle returns as is, so a null title gives null.
    /// </summary>
    public void Show(float cur, float max, string title, bool hideIfFull = true, bool froward = true, UEProgressMan.FullDelegate callback = null)
    {
        mCur = cur;
        mMax = max;
        mHideIfFull = hideIfFull;
        mActive = true;
        mAutoTitle = false;

        mTitle = title;
        mIsForward = froward;
        mFullCallback = callback;
    }

    public void Hide()
    {
        mActive = false;
    }

    /// <summary>
    /// Tick always counts upward and does not look at mActive or mIsForward; it only adds time and
    /// handles the cap.
    /// </summary>
    public void Tick(float detailTime)
    {
        // detailTime is scaled by 1/1000, so a tick of 250 adds 0.25; with cur 2.9 and max 3 the
        // sum 3.15 is clamped to 3, which then triggers hiding and the callback.
        float detailTimeInSecond = detailTime * (1.0f / 1000.0f);        
        mCur += detailTimeInSecond;

        if (mCur >= mMax)
        {
            mCur = mMax;
            if (mHideIfFull)
            {
                mActive = false;
            }
            if (mFullCallback != null)
            {
                mFullCallback();
            }
        }
    }

    public string GetTitle()
    {
        if (mAutoTitle)
        {
            if (null != UEGlobal.GetProgerssMan())
            {
                return UEGlobal.GetProgerssMan().GetDefaultTile(this.GetProgressType());
            }
            else
            {
                return string.Empty;
            }
        }
        else
        {
            return mTitle;
        }
    }

    public bool AutoTitle()
    {
        return mAutoTitle;
    }
}
