/*
 * Share panel with a screenshot preview, an optional fight-power overlay and a text field; the
 * capture is handed to the platform SDK. The preview comes either from rendering the main camera
 * into a temporary RenderTexture or from loading an image file by path. Both paths push the
 * texture and the power flag into the watermark share UI held in mShareUI. mShowPower mirrors the
 * check box, and RefreshPowerState applies it to the local node and to mShareUI. Text edits are
 * forwarded to mShareUI. Sharing captures the UI by way SST_SHARE and passes the resulting file
 * path to SDKMan.Share.
 */
using UnityEngine;
using System;
using System.IO;

using DataElement = DataMan.DataElement;
using DataTable = DataMan.DataTable;

public class DlgSharePictures : DlgPanel
{
    public DlgCheckBox PowerCheckBox;
    public GameObject PowerNode;
    public UILabel PowerLabel;
    public DlgButton QuitBtn;
    public DlgButton ShareBtn;

    public UITexture Texture;
    public UIInput ShareInput;

    private Texture2D screenShot;
    private UEScreenshotUI mShareUI;
    private bool mShowPower = false;

    public override void OnInit()
    {
        base.OnInit();

        if (QuitBtn != null)
        {
            QuitBtn.SetOnClickCallback(OnQuitClicked);
        }

        if (ShareBtn != null)
        {
            // The share button is hidden entirely when the SDK reports that sharing is
            // unavailable.
            if (SDKMan.GetInstance().CanShare())
            {

                ShareBtn.gameObject.SetActive(true);
                ShareBtn.SetOnClickCallback(OnShareClicked);
            }
            else
            {
                ShareBtn.gameObject.SetActive(false);
            }
        }

        if (ShareInput != null)
        {
            // 输入修改
            ShareInput.onChange.Add(new EventDelegate(ShareInputChange));
        }

        RefreshPowerState();

        if(PowerLabel != null)
        {
            UEHostPlayer player = UEGlobal.GetHostPlayer();
            if (player != null)
            {
                PowerLabel.text = player.FightPower.ToString();
            }
            else
            {
                PowerLabel.text = "0";
            }
        }
        

        if(PowerCheckBox != null)
        {
            PowerCheckBox.SetOnCheckCallback(PowerCheckCallBack);
            mShowPower = PowerCheckBox.IsChecked();
        }
    }


    /// <summary>
    /// 主相机截屏方式
    /// </summary>
    public void CaptureMainCamera()
    {
        // Screen-sized target; the camera renders into it and it is made active so ReadPixels
        // copies from it.
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 1);
        Camera cam = BelraVex.BelraVexRoot.UECamera.Camera;
        Rect rect = new Rect(0f, 0f, Screen.width, Screen.height);

        if (cam != null)
        {
            cam.targetTexture = rt;
            RenderTexture.active = rt;
            cam.Render();
        }

        screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        // ReadPixels reads from RenderTexture.active, so it must run after cam.Render and before
        // active is reset below.
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        if (Texture != null)
        {
            Texture.mainTexture = screenShot;
        }

        // Restores the camera and frees the temporary target; only screenShot is kept.
        if (cam != null)
        {
            cam.targetTexture = null;
        }

        RenderTexture.active = null;
        rt.DiscardContents();
        rt.Release();
        UnityEngine.Object.Destroy(rt);

        // The share UI is re-initialised on every capture before it gets the new texture and power
        // flag.
        mShareUI = UEWaterMark.GetShareUI();
        if (mShareUI != null)
        {
            mShareUI.Init();
            mShareUI.SetTexture(screenShot);
            mShareUI.ShowPower(mShowPower);
        }
    }

	/// <summary>
	/// 根据二进制流方式截屏
	/// </summary>
	/// <param name="url">路径</param>
	public void CaptureByPath(string url)
	{
		if(string.IsNullOrEmpty(url))
		{
			return;
		}
	
		try
		{
			// A missing or unreadable file throws, is caught below and is logged; no preview is
			// set.
			using (FileStream fs = new FileStream(url,FileMode.Open))
			{
				byte[] bytes = new byte[fs.Length];
				fs.Read(bytes, 0, (int)fs.Length);
				Texture2D texture = new Texture2D(Screen.width, Screen.height);
				// LoadImage replaces the screen-sized placeholder dimensions with those of the
				// decoded image.
				texture.LoadImage(bytes);

				mShareUI = UEWaterMark.GetShareUI();
				if (mShareUI != null)
				{
					mShareUI.Init();
					mShareUI.SetTexture(texture);
					mShareUI.ShowPower(mShowPower);
				}

				if(Texture != null)
				{
					Texture.mainTexture = texture;
				}
			}
		}
		catch(Exception e)
		{
			BelraVex.UELogMan.LogError("CaptureByPath url=" + url 
				+ " exception:" + e.ToString(),BelraVex.LoggerFile.LF_DEFAULT);
		}
	}

    private void CaptureUICamera()
    {
        UEUITools.CaptureScreenByWay(UEConfig.ScreenShotType.SST_SHARE);
    }

    private void ShareInputChange()
    {
        if (mShareUI != null && ShareInput != null)
        {
            mShareUI.SetShareText(ShareInput.value);
        }
    }
   
    private void OnQuitClicked()
    {
        Close();
    }
    
    private void OnShareClicked()
    {
        // The UI capture runs first; the file path is looked up only afterwards, and the share
        // goes ahead only if a path is found.
        CaptureUICamera();

        string screenFilePath = null;

        if (UEUITools.GetScreenShotPathByWay(UEConfig.ScreenShotType.SST_SHARE, out screenFilePath))
        {
            SDKMan.GetInstance().Share(string.Empty, string.Empty, screenFilePath);
        }
        else
        {
            BelraVex.UELogMan.LogError("Cannot Find the Screen Shot File path of " + UEConfig.ScreenShotType.SST_SHARE, BelraVex.LoggerFile.LF_DEFAULT);
        }
    }

    private void PowerCheckCallBack(bool isCheck)
    {
        mShowPower = isCheck;
        RefreshPowerState();
    }
    

    private void RefreshPowerState()
    {
        if(PowerNode != null)
        {
            PowerNode.SetActive(mShowPower);
        }

        if(mShareUI != null)
        {
            mShareUI.ShowPower(mShowPower);
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        // Clears the share UI and the preview reference when the panel closes.
        if (mShareUI != null)
        {
            mShareUI.Clear();
        }

        if (Texture != null)
            Texture.mainTexture = null;
    }
}
