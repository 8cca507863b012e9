/*
 * Shows one title's details in a child dialog: Init takes a UETitleInfo, wires the use and unload
 * buttons, renders the name as text, sprite or both, fills the property, unlock and time labels,
 * and attaches the title's effect under the title sprite. After Init, Tick calls UpDate about
 * every half second so a running countdown keeps being redrawn.
 */
using System;
using UnityEngine;
internal class DlgAdventureNameDetail : DlgChild
{
    public UISprite titleImg;
    public UILabel titleLabel;
    public UILabel[] mProp;
    public UILabel unlockDec;
    public UILabel timeLimitDec;
    public DlgButton useButton;
    public DlgButton unloadButton;
    public DlgButton hideButton;
	/// <summary>
	/// Set only when Init receives a non-null info, so every reader checks it for null first.
	/// </summary>
	private UETitleInfo mInfo;

	private UECounter mCntFreshInfo;
	//---------------------for title effect----------------//
	//当前特效名
	string mEffectName;
	//当前特效
	UIEffect mUIEffect;
	public void Init(UETitleInfo info)
    {
        base.Init();
		mCntFreshInfo = new UECounter();
		mCntFreshInfo.Reset(false);
        if (info != null)
        {
            mInfo = info;
            if (this.useButton != null)
            {
                this.useButton.SetOnClickCallback(new DlgButton.ButtonDelegate(this.UsingOnClick));
                // Exactly one of use and unload is active: use while the title is not worn, unload
                // while it is. Use is also greyed when the title cannot be used.
                this.useButton.active = !info.isUsing; 
				this.useButton.SetGray(!info.CanUse);
            }
            if (this.unloadButton != null)
            {
                this.unloadButton.SetOnClickCallback(new DlgButton.ButtonDelegate(this.UnloadBtnOnClick));
                this.unloadButton.active = info.isUsing; 
            }
            string str = info.name;
            // When ParseText reports the couples-name marker, the result is used as a format
            // string with the spouse name as its argument. It falls back to the
            // TITLE_SPOUSE_UNKNOW text when there is no marriage record or the name is empty.
            if (UIUtility.ParseText(ref str, "$<title_couples_name", ">", UIUtility.TextType.TITLE_COUPLES_NAME))
            {
                UEHostMarry mHostMarry = UEGlobal.GetHostMerry(); //  获取伴侣信息
                string spouseName = (mHostMarry != null) ? mHostMarry.GetSpouseName() : UEGlobal.GetString("TITLE_SPOUSE_UNKNOW");
                if (string.IsNullOrEmpty(spouseName))
                {
                    spouseName = UEGlobal.GetString("TITLE_SPOUSE_UNKNOW");
                }
                str = string.Format(str, spouseName);
            }
            // Type 0 shows only the coloured label, type 1 only the sprite, and type 2 both, but
            // only if image path, name and both widgets are all present. Any other type leaves the
            // widgets as they were.
            if (info.type == 0)
            {
                if (!string.IsNullOrEmpty(str) && this.titleLabel != null)
                {
                    this.titleImg.active = false;
                    this.titleLabel.active = true;
                    this.titleLabel.text = UETitleMan.Get().setNameLabelColor(str, info.color);
                }
            }
            else if (info.type == 1)
            {
                if (!string.IsNullOrEmpty(info.imgPath) && this.titleImg != null)
                {
                    this.titleImg.active = true;
                    this.titleLabel.active = false;
                    UEUITools.SetSpriteName(this.titleImg, info.imgPath);
                }
            }
            else if (info.type == 2 && (!string.IsNullOrEmpty(info.imgPath) && this.titleImg != null) && (!string.IsNullOrEmpty(str) && this.titleLabel != null))
            {
                this.titleImg.active = true;
                this.titleLabel.active = true;
                UEUITools.SetSpriteName(this.titleImg, info.imgPath);
                this.titleLabel.text = UETitleMan.Get().setNameLabelColor(str, info.color);
            }
            if (mProp != null)
            {
                // With four labels and two propInfo entries, labels 0 and 1 show entries 0 and 1
                // and labels 2 and 3 are hidden; entries beyond the label count are never shown.
                for (int i = 0; i < mProp.Length; i++)
                {
                    if (i < info.propInfo.Count)
                    {
                        mProp[i].active = true;
                        mProp[i].text = info.propInfo[i];
                    }
                    else
                    {
                        mProp[i].active = false;
                    }
                }
            }
            if (this.unlockDec != null)
            {
                this.unlockDec.text = info.unLock;
            }
            if (this.timeLimitDec != null)
            {
                this.timeLimitDec.text = info.timeLimit;
            }
			this.UpDate();
        }
		this.SetTitleEffect();
    }
    protected override void Tick()
    {
        base.Tick();
		if (this.mCntFreshInfo != null)
		{
			// Frame time in whole milliseconds: at 60 frames per second that is 16 per frame, so
			// the counter passes 500 after 32 frames (512) and the label refreshes about twice a
			// second.
			int timeStamp = (int)(Time.deltaTime * 1000f);
			this.mCntFreshInfo.IncCounter((uint)timeStamp);
			if (this.mCntFreshInfo.counter > 500u)
			{
				this.UpDate();
				this.mCntFreshInfo.Reset(false);
			}
		}
    }

    /// <summary>
    /// 刷新数据（点开界面和tick里调用）
    /// </summary>
    public void UpDate()
    {
		//判断持续时间
		if(timeLimitDec != null && mInfo!=null)
		{
			// A countdown replaces the static text only while duratioon is positive, the title is
			// usable and needTick is set.
			if(mInfo.duratioon>0  && mInfo.CanUse && mInfo.needTick){
				timeLimitDec.text = UIUtility.FormatCounterTime((int)mInfo.duratioon,0);
			}else{
				timeLimitDec.text = mInfo.timeLimit;
			}
		}
    }

	/// <summary>
	/// ----use称号-----
	/// </summary>
	void UsingOnClick()
	{
		if (mInfo != null )
		{
			if(mInfo.CanUse)
			{
				//选称号
				UEC2SCmd.TitleSelect(0,mInfo.id);
			}
			else
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("TITLE_ERRO_HAVE"));
			}
		}
	}

	/// <summary>
	/// ------取消称号------
	/// </summary>
	void UnloadBtnOnClick()
	{
		if (mInfo != null && mInfo.isUsing)
		{
			//取消称号
			UEC2SCmd.TitleSelect(0, 0);
		}
	}

	/// <summary>
	/// -------隐藏-------
	/// </summary>
	void HideBtnOnClick()
	{
		if (mInfo != null && mInfo.isUsing)
		{
			//取消称号
			UEC2SCmd.TitleSelect(0, 0);
		}
	}

	/// <summary>
	/// 更新数据称号图标
	/// </summary>
	private void SetTitleEffect()
	{
		if (this.titleImg != null)
		{
			if(mInfo!=null)
			{
				//有变化
				if(mEffectName!=mInfo.GetEffectPath()){
					//现销毁原来
					DestoryEffect();
					//挂载
					if(!string.IsNullOrEmpty(mInfo.GetEffectPath()) && UEGlobal.AddUIEffect(mInfo.GetEffectPath(), this.titleImg.transform, AddEffectCallBack, null, -1))
					{
						mEffectName = mInfo.GetEffectPath();
					}
				}
			}
			else
			{
				this.DestoryEffect();
			}
		}
	}

	/// <summary>
	/// 销毁特效
	/// </summary>
	void DestoryEffect()
	{
		UEMonoTools.DestroyAllChildren(titleImg.gameObject);
		mEffectName = mInfo != null ? mInfo.GetEffectPath() : null;
		mUIEffect = null;
	}

	/// <summary>
	/// 添加成功回调
	/// </summary>
	void AddEffectCallBack(UIEffect effect)
	{
		mUIEffect = effect;
	}
}
