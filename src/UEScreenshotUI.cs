using UnityEngine;

/// <summary>
/// The share page laid over a screenshot (the watermark share prefab): the picture, the share
/// text and the host's fight power, seen by its own camera.
/// </summary>
public class UEScreenshotUI : MonoBehaviour
{
    public Camera CurCamera;
    public UITexture Picture;
    public UILabel ShareText;
    public GameObject PowerObj;
    public UILabel PowerLabel;

    public void Init()
    {
        if (PowerLabel != null)
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            PowerLabel.text = host != null ? host.FightPower.ToString() : string.Empty;
        }
        if (ShareText != null)
        {
            ShareText.text = string.Empty;
        }
    }

    public void SetTexture(Texture2D texture)
    {
        if (Picture != null)
        {
            Picture.mainTexture = texture;
        }
    }

    public void ShowPower(bool show)
    {
        if (PowerObj != null)
        {
            PowerObj.SetActive(show);
        }
    }

    public void SetShareText(string text)
    {
        if (ShareText != null)
        {
            ShareText.text = text ?? string.Empty;
        }
    }

    public void Clear()
    {
        if (Picture != null)
        {
            Picture.mainTexture = null;
        }
        SetShareText(string.Empty);
    }
}
