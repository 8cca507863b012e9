using System;
using System.IO;
using BelraVex;
using UnityEngine;
using YunvaVoice;

/// <summary>
/// The game's voice-chat manager over the Yunva voice SDK: records a clip into the voice folder,
/// uploads it (the url then goes out in a chat line), downloads a clip heard and plays it.
/// </summary>
public class YunvaMan
{
    /// <summary>
    /// Result of an upload or download: the local file, the remote url and whether it worked.
    /// </summary>
    public class ResultData
    {
        public bool isSuccess;
        public string filePath;
        public string url;
    }

    public static YunvaMan _instance = new YunvaMan();

    private VoiceItem mPlaying;

    // folder of the clips recorded and downloaded
    private static string GetVoiceFolder()
    {
        return Path.Combine(Application.persistentDataPath, "voice");
    }

    /// <summary>Signs the role in to the voice service.</summary>
    public void CPLogin(string roleId)
    {
        YunvaVoiceService.Login(roleId);
    }

    /// <summary>
    /// Starts recording; false when the service refuses (a recording runs already), so the caller
    /// does not enter the recording state.
    /// </summary>
    public bool StartAudioRecord(Action<bool, uint, string> recordOver)
    {
        string path = Path.Combine(GetVoiceFolder(), DateTime.Now.Ticks + ".amr");
        if (!YunvaVoiceService.StartRecord(path))
        {
            UELogMan.LogWarning("Voice recording refused", LoggerFile.LF_DEFAULT);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Ends the recording: a given callback gets the clip; without one the clip is discarded.
    /// </summary>
    public void StopAudioRecord(Action<bool, uint, string> recordOver)
    {
        string path;
        uint seconds;
        bool done = YunvaVoiceService.StopRecord(out path, out seconds);
        if (recordOver != null)
        {
            recordOver(done, seconds, path ?? string.Empty);
        }
        else if (done)
        {
            File.Delete(path);
        }
    }

    /// <summary>
    /// End of a recording: a failed one is dropped; a finished one to send shows at once as the
    /// host's line of the main voice button's channel and is uploaded (the upload sends it).
    /// </summary>
    public static void RecordOverCallBack(bool isSuccess, uint duration, string filePath, bool send)
    {
        if (!isSuccess)
        {
            UELogMan.LogWarning("Voice recording failed", LoggerFile.LF_DEFAULT);
            return;
        }
        DlgMainSendVoice voiceDlg = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
        if (!send || voiceDlg == null)
        {
            return;
        }
        UELinkVoice link = UEEditItemBase.CreateItem(UEEditItemType.Voice) as UELinkVoice;
        link.filePath = filePath;
        link.duration = duration;
        link.CreateContent();
        ChatMsg msg = UEChatMan.AddChatMessage(link.GetText(), voiceDlg.GetCurChannel(), UEGlobal.GetHostPlayerID(), UEGlobal.GetHostPlayerName());
        if (msg == null)
        {
            return;
        }
        msg.voiceItem = new VoiceItem(msg);
        msg.voiceItem.filePath = filePath;
        msg.voiceItem.duration = duration;
        msg.voiceItem.state = VoiceItem.VoiceState.UPLOADING;
        _instance.UploadVoice(msg.voiceItem);
    }

    public void UploadVoice(VoiceItem item)
    {
        ResultData data = new ResultData();
        data.filePath = item.filePath;
        data.url = YunvaVoiceService.Upload(item.filePath);
        data.isSuccess = data.url != null;
        item.UploadCallBack(data);
    }

    public void DownloadVoice(VoiceItem item)
    {
        ResultData data = new ResultData();
        data.url = item.url;
        data.filePath = Path.Combine(GetVoiceFolder(), Path.GetFileName(item.url ?? string.Empty));
        data.isSuccess = YunvaVoiceService.Download(item.url, data.filePath);
        item.DownloadCallBack(data);
    }

    public void AddPlayQueue(VoiceItem item)
    {
        PlayVoice(item);
    }

    /// <summary>Plays the clip (the one playing stops); it plays until stopped.</summary>
    public void PlayVoice(VoiceItem item)
    {
        StopPlayVoice();
        if (!YunvaVoiceService.Play(item.filePath))
        {
            UELogMan.LogWarning("Cannot play voice " + item.filePath, LoggerFile.LF_DEFAULT);
            return;
        }
        item.state = VoiceItem.VoiceState.PLAYING;
        mPlaying = item;
    }

    public void StopPlayVoice()
    {
        if (mPlaying != null && mPlaying.state == VoiceItem.VoiceState.PLAYING)
        {
            mPlaying.state = VoiceItem.VoiceState.NORMAL;
        }
        mPlaying = null;
    }
}
