/*
 * Lets the host player type a name or pick a random one, checks it locally and sends a rename
 * command that says whether the random suggestion was kept unchanged. OnInit logs an SDK sequence
 * event, caps the input length, asks the server for random names, prefills a suggestion and starts
 * loading two textures. OnClose clears both textures and releases their assets.
 */
using UnityEngine;

public class DlgHostRename : DlgPanel
{
	public UIInput _newName;
	public DlgButton _btnOK;

	public DlgButton _randomName;

	public UITexture _loginLogo;
	public UITexture TopBg;
	/// <summary>
	/// The last suggested random name, which OnClickOK compares with the submitted name.
	/// </summary>
	private string mRandomNameMark;
    public string TopBgPath = "Interface&Atlas&Textures&Texture_BG&Rename_Bg";

    public override void OnInit()
    {
        SDKMan.GetInstance().LineSequentialEvent("NICKNAME_S", "INFLOW_SEQUENTIAL");
        base.OnInit();

        if (_btnOK != null)
        {
            _btnOK.SetOnClickCallback(this.OnClickOK);
        }

        if (_newName != null)
        {
            _newName.characterLimit = UEDistrictConf.GetMaxNameLen();
        }

		if (_randomName != null)
		{
			if(UEDistrictConf.IsEnableRadomName())
			{
				// 请求随机名称
				{
					UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
					if (hostPlayer != null)
					{
						// The request is sent just before prefilling, so GetRandomName below may
						// still fall back to the local generator if no cached name has arrived.
						UEC2SDlv.GetRandomRoleName(hostPlayer.CID, (byte)hostPlayer.Gender);
					}
				}
				
				_randomName.SetOnClickCallback(OnCommandRandomName);
				mRandomNameMark = GetRandomName();
				
				if (_newName != null)
				{
					_newName.value = mRandomNameMark;
				}
			}
			else
			{
				_randomName.gameObject.SetActive(false);	
			}
		}

		if(_loginLogo != null && _loginLogo.mainTexture == null)
		{
			UEGlobal.GetUIAsset(DlgLogin.LOGIN_TEXTURE_PATH, OnTextureLoaded, false);
		}

        if ((null != TopBg) && (null == TopBg.mainTexture))
        {
            UEGlobal.GetUIAsset(TopBgPath, MapTextureLoaded, false);
        }
    }

	private void OnTextureLoaded(string str,object obj)
	{
		if(obj == null)
		{
			return;
		}

		if(_loginLogo != null)
		{
			// A loaded object that is not a Texture leaves the logo texture null.
			_loginLogo.mainTexture = obj as Texture;
		}
	}
	
	private void OnCommandRandomName()
	{
		if (_newName != null)
		{
			mRandomNameMark = GetRandomName();
			_newName.value = mRandomNameMark;	
		}
	}

    private void OnClickOK()
    {
        if (_newName != null)
        {
            // Newlines are removed first, so the length checks count the name without them.
            string name = UEUITools.RemoveNewLine(_newName.value);
            // The checks run in order (empty, one character or fewer, over the district maximum,
            // bad words), and the first failure shows a notice and stops; for example, "A" is
            // rejected as too short.
            if (string.IsNullOrEmpty(name))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("EMPTY_NAME"),DlgTipMan.MessageType.ERROR,false);
                return;
            }
            if (name.Length <= 1)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TOLITTLE_NAME"),DlgTipMan.MessageType.ERROR,false);
                return;
            }
            if (name.Length > UEDistrictConf.GetMaxNameLen())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TOLONG_NAME"),DlgTipMan.MessageType.ERROR,false);
                return;
            }

            if (UEGlobal.CheckNameBadWords(name) == false)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("INVALID_NAME"),DlgTipMan.MessageType.ERROR,false);
                return;
            }

            // This is true only when the submitted text equals the last suggestion; any edit sends
            // false.
            bool isUseRandomName = (string.Compare(mRandomNameMark, name) == 0);
            UEC2SCmd.UEGSC2SRename(name, isUseRandomName);

            BelraVex.UELogMan.LogError("send changname", BelraVex.LoggerFile.LF_DEFAULT);
        }
    }

	
	public override void OnClose ()
	{
		base.OnClose ();

        if (_loginLogo != null)
        {
            _loginLogo.mainTexture = null;
            UEUITools.ReleaseAsset(DlgLogin.LOGIN_TEXTURE_PATH, OnTextureLoaded);
        }
		
        if ((null != TopBg))
        {
            TopBg.mainTexture = null;
            UEUITools.ReleaseAsset(TopBgPath, MapTextureLoaded);
        }
	}

    private void MapTextureLoaded(string str, object obj)
    {
        if(null == obj)
        {
            return;
        }

        TopBg.mainTexture = obj as Texture;
    }

	private string GetRandomName()
	{
		SyraTix game = UEGlobal.GetGame();
		if (game != null && game.CacheRoleName != null && game.CacheRoleName.Count > 0)
		{
			// Dequeue consumes the cached name, so each click shows a new one; an empty entry is
			// still consumed and the local generator is used instead.
			string name = game.CacheRoleName.Dequeue();
			if (!string.IsNullOrEmpty(name))
			{
				return name;
			}
		}
		return UIRandomname.GetRandomName();
	}
}
