using System;
using BelraVex;

/// <summary>
/// The game's voice-chat manager over the Yunva voice SDK. The SDK is not part of this build, so
/// voice is unavailable: recording is refused, and uploads and downloads are answered as failed
/// through the item callbacks the chat code registers.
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

    /// <summary>
    /// Signs the role in to the voice service; without the SDK this only logs.
    /// </summary>
    public void CPLogin(string roleId)
    {
        UELogMan.LogWarning("Voice service unavailable, no voice login for role " + roleId, LoggerFile.LF_DEFAULT);
    }

    /// <summary>
    /// Returns false: nothing can record, so the caller does not enter the recording state.
    /// </summary>
    public bool StartAudioRecord(Action<bool, uint, string> recordOver)
    {
        UELogMan.LogWarning("Voice service unavailable, recording refused", LoggerFile.LF_DEFAULT);
        return false;
    }

    /// <summary>
    /// Nothing was recorded, so a given callback hears that the recording failed.
    /// </summary>
    public void StopAudioRecord(Action<bool, uint, string> recordOver)
    {
        if (recordOver != null)
        {
            recordOver(false, 0, string.Empty);
        }
    }

    /// <summary>
    /// End of a recording: a failed one is dropped; a finished one would be uploaded, which the
    /// missing service cannot do.
    /// </summary>
    public static void RecordOverCallBack(bool isSuccess, uint duration, string filePath, bool send)
    {
        if (!isSuccess)
        {
            UELogMan.LogWarning("Voice recording failed", LoggerFile.LF_DEFAULT);
            return;
        }
        UELogMan.LogError("Voice service unavailable, recording " + filePath + " (" + duration + ") not sent", LoggerFile.LF_DEFAULT);
    }

    public void UploadVoice(VoiceItem item)
    {
        ResultData data = new ResultData();
        data.isSuccess = false;
        data.filePath = item.filePath;
        item.UploadCallBack(data);
    }

    public void DownloadVoice(VoiceItem item)
    {
        ResultData data = new ResultData();
        data.isSuccess = false;
        data.url = item.url;
        item.DownloadCallBack(data);
    }

    public void AddPlayQueue(VoiceItem item)
    {
        PlayVoice(item);
    }

    /// <summary>
    /// Nothing can play; the item keeps its state.
    /// </summary>
    public void PlayVoice(VoiceItem item)
    {
        UELogMan.LogWarning("Voice service unavailable, cannot play " + item.filePath, LoggerFile.LF_DEFAULT);
    }

    public void StopPlayVoice()
    {
    }
}
