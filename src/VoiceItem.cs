/*
 * Tracks one chat message's voice clip: its local file path, server url, duration and a state that
 * drives the UI. The upload and download callbacks set that state. A successful upload builds a
 * voice-link text and sends it through the chat manager, either privately or on the owner's
 * channel. A successful download queues the clip for playback. A click chooses between download,
 * play, stop or re-upload according to the current state.
 */
using BelraVex;
using UnityEngine;
/// <summary>
/// 语音item
/// </summary>
public class VoiceItem
{
    public string filePath;
    public string url;
    public uint duration;
    public VoiceState state;
    /// <summary>
    /// Unlike the download and upload counters, this one gets no period here.
    /// </summary>
    public UECounter playCnt = new UECounter();
    public UECounter downloadCnt = new UECounter();
    public UECounter uploadCnt = new UECounter();
    private ChatMsg owner;
    public VoiceItem(ChatMsg parent)
    {
        owner = parent;
        // 30 * 1000 = 30000, so the period is counted in milliseconds.
        downloadCnt.period = 30 * 1000;//30秒没收到回调视为失败
        uploadCnt.period = 30 * 1000;
    }
    /// <summary>
    /// 获取语音所属的聊天内容
    /// </summary>
    /// <returns>聊天内容</returns>
    public ChatMsg GetOwner()
    {
        return owner;
    }

    public void UploadCallBack(YunvaMan.ResultData data)
    {
        if (data.isSuccess)
        {
            url = data.url;
            UESpecialLogMan.LogError("UEChatMan.UploadCallBack url=" + data.url);
            state = VoiceItem.VoiceState.NORMAL;
            if (owner != null)
            {
                // If the created item is not a UELinkVoice, nothing is sent, although the state
                // has already been set to NORMAL.
                UELinkVoice link = UEEditItemBase.CreateItem(UEEditItemType.Voice) as UELinkVoice;
                if (link != null)
                {
                    UELogMan.LogMsg("yunva upload callback, url = " + url);
                    link.filePath = url;
                    link.duration = duration;
                    link.CreateContent();
                    string str = link.GetText();

                    UEChatMan chatMan = UEGlobal.GetChatMan();
                    if (chatMan != null)
                    {
                        // A friend conversation is sent as a private message to the owner's
                        // playerID; anything else goes back out on the owner's channel.
                        if (chatMan.IsFriendMsg(owner.playerID, owner))
                        {
                            chatMan.SendPrivateMsg(str, owner.playerID);
                        }
                        else
                        {
                            chatMan.SendMsg(str, owner.channel);
                        }
                    }
                }
            }
        }
        else
        {
            // UPLOAD_FAIL lets a later click retry the upload.
            state = VoiceItem.VoiceState.UPLOAD_FAIL;
        }
    }


    public void DownloadCallBack(YunvaMan.ResultData data)
    {
        UELogMan.LogError("down load call back , issuccess "+ data.isSuccess + " url "+data.url + " file path "+data.filePath);
        if (data.isSuccess)
        {
            state = VoiceItem.VoiceState.NORMAL;
            filePath = data.filePath;
            // A successful download starts playback right away by queueing this item.
            YunvaMan._instance.AddPlayQueue(this);
        }
        else
        {
            state = VoiceItem.VoiceState.DOWNLOAD_FAIL;
        }
    }

    public void HandleClickVoiceItem()
    {
        switch (state)
        {
            // A failed download, a new message or a past friend chat all start a download on
            // click.
            case VoiceState.DOWNLOAD_FAIL:
            case VoiceState.NEW_MSG:
            case VoiceState.LAST_FRIEND_CHAT:
                 YunvaMan._instance.DownloadVoice(this);
                break;
            case VoiceState.NORMAL:
                YunvaMan._instance.PlayVoice(this);
                break;
            case VoiceState.PLAYING:
                // The state is set back to NORMAL here directly.
                YunvaMan._instance.StopPlayVoice();
                state = VoiceItem.VoiceState.NORMAL;
                break;
            case VoiceState.UPLOAD_FAIL:
                YunvaMan._instance.UploadVoice(this);
                break;
        }
        // The log runs after the switch, so in the PLAYING case it shows NORMAL.
        UELogMan.LogError("click audio cell! state = " + state);
    }

    /// <summary>
    /// NONE, PRE_UPLOADING, UPLOADING and DOWNLOADING have no case in HandleClickVoiceItem, so
    /// clicks in those states do nothing.
    /// </summary>
    public enum VoiceState
    {
        NONE = 0,
        NORMAL, //正常
        PRE_UPLOADING,
        UPLOADING, //正在上传
        UPLOAD_FAIL, //上传失败
        DOWNLOADING,  //正在下载
        DOWNLOAD_FAIL, //下载失败
        PLAYING, //正在播放
        NEW_MSG, //新消息 
        LAST_FRIEND_CHAT, //好友私聊
    }
}
