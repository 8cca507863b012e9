using System;
using System.Text;
using UnityEngine;
using BelraVex;

/// <summary>
/// What the login dialog shows under its buttons: the local package version and the login notice.
/// </summary>
public class UELoginNoticeMan
{
    // the notice shipped in the package
    private const string RESOURCES_LOGIN_NOTICE_PATHNAME = "Notice/loginnotice";
    // the version file shipped in the package
    private const string RESOURCES_VERSION_PATHNAME = "Version/version";

    private Update.AssetVersion mLocalVersion = null;

    public UELoginNoticeMan()
    {
        NoticeContent = string.Empty;
        CanShowLocalVersion = false;
    }

    // false until the package's version file was read
    public bool CanShowLocalVersion { get; private set; }

    public string NoticeContent { get; set; }

    /// <summary>
    /// Reads the package's version file and login notice.
    /// </summary>
    public void Load()
    {
        TextAsset version = Resources.Load(RESOURCES_VERSION_PATHNAME) as TextAsset;
        if (version != null)
        {
            Update.AssetVersion ver = new Update.AssetVersion();
            if (ver.LoadVersionFromBytes(version.bytes))
            {
                mLocalVersion = ver;
                CanShowLocalVersion = true;
            }
        }

        TextAsset notice = Resources.Load(RESOURCES_LOGIN_NOTICE_PATHNAME) as TextAsset;
        NoticeContent = notice != null ? Encoding.UTF8.GetString(notice.bytes) : string.Empty;
    }

    /// <summary>
    /// The local version as text: "sep.version", or with full the code version in front.
    /// </summary>
    public string GetVersionFromLocal(bool full)
    {
        if (mLocalVersion == null)
            return string.Empty;

        string ver = mLocalVersion.SepVersion + "." + mLocalVersion.Version;
        if (full)
        {
            ver = (int)UEVersion.GameClientVersion + "." + ver;
        }
        return ver;
    }
}
