/*
 * Holds a voice-message button that cycles the chat channel on click and records audio on long
 * press. The current channel lives in mCurChat and is chosen from a fixed order of world, team,
 * league, battle and chaos war, skipping channels the chat manager rejects. RefreshChannel shows
 * the matching icon. A long press checks channel-specific conditions and then starts recording
 * through YunvaMan; a release or StopRecording stops it, and only a release on the button passes
 * the completion callback.
 */
using UnityEngine;
public class DlgMainSendVoice : DlgChild
{
	public GameObject _world;
	public GameObject _league;
	public GameObject _team;
	public GameObject Battle;
	public GameObject ChaosWar;
	public DlgButton _button;
	/// <summary>
	/// 当前聊天channel
	/// </summary>
	private UENetDef.ChatChannel mCurChat;
	/// <summary>
	/// Cycle order for ClickCallBack and InitChanelUI; the first entry accepted by the chat manager
	/// becomes the starting channel.
	/// </summary>
	private UENetDef.ChatChannel[] _curChannel = new UENetDef.ChatChannel[]
	{
		               UENetDef.ChatChannel.WORLD,
	                   UENetDef.ChatChannel.TEAM,
	                   UENetDef.ChatChannel.LEAGUE,
	                   UENetDef.ChatChannel.BATTLE,
		               UENetDef.ChatChannel.CHAOS_WAR
	};

	/// <summary>
	/// True only between a successful StartAudioRecord and the matching stop, which blocks a second
	/// start.
	/// </summary>
	private bool _isRecording = false;
	/// <summary>
	/// Set only during InitChanelUI so the initial RefreshChannel shows no channel notice.
	/// </summary>
	private bool _isFirst = false;

	public DlgMainSendVoice()
	{
	}
	public UENetDef.ChatChannel GetCurChannel()
	{
		return mCurChat;
	}

	public override void OnInit()
	{
		base.OnInit();
		if (_button != null)
		{
			_button.SetOnClickCallback(ClickCallBack);
			_button.SetOnLongPressCallback(LongPressCallBack);
			_button.SetOnPressUpCallback(PressUpCallBack);
		}

		InitChanelUI();
	}

	//初始化频道UI
	public void InitChanelUI()
	{
		_isFirst = true;

		UEChatMan pChatMan = UEGlobal.GetChatMan();
		if (pChatMan != null)
		{
            // Stays INVALID when no listed channel is accepted, and then LongPressCallBack does
            // nothing.
            mCurChat = UENetDef.ChatChannel.INVALID;

            if (this._curChannel != null && this._curChannel.Length > 0)
            {
                for (int i = 0; i < this._curChannel.Length; i++)
                {
                    if (pChatMan.CheckChatChannel(this._curChannel[i]))
                    {
                        mCurChat = this._curChannel[i];
                        break;
                    }

                }
            }

			RefreshChannel();
		}

		_isFirst = false;
	}

	public bool IsRecording()
	{
		return _isRecording;
	}
	public void LongPressCallBack()
	{
		if (_isRecording)
		{
			return;
		}

		UEChatMan pChatMan = UEGlobal.GetChatMan();

		if (pChatMan == null)
		{
			return;
		}

		if (mCurChat == UENetDef.ChatChannel.INVALID)
		{
			return;
		}

		// This CanSendWorldMsg(true) check runs whichever channel is selected.
		if (!UEGlobal.GetChatMan().CanSendWorldMsg(true))
		{
			return;
		}

		// The world channel also waits out the send cooldown, and the remaining time fills the
		// message.
		if (GetCurChannel() == UENetDef.ChatChannel.WORLD && pChatMan.GetSendLeftTime() > 0)
		{
			UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("CHAT_TOO_EARLY"), pChatMan.GetSendLeftTime()), DlgTipMan.MessageType.ERROR, false);
			return;
		}

		//跨服
		if (GetCurChannel() == UENetDef.ChatChannel.CROSS)
		{
			if (UEGlobal.GetHostTreasure() != null
				&& UEGlobal.GetChatMan() != null)
			{
				long treasureNum = 0L;
				// The cross-server channel checks that the host can pay the chat cost; a failed
				// check ends the long press without recording.
				if (!UEGlobal.GetHostTreasure().CheckCash(UEGlobal.GetChatMan().GetCrossChatCostCash(), ref treasureNum, false, true))
				{
					return;
				}
			}
		}

		if (GetCurChannel() == UENetDef.ChatChannel.LEAGUE)
		{
			if (UEGlobal.GetHostLeague() == null)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("CHAT_NOT_IN_LEAGUE"), DlgTipMan.MessageType.ERROR, false);
				return;
			}
		}
		else if (GetCurChannel() == UENetDef.ChatChannel.TEAM)
		{
			// Without a host player this check passes, so recording may start.
			if (UEGlobal.GetHostPlayer() != null
				&& UEGlobal.GetHostPlayer().Team == null)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("CHAT_NOT_IN_TEAM"), DlgTipMan.MessageType.ERROR, false);
				return;
			}
		}

		// Recording state is set only if the start call reports success, so a failed start leaves
		// the button free for another try.
		if(YunvaMan._instance.StartAudioRecord(RecrodOverCallBack))
		{
			_isRecording    = true;
		}
	}

	public void PressUpCallBack(bool isOnBtn)
	{
		if (_isRecording)
		{
			// A release on the button passes the completion callback; a release off the button
			// stops with no callback.
			if (isOnBtn)
			{
				YunvaMan._instance.StopAudioRecord(RecrodOverCallBack);
			}
			else
			{
				YunvaMan._instance.StopAudioRecord(null);
			}
			_isRecording = false;
		}
	}

	/// <summary>
	/// 强制停止录音
	/// </summary>
	public void StopRecording()
	{
		if (_isRecording)
		{
			YunvaMan._instance.StopAudioRecord(null);
			_isRecording = false;
		}
	}

	private void RecrodOverCallBack(bool isSuccess, uint duration, string filePath)
	{
		// Forwards the result to YunvaMan's static handler with true as the last argument.
		YunvaMan.RecordOverCallBack(isSuccess, duration, filePath, true);
	}

	/// <summary>
	/// 点击回调
	/// </summary>
	private void ClickCallBack()
	{
		UEChatMan pChatMan = UEGlobal.GetChatMan();

		//反正会停在区域开放的channel上,无效可不做处理
		if (this._curChannel != null && this._curChannel.Length > 0)
		{
			// Picks the next accepted channel after the current one and wraps to the start.
			// Example: current TEAM at index 1, LEAGUE rejected and BATTLE accepted gives BATTLE;
			// if nothing after TEAM is accepted, the wrap checks only WORLD. A current channel not
			// in the list makes the whole list searched, and if nothing is found mCurChat is
			// unchanged.
			int curIndex = -1;
			bool bFind = false;
			for (int i = 0; i < this._curChannel.Length; i++)
			{
				if (this._curChannel[i] == this.mCurChat)
				{
					curIndex = i;
				}

				if (curIndex != -1 && i > curIndex)
				{
					if (pChatMan.CheckChatChannel(this._curChannel[i]))
					{
						this.mCurChat = this._curChannel[i];
						bFind = true;
						break;
					}
				}
			}

			//没有找到，从头开始找

			if (!bFind)
			{
				if (curIndex == -1)
				{
					curIndex = this._curChannel.Length;
				}

				for (int i = 0; i < curIndex; i++)
				{
					if (pChatMan.CheckChatChannel(this._curChannel[i]))
					{
						this.mCurChat = this._curChannel[i];
						bFind = true;
						break;
					}
				}	
			}
		}

		RefreshChannel();
	}

	private void RefreshChannel()
	{
		if (_world != null)
		{
			_world.SetActive(mCurChat == UENetDef.ChatChannel.WORLD);
		}

		if (_league != null)
		{
			_league.SetActive(mCurChat == UENetDef.ChatChannel.LEAGUE);
		}

		if (_team != null)
		{
			_team.SetActive(mCurChat == UENetDef.ChatChannel.TEAM);
		}

		if (Battle != null)
		{
			Battle.SetActive(mCurChat == UENetDef.ChatChannel.BATTLE);
		}

		if (ChaosWar != null)
		{
			ChaosWar.SetActive(mCurChat == UENetDef.ChatChannel.CHAOS_WAR);
		}

		// Notices appear only for world, league and team; battle and chaos war switch silently.
		if (!_isFirst)
		{
			switch(mCurChat)
			{
				case UENetDef.ChatChannel.WORLD:
					UEGlobal.ShowNotify(UEGlobal.GetString("SEND_VOICE_CHANNEL_WORLD"), DlgTipMan.MessageType.ERROR, false);
				break;
				case UENetDef.ChatChannel.LEAGUE:
					UEGlobal.ShowNotify(UEGlobal.GetString("SEND_VOICE_CHANNEL_LEAGUE"), DlgTipMan.MessageType.ERROR, false);
				break;
				case UENetDef.ChatChannel.TEAM:
					UEGlobal.ShowNotify(UEGlobal.GetString("SEND_VOICE_CHANNEL_TEAM"), DlgTipMan.MessageType.ERROR, false);
				break;
			}
		}
	}

	/// <summary>
	/// 切换到组队频道
	/// </summary>
	public void SwitchToTeam()
	{
		// Sets the team channel without asking the chat manager, and the refresh shows the team
		// notice.
		mCurChat = UENetDef.ChatChannel.TEAM;
		RefreshChannel();
	}
}
