/*
 * Steps through preview announcements that are grouped into layers. InitData receives the layers
 * and resets to the first item of the first layer, and RefreshUI draws the current item. The
 * previous and next buttons move within a layer. The next-layer button saves the "not today" check
 * box for the layer being left, moves on, and closes the panel after the last layer. On close,
 * every item of each layer marked "not today" is passed to the config manager, which then saves.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgPreviewPush : DlgPanel
{
    public DlgButton NextLayerBtn;
    public DlgButton LinkBtn;
    public DlgCheckBox CheckBox;
    public DlgButton PreBtn;
    public DlgButton NextBtn;
    
    public UILabel TitleLabel;
    public UITexture BgTex;
    public UILabel TimeLabel;
    public UILabel CountdonwLabel;
    public UILabel DescLabel;

    // 所有要显示的数据
    List<List<UIDataPreviewPush>> mDataLayerLst = new List<List<UIDataPreviewPush>>();

    // 每一层是否今天不在显示
    List<bool> mIsNotShowToday = new List<bool>();

    // 当前层的数据列表
    List<UIDataPreviewPush> mDataLst = null;

    // 当前索引
    private int mCurIndex = 0;

    // 当前层次
    private int mCurLayer = 0;

    // 预告推送管理器
    private UEPreviewPush mPreviewPushMan = null;

    /// <summary>
    /// Used both as each layer's starting flag and as the check box reset value, so every layer
    /// starts unchecked.
    /// </summary>
    private const bool mDefaultNotShowToday = false;

    public override void OnInit()
    {
        base.OnInit();

        mPreviewPushMan = UEGlobal.GetPreviewPush();

        if (LinkBtn != null)
        {
            LinkBtn.SetOnClickCallback(OnLinkBtnClick);
        }

        if (PreBtn != null)
        {
            PreBtn.SetOnClickCallback(OnPreBtnClick);
        }

        if (NextBtn != null)
        {
            NextBtn.SetOnClickCallback(OnNextBtnClick);
        }

        if (NextLayerBtn != null)
        {
            NextLayerBtn.SetOnClickCallback(OnNextLayerBtnClick);
        }
    }

    void OnLinkBtnClick()
    {
        // The link only fires for an in-range item with a positive linkOperateId.
        if (mDataLst != null && mCurIndex >= 0 && mCurIndex < mDataLst.Count)
        {
            UELinkOperateMan linkMan = UEGlobal.GetLinkOperateMan();
            int linkId = mDataLst[mCurIndex].linkOperateId;
            if (linkId > 0 && linkMan != null)
            {
                linkMan.LinkOperate(linkId);
            }
        }
    }

    public void InitData(List< List<UIDataPreviewPush> > lst)
    {
        // A null or empty list leaves the earlier layers and position as they were.
        if (lst == null || lst.Count == 0)
        {
            return;
        }

        // 初始化数据
        mDataLayerLst = lst;

        // 设置每层是否不在今天提示
        if (mIsNotShowToday != null)
        {
            mIsNotShowToday.Clear();
            if (mDataLayerLst != null)
            {
                // Adds one flag per layer, all false, so the flag list lines up with mDataLayerLst
                // by index.
                for (int i = 0; i < mDataLayerLst.Count; ++i)
                {
                    mIsNotShowToday.Add(mDefaultNotShowToday);
                }
            }
        }

        // 复选框勾选重置
        if (CheckBox != null)
        {
            CheckBox.SetChecked(mDefaultNotShowToday);
        }

        mCurLayer = 0;

        mCurIndex = 0;
        mDataLst = mDataLayerLst[mCurLayer];

        RefreshUI();
    }

    void OnPreBtnClick()
    {
        if (mCurIndex <= 0)
        {
            return;
        }

        mCurIndex = mCurIndex - 1;
        RefreshUI();
    }

    void OnNextBtnClick()
    {
        if (mDataLst == null || mCurIndex >= mDataLst.Count - 1)
        {
            return;
        }

        mCurIndex = mCurIndex + 1;
        RefreshUI();
    }

    void OnNextLayerBtnClick()
    {
        // The check box state is copied into the flags only here, when this button leaves a layer.
        if (mIsNotShowToday != null && mCurLayer < mIsNotShowToday.Count && CheckBox != null)
        {
            mIsNotShowToday[mCurLayer] = CheckBox.IsChecked();
        }

        mCurLayer++;
        // Past the last layer the panel closes; for example, with two layers the second click
        // moves mCurLayer to 2 and closes.
        if ( mDataLayerLst == null || mCurLayer >= mDataLayerLst.Count || mCurLayer < 0)
        {
            Close();
            return;
        }

        mCurIndex = 0;
        mDataLst = mDataLayerLst[mCurLayer];

        // 复选框勾选重置
        if (CheckBox != null)
        {
            CheckBox.SetChecked(mDefaultNotShowToday, false);
        }

        RefreshUI();
    }

    void RefreshUI()
    {
        // An out-of-range index returns without touching any widget.
        if (mDataLst == null || mCurIndex >= mDataLst.Count || mCurIndex < 0)
        {
            return;
        }

        UIDataPreviewPush data = mDataLst[mCurIndex];


        // 控制按钮
        if (PreBtn != null)
        {
            // With three items, index 0 hides the previous button and index 2 hides the next
            // button.
            PreBtn.Show(mCurIndex > 0);
        }

        if (NextBtn != null)
        {
            NextBtn.Show(mCurIndex < (mDataLst.Count - 1));
        }

        // 刷新数据
        if (TitleLabel != null)
        {
            TitleLabel.text = data.title;
        }

        if (TimeLabel != null)
        {
            if (data.isShowTime)
            {
                TimeLabel.text = data.timeDesc;
            }
            else
            {
                TimeLabel.text = string.Empty;
            }
        }

        if (CountdonwLabel != null)
        {
            if (data.isShowCountdown)
            {
                // 显示倒计时
                if (mPreviewPushMan != null)
                {
                    System.DateTime servStopTime, servStartTime;
                    mPreviewPushMan.GetTime(data, out servStartTime, out servStopTime);
                    System.DateTime servCur = UETimeUtil.GetServLocalTime(false);
                    System.TimeSpan span    = servStopTime - servCur;
                    // The int cast truncates TotalDays toward zero, so 2.7 days left shows as 2.
                    // That number is the first format argument of countdownDesc.
                    CountdonwLabel.text     = string.Format(data.countdownDesc, (int)span.TotalDays);
                }
            }
            else
            {
                CountdonwLabel.text = string.Empty;
            }
        }

        if (DescLabel != null)
        {
            DescLabel.text = data.desc;
        }

        // Requests the background texture by path; the TextureLoaded callback applies it.
        UEGlobal.GetUIAsset(data.bgPath, TextureLoaded);
    }

    void TextureLoaded( string str, object obj )
    {
        if (obj == null)
        {
            return;
        }

        if (BgTex != null)
        {
            // A loaded object that is not a Texture becomes null through the as cast.
            BgTex.mainTexture = obj as Texture;
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        // Nothing is saved if InitData never chose a layer.
        if (mDataLst == null)
        {
            return;
        }

        // 若选择了今天不再提示
        if (mDataLst == null || mDataLst.Count == 0 || (mIsNotShowToday == null && mDataLayerLst != null))
        {
            return;
        }

        UEConfig configMan = UEGlobal.GetConfig();
        if (configMan != null)
        {
            for (int i = 0; i < mDataLayerLst.Count; ++i)
            {
                // Layers beyond the flag list are skipped. For each flagged layer, every item id
                // goes to ApplyPreviewPushInfo, and one save follows the loop.
                if (i < mIsNotShowToday.Count)
                {
                    if (mIsNotShowToday[i])
                    {
                        for (int j = 0; j < mDataLayerLst[i].Count; ++j)
                        {
                            configMan.ApplyPreviewPushInfo(mDataLayerLst[i][j].id);
                        }
                    }
                }
            }

            configMan.SaveGameConfigs();
        }
    }
}
