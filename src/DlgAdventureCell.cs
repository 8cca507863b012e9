/*
 * Shows one adventure achievement row for one difficulty: Normal reads the simple_id and
 * simple_award fields, Gold reads the hard_id and hard_award fields. DlgAdventureLevel calls Init
 * with the row index, the record, a claim callback and the rank. RefreshData first clears every
 * state through ResetContent. It then asks the host task manager whether the task is complete,
 * which picks finished visuals (white or gold frame) or unfinished visuals (gray frame). It also
 * fills the texts, shows the claim button when the award is claimable and builds the star grid.
 * The sub-target list is rebuilt through OnCreateSubTarget when the row is extended, and every
 * time the counter passes 500 while IsFolding is false.
 */
using System;
using UnityEngine;

public class DlgAdventureCell : DlgFoldingScrollCell
{
    //和资源表状态对应
    public UILabel					_titlelabelGray;                    //成就名字
    public UILabel					_titlelabelWhite;
    public UILabel					_titlelabelGold;
    public UILabel[]                _awardDes;                          //成就描述
    public UILabel					_awardFp;                           //成就奖励武魂

    public UITexture				_bgSprite;                          //成就背景图片


    public DlgGridView              _starView;                          //星星

    public DlgButton				_getAwardBtn;                       //领取按钮，有按钮就表示可以领取

    public DlgScrollView			_subTargetScrollView;               //子成就

    public GameObject				_upgradeNoticeObj;                  //未完成且不可领取时显示

    public GameObject				_unfinishedObj;                     //未完成状态Object

    public GameObject				_finishedObj;                       //完成状态Object

    public GameObject				_grayFrame;                         //未完成成就框

    public GameObject				_whiteFrame;                        //完成白色成就框

    public GameObject				_goldFrame;                         //完成金色成就框

    public GameObject               _finishedLabel;                     //完成文字

    public GameObject               _starEffectNode;                    //星星节点
	
    public string					_whiteCellFinishEffectPath;         //白色二级完成成就特效路径

    public string					_goldCellFinishEffectPath;          //金色二级完成成就特效路径

    public string					_normalStar;                        //正常星星

    public string					_goldStar;                          //金色星星

    public string					_grayStar;                          //灰色星星

    public Color					_unfinishedPrizeClr;                //未完成奖励颜色

    public Color					_finishedPrizeClr;                  //完成奖励颜色

    /// <summary>
    /// Assigned as the counter's period in Init; Tick compares the counter against its own
    /// threshold of 500.
    /// </summary>
    public const uint               FRESH_DELTA_TIME = 2000;            //刷新时间

    private UIDataAdventure         _data;                              //数据

    private Action<uint>            _upgradeCallBack;                   //领取按钮回调

    /// <summary>
    /// Decides which id, description and award fields every method reads, so changing it without
    /// calling RefreshData leaves the row showing the other rank.
    /// </summary>
    private DlgAdventureLevel.AdventureStarRank _starRank;              //难度

    /// <summary>
    /// Set only by RefreshData and cleared by ResetContent; OnCreateStar reads it, so star colours
    /// follow the last refresh.
    /// </summary>
    private bool                     _alreadyHaveAward = false;          //是否已领取奖励

    /// <summary>
    /// Accumulates elapsed milliseconds in Tick; it stays null until Init runs, so Tick does
    /// nothing before then.
    /// </summary>
    private UECounter                mCntFreshInfo = null;              //刷新定时器

    /// <summary>
    /// _data and _starRank must be stored before RefreshData, which returns early on null data;
    /// every call replaces the counter with a new one.
    /// </summary>
    public void Init(int index, UIDataAdventure data, Action<uint> upgradeCallBack, 
                     DlgAdventureLevel.AdventureStarRank starRank)
    {
        _data                                                         = data;
        _starRank                                                     = starRank;

        _upgradeCallBack                                              = upgradeCallBack;

        // Index also sets the star count in RefreshData (Index + 1).
        Index                                                         = index;

        mCntFreshInfo                                                 = new UECounter();
        mCntFreshInfo.period                                          = FRESH_DELTA_TIME;
        mCntFreshInfo.Reset(false);

        RefreshData();
    }

    /// <summary>
    /// Re-enabling the object redraws the row; before Init, _data is null and RefreshData returns
    /// at once.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        RefreshData();
    }

    public override void OnExtend(bool isExtend)
    {
        base.OnExtend(isExtend);

        // Only extending rebuilds sub-targets; folding leaves the list as it was.
        if (isExtend)
        {
            RefreshTargetView();                                         //每次展开重新刷新当前子目标状态
        }
    }

    /// <summary>
    /// Picks the task id for the current rank, looks up its template and rebuilds the sub-target
    /// view with one cell per task target.
    /// </summary>
    private void RefreshTargetView()
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
            return;

        uint taskId = 0;
        switch (_starRank)
        {
            case DlgAdventureLevel.AdventureStarRank.Normal:
                taskId = (uint)_data.simple_id;
                break;
            case DlgAdventureLevel.AdventureStarRank.Gold:
                taskId = (uint)_data.hard_id;
                break;
        }

        UETaskDef.UETask task = taskMan.GetTaskTempByID(taskId);
        // Without a template the previous sub-target rows stay as they were.
        if (task != null && _subTargetScrollView != null)              //更新子目标显示
        {
            _subTargetScrollView.Init(task.taskTargets.Count, OnCreateSubTarget);
            _subTargetScrollView.UpdateView();
        }
    }

    protected override void Tick()
    {
        base.Tick();

        if (!IsFolding && mCntFreshInfo != null)
        {
            // Time.deltaTime is in seconds, so 0.016 s becomes 16 ms; the int cast drops
            // fractions.
            int deltaTime = (int)(Time.deltaTime * 1000.0f);
            mCntFreshInfo.IncCounter((uint)deltaTime);
            // At 16 ms a frame the counter reaches 512 after 32 frames, which triggers one rebuild
            // and a reset.
            if (mCntFreshInfo.counter > 500)
            {
                RefreshTargetView();
                mCntFreshInfo.Reset(false);
            }
        }
    }

    /// <summary>
    /// 刷新单个成就
    /// </summary>
    public void RefreshData()
    {
        // Does nothing until Init has supplied a record.
        if (_data == null) return;

        // Hides every frame, state object and the button, and blanks the texts, so only the state
        // chosen below is visible; without it a reused cell would keep the previous state.
        ResetContent();                                                   //刷新前重置不应该出现的状态

        if (_getAwardBtn != null)
        {
            // The callback is registered again on every refresh.
            _getAwardBtn.SetOnClickCallback(GetAward);
        }

        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();

        // If either manager is missing, the row stays in its reset state: empty labels, background
        // alpha 0 and all frames hidden.
        if (taskMan != null && hostTaskMan != null)
        {
            // Setting alpha to 1 undoes the alpha 0 that ResetContent set.
            _bgSprite.mainTexture = UIUtility.LoadDungeonSprite(_data.bg_name);
            _bgSprite.alpha = 1f;
            uint argTaskID = 0;
            switch (_starRank)
            {
                case DlgAdventureLevel.AdventureStarRank.Normal:
                    argTaskID = (uint)_data.simple_id;
                    // Descriptions 1 to 3 go to labels 0 to 2 only when the text is non-empty and
                    // the label exists; any other label keeps the empty text from ResetContent.
                    if (!string.IsNullOrEmpty(_data.simple_award_des1) && _awardDes != null && _awardDes.Length > 0)
                    {
                        _awardDes[0].text = _data.simple_award_des1;
                    }

                    if (!string.IsNullOrEmpty(_data.simple_award_des2) && _awardDes != null && _awardDes.Length > 1)
                    {
                        _awardDes[1].text = _data.simple_award_des2;
                    }

                    if (!string.IsNullOrEmpty(_data.simple_award_des3) && _awardDes != null && _awardDes.Length > 2)
                    {
                        _awardDes[2].text = _data.simple_award_des3;
                    }

                    if (_awardFp != null)
                    {
                        _awardFp.text = _data.simple_award_fp.ToString();
                    }

                    break;
                case DlgAdventureLevel.AdventureStarRank.Gold:
                    argTaskID = (uint)_data.hard_id;
                    if (!string.IsNullOrEmpty(_data.hard_award_des1) && _awardDes != null && _awardDes.Length > 0)
                    {
                        _awardDes[0].text = _data.hard_award_des1;
                    }

                    if (!string.IsNullOrEmpty(_data.hard_award_des2) && _awardDes != null && _awardDes.Length > 1)
                    {
                        _awardDes[1].text = _data.hard_award_des2;
                    }

                    if (!string.IsNullOrEmpty(_data.hard_award_des3) && _awardDes != null && _awardDes.Length > 2)
                    {
                        _awardDes[2].text = _data.hard_award_des3;
                    }

                    if (_awardFp != null)
                    {
                        _awardFp.text = _data.hard_award_fp.ToString();
                    }

                    break;
            }

            // A completed task counts as an already claimed award and drives the frame, colours,
            // background and stars.
            _alreadyHaveAward = hostTaskMan.IsTaskComplete(argTaskID, 1);

            if (_alreadyHaveAward)                                                //已经领取奖励，对应白色成就已完成和金色成就已完成
            {
                if (_finishedObj != null)
                {
                    _finishedObj.SetActive(true);
                }

                // The frame colour follows the rank: white for Normal, gold for Gold.
                switch (_starRank)
                {
                    case DlgAdventureLevel.AdventureStarRank.Normal:
                        if (_whiteFrame != null)
                        {
                            _whiteFrame.SetActive(true);
                        }
                        break;
                    case DlgAdventureLevel.AdventureStarRank.Gold:
                        if (_goldFrame != null)
                        {
                            _goldFrame.SetActive(true);
                        }
                        break;
                }

                if (_awardDes != null)
                {
                    // Every entry of _awardDes is used without a null check.
                    for (int i = 0; i < _awardDes.Length; i++)
                    {
                        _awardDes[i].color = _finishedPrizeClr;
                    }
                }

                if (_bgSprite != null)
                {
                    _bgSprite.SetGray(false);
                }

                if (_finishedLabel != null)
                {
                    _finishedLabel.SetActive(true);
                }
            }
            else                                                                 //未完成成就处理，对应灰色框成就
            {
                // An unfinished row gets a gray frame, a grayed background and the unfinished
                // prize colour.
                if (_unfinishedObj != null)
                {
                    _unfinishedObj.SetActive(true);
                }

                if (_awardDes != null)
                {
                    for (int i = 0; i < _awardDes.Length; i++)
                    {
                        _awardDes[i].color = _unfinishedPrizeClr;
                    }
                }

                if (_bgSprite != null)
                {
                    _bgSprite.SetGray(true);
                }

                if (_grayFrame != null)
                {
                    _grayFrame.SetActive(true);
                }
            }

            // The title and sub-targets below are only filled when the task template exists.
            UETaskDef.UETask task = taskMan.GetTaskTempByID(argTaskID);
            UETaskDef.ActiveTask activeTask = hostTaskMan.GetActiveTaskByID(argTaskID);
            if (task != null)
            {
                if (_titlelabelGray != null)
                {
                    // All three title labels get the same name.
                    _titlelabelGray.text = _data.name;
                }

                if (_titlelabelWhite != null)
                {
                    _titlelabelWhite.text = _data.name;
                }

                if (_titlelabelGold != null)
                {
                    _titlelabelGold.text = _data.name;
                }

                // Builds sub-targets here only while IsFolding is true; otherwise OnExtend and
                // Tick rebuild them through RefreshTargetView.
                if (_subTargetScrollView != null && IsFolding)
                {
                    _subTargetScrollView.Init(task.taskTargets.Count, OnCreateSubTarget);
                    _subTargetScrollView.UpdateView();
                }
            }

            // A claimable award shows the button. An unclaimable one shows the notice only when
            // the task is not complete, so a completed row shows neither.
            bool canGetAward = hostTaskMan.CanGetTaskAward(argTaskID);
            if (canGetAward)                                                    //可以领取的处理，对应黄色感叹号
            {
                if (_getAwardBtn != null)
                {
                    _getAwardBtn.Show();
                }
            }
            else                                                                //不可领取的处理
            {
                if (!_alreadyHaveAward && _upgradeNoticeObj != null)
                {
                    _upgradeNoticeObj.SetActive(true);
                }
            }

            if (_starView != null)
            {
                // Row index 2 gives 3 stars; OnCreateStar picks the sprite for each star.
                _starView.Init(Index + 1, OnCreateStar);
                _starView.UpdateView();
            }
        }
    }

    /// <summary>
    /// 播放成就完成特效
    /// </summary>
	public void PlayFinishTween(uint taskID)
    {
        // The white effect plays only when taskID equals simple_id; any other id gets the gold
        // effect, and _starEffectNode must be assigned.
        if (_data == null) return;

        bool isWhite = _data.simple_id == (int)taskID;
        if (isWhite)                                                          //白色成就
        {
            UEGlobal.AddUIEffect(_whiteCellFinishEffectPath, _starEffectNode.transform);
        }
        else
        {
            UEGlobal.AddUIEffect(_goldCellFinishEffectPath, _starEffectNode.transform);
        }
	}

    private void GetAward()
    {
        if (_upgradeCallBack != null)
        {
            // Sends the current rank's task id to the callback; DlgAdventureLevel forwards it as a
            // task notify.
            _upgradeCallBack((uint)(_starRank == DlgAdventureLevel.AdventureStarRank.Normal ? _data.simple_id : _data.hard_id));
        }
    }

    /// <summary>
    /// Looks up the template again for each cell and skips indices beyond the target count, then
    /// hands the target index and task id to the target cell.
    /// </summary>
    private void OnCreateSubTarget(DlgGridCell cell, int index)
    {
        if (_data == null) return;

        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null) return;

        UETaskDef.UETask task = 
            taskMan.GetTaskTempByID((uint)(_starRank == DlgAdventureLevel.AdventureStarRank.Normal ? _data.simple_id : _data.hard_id));
        if (task == null) return;

        if (index >= task.taskTargets.Count) return;

        DlgAdventureTargetCell targetCell = cell.GetComponent<DlgAdventureTargetCell>();
        if (targetCell != null)
        {
            targetCell.Init(index, task.taskId);
        }
    }

    /// <summary>
    /// All stars in a row share one sprite: gray while unclaimed, otherwise normal or gold by rank.
    /// </summary>
    private void OnCreateStar(DlgGridCell cell, int index)
    {
        if (cell != null)
        {
            UISprite starSprite = cell.GetComponentInChildren<UISprite>();
            if (starSprite != null)
            {
                if (!_alreadyHaveAward)
                {
                    UEUITools.SetSpriteName(starSprite, _grayStar, UEUITools.SpriteSetType.None);
                }
                else
                {
                    switch (_starRank)
                    {
                        case DlgAdventureLevel.AdventureStarRank.Normal:
                            UEUITools.SetSpriteName(starSprite, _normalStar, UEUITools.SpriteSetType.None);
                            break;
                        case DlgAdventureLevel.AdventureStarRank.Gold:
                            UEUITools.SetSpriteName(starSprite, _goldStar, UEUITools.SpriteSetType.None);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaves _awardFp, the description colours, the stars and the sub-targets untouched;
    /// RefreshData rewrites them only when both task managers exist.
    /// </summary>
    void ResetContent()
    {
        if (_upgradeNoticeObj != null)
        {
            _upgradeNoticeObj.SetActive(false);
        }

        if (_titlelabelGray != null)
        {
            _titlelabelGray.text    = string.Empty;
        }

        if (_titlelabelWhite != null)
        {
            _titlelabelWhite.text   = string.Empty;
        }

        if (_titlelabelGold != null)
        {
            _titlelabelGold.text    = string.Empty;
        }

        if(_awardDes != null && _awardDes.Length >0)
        {
            for(int i = 0;  i < _awardDes.Length; i++)
            {
                _awardDes[i].text = string.Empty;
            }
        }

        if (_bgSprite != null)
        {
            _bgSprite.alpha = 0;
        }

        if (_grayFrame != null)
        {
            _grayFrame.SetActive(false);
        }

        if (_whiteFrame != null)
        {
            _whiteFrame.SetActive(false);
        }

        if (_goldFrame != null)
        {
            _goldFrame.SetActive(false);
        }

        if (_finishedObj != null)
        {
            _finishedObj.SetActive(false);
        }

        if (_unfinishedObj != null)
        {
            _unfinishedObj.SetActive(false);
        }

        if (_finishedLabel != null)
        {
            _finishedLabel.SetActive(false);
        }

        if (_getAwardBtn != null)
        {
            _getAwardBtn.Hide();
        }

        // Cleared so that stars drawn after an early return show as unclaimed.
        _alreadyHaveAward           = false;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops the callback so the row no longer points back at its panel.
        _upgradeCallBack            = null;
    }
}
