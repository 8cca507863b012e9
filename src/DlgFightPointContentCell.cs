/*
 * Renders one fight-power task row in one of three states. Init accepts the row only when both the
 * detail and its config are present, wires the more-info button and calls RefreshData. RefreshData
 * first hides everything through ResetUI, then turns on the frames, buttons and progress text that
 * the task state calls for. The more-info button leads to NeedMoreInfo, which checks the host
 * player's level against the config before running the configured link operation.
 */
using UnityEngine;
using System;


public class DlgFightPointContentCell : DlgScrollCell
{
    // task name
    public UILabel _taskName;
    // task desc
    public UILabel _taskDes;
    // task progress
    public UILabel _progressLabel;
    // navigate button
    public DlgButton _moreInfoBtn;
    // get price button
    public GameObject _finishedBtn;

    // frame bg
    public GameObject _normalFrame;
    public GameObject _finishedFrame;

    // fight task detail data
    DlgFightPoint.FightPointDetailParam _data;
    UIDataFightPointConf _conf;
    // get award button click
    System.Action<uint> _getAwardBtnCallBack;

    public void Init(int index,
        DlgFightPoint.FightPointDetailParam data,
        System.Action<uint> getAwardBtnCallBack)
    {
        // Data without a config is ignored entirely, so the cell keeps whatever it showed before.
        if (data != null && data.fightPointConf != null)
        {
            Index = index;
            _data = data;
            _conf = _data.fightPointConf;
            _getAwardBtnCallBack = getAwardBtnCallBack;
            if (_moreInfoBtn != null)
            {
                _moreInfoBtn.SetOnClickCallback(NeedMoreInfo);
            }
            RefreshData();
        }
    }

    void RefreshData()
    {
        // Hiding every frame and button first means each state branch only switches on what it
        // needs. A state not listed leaves the row blank apart from title and description.
        ResetUI();

        if (_data == null || _conf == null) { return; }

        if (_taskName != null)
        {
            _taskName.text = _conf.title;
        }
        if (_taskDes != null)
        {
            _taskDes.text = _conf.desc;
        }

        switch (_data.taskState)
        {
            case DlgFightPoint.FightPointTaskState.NORMAL:
                if (_normalFrame != null)
                {
                    _normalFrame.SetActive(true);
                }

                // check the link oper exist
                UELinkOperateConfig linkConfig = UEGlobal.GetXmlConfigMan().GetConfig<UELinkOperateConfig>(UEXmlConfigMan.ConfigType.LinkOperate);
                if (linkConfig != null && linkConfig.GetLinkInfoById(_conf.link_Num) != null)
                {
                    _moreInfoBtn.Show();
                }


                if (_finishedFrame != null)
                {
                    _finishedFrame.SetActive(false);
                }

                // Uses Unity Object's bool conversion, which is false for both null and destroyed
                // objects.
                if (_finishedBtn)
                {
                    _finishedBtn.SetActive(false);
                }


                // With a zero max score the progress label stays empty from ResetUI; otherwise
                // GetProgressText shows the current score against the max.
                if (_data._maxScore > 0)
                {
                    _progressLabel.text = UIUtility.GetProgressText(_data._curScore, _data._maxScore);
                }

                break;
            case DlgFightPoint.FightPointTaskState.FINISHED:
                if (_normalFrame != null)
                {
                    _normalFrame.SetActive(false);
                }
                if (_moreInfoBtn != null)
                {
                    _moreInfoBtn.Hide();
                }
                if (_finishedFrame != null)
                {
                    _finishedFrame.SetActive(true);
                }
                if (_finishedBtn)
                {
                    _finishedBtn.SetActive(true);
                }


                if (_data._maxScore > 0)
                {
                    // A finished task always shows full progress, max over max, whatever the
                    // stored current score is.
                    _progressLabel.text = UIUtility.GetProgressText(_data._maxScore, _data._maxScore);
                }

                break;
            // Same as NORMAL, except the progress text stays empty even when a max score exists.
            case DlgFightPoint.FightPointTaskState.NOTASK:
                if (_normalFrame != null)
                {
                    _normalFrame.SetActive(true);
                }

                // check the link oper exist
                UELinkOperateConfig tmpLinkConfig = UEGlobal.GetXmlConfigMan().GetConfig<UELinkOperateConfig>(UEXmlConfigMan.ConfigType.LinkOperate);
                if (tmpLinkConfig != null && tmpLinkConfig.GetLinkInfoById(_conf.link_Num) != null)
                {
                    _moreInfoBtn.Show();
                }


                if (_finishedFrame != null)
                {
                    _finishedFrame.SetActive(false);
                }

                if (_finishedBtn)
                {
                    _finishedBtn.SetActive(false);
                }

                if (_data._maxScore > 0)
                {
                    _progressLabel.text = string.Empty;
                }

                break;
        }
    }

    void ResetUI()
    {
        if (_progressLabel != null)
        {
            _progressLabel.text = string.Empty;
        }
        if (_taskName != null)
        {
            _taskName.text = _conf.title;
        }
        if (_taskDes != null)
        {
            _taskDes.text = _conf.desc;
        }
        if (_normalFrame != null)
        {
            _normalFrame.SetActive(false);
        }
        if (_moreInfoBtn != null)
        {
            _moreInfoBtn.Hide();
        }
        if (_finishedFrame != null)
        {
            _finishedFrame.SetActive(false);
        }
        if (_finishedBtn)
        {
            _finishedBtn.SetActive(false);
        }
    }

    void NeedMoreInfo()
    {
        if (_conf != null)
        {
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            if (hostPlayer == null)
            {
                return;
            }
            // Below the configured level, the task's own error text is shown as an error notice
            // and no link runs, e.g. player level 20 against lv_Num 25.
            if (hostPlayer.Level < _conf.lv_Num)
            {
                UEGlobal.ShowNotify(_conf.taskErroDes, DlgTipMan.MessageType.ERROR);
                return;
            }

            UELinkOperateMan linkOperateMan = UEGlobal.GetLinkOperateMan();
            if (linkOperateMan != null)
            {
                // Runs the configured link operation with an empty extra argument.
                linkOperateMan.LinkOperate(_conf.link_Num, string.Empty);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Drops the data, config and callback so the destroyed cell holds no references to them.
        _data = null;
        _conf = null;
        _getAwardBtnCallBack = null;
    }
}
