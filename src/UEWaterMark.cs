/*
 * Manages static, lazily created UI instances used for screenshots: a fixed watermark, a flexible
 * watermark and a share screenshot UI, plus the file paths screenshots are saved to. Each
 * watermark create method loads a prefab, destroys the previous instance, instantiates a new one
 * on its watermark layer and fills the server name and player ID labels. GetCamera returns the
 * camera of the matching instance. It creates the share UI on demand but returns null for a
 * watermark that has not been created yet. CheckScreenShot is called repeatedly with elapsed time
 * and, once per counter period, opens the share pictures dialog for a URL the SDK has set.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using BelraVex;


/// <summary>
/// 水印
/// </summary>
public class UEWaterMark
{
    public const string SCREEN_SHOT_FULL_NAME           = "ScreenShotFull.jpg";                                         // 自动全局截屏名
    public const string SCREEN_SHOT_CAMERA_NAME         = "ScreenShotCamera.jpg";                                       // 自动全局截屏(3D画面)名
    public const string SCREEN_SHOT_WATERMARK_NAME      = "ScreenShotOnlyWaterMark.jpg";                                // 自动全局截屏(水印界面)名
    public const string SCREEN_SHOT_SHARE_NAME          = "ScreenShotShare.jpg";                                        // 自动全局分享(直接截屏)
    
    /// <summary>
    /// The static initialiser sets this from the persistent data path; GetScreenShotPathName
    /// appends a slash and one of the file names above.
    /// </summary>
    public static string ScreenShotPath                 = BelraVex.BelraVexRoot.PersistentDataPath + "/ScreenShot";     // 截屏放置的路径

    private const string WATER_MARK_PATH_FLEX           = "Interface&Dialog&WaterMark&UEWaterMarkFlex";                 // 自动截屏的(只有水印界面,为了桌面分享)
    private const string WATER_MARK_PATH_FIXED          = "Interface&Dialog&WaterMark&UEWaterMarkFixed";                // 自动截屏的(水印+水印界面,为了Facebook分享)
    private const string WATER_MARK_PATH_SHARE          = "Interface&Dialog&WaterMark&UEScreenshotUI";                  // share页面

    private static GameObject mInstanceFlex             = null;                                                          // 自动截屏的(只有水印界面,为了桌面分享)
    private static GameObject mInstanceFixed            = null;                                                          // 自动截屏的(水印+水印界面,为了Facebook分享)
    /// <summary>
    /// CreateWaterMarkShare returns early while this holds a live component, so only one share UI
    /// is created at a time.
    /// </summary>
    private static UEScreenshotUI mShareUI              = null;
    /// <summary>
    /// Throttles CheckScreenShot; the first call creates it with a period of 500.
    /// </summary>
    private static UECounter mShareCounter              = null;
    

    /// <summary>
    /// 创建自动截屏相机
    /// </summary>
    /// <param name="type">1：固定截屏(Facebook分享)</param>
    /// <param name="type">2：可变水印(只有水印界面)</param>
    /// <returns></returns>
    public static Camera GetCamera(UEWaterMarkType type)
    {
        switch (type)
        {
            // 只有游戏界面
            case UEWaterMarkType.WMT_FIXED:
                {
                    // Fixed and flex cameras exist only after CreateWaterMarkFixed or
                    // CreateWaterMarkFlex has run; unlike the share case, they are not created
                    // here.
                    if (null == mInstanceFixed)
                    {
                        return null;
                    }

                    return mInstanceFixed.GetComponentInChildren<Camera>();
                }

            // 自定义截图
            case UEWaterMarkType.WMT_SHARE:
                {
                    if (null == mShareUI)
                    {
                        CreateWaterMarkShare();
                    }

                    if (mShareUI != null)
                    {
                        return mShareUI.CurCamera;
                    }
                }
                // If the share UI still could not be created, control falls through to the final
                // return of null.
                break;

            // 只有水印界面
            case UEWaterMarkType.WMT_FLEX:
                {
                    if (null == mInstanceFlex)
                    {
                        return null;
                    }

                    return mInstanceFlex.GetComponentInChildren<Camera>();
                }
        }
        
        return null;
    }

    /// <summary>
    /// 获取截屏保存路径
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetScreenShotPathName(UEConfig.ScreenShotType type)
    {
        string fileName = string.Empty;

        // For example, SST_FULL gives ScreenShotPath + "/ScreenShotFull.jpg"; any other type
        // leaves the file name empty.
        switch (type)
        {
            case UEConfig.ScreenShotType.SST_FULL:
                {
                    fileName = SCREEN_SHOT_FULL_NAME;
                }
                break;


            case UEConfig.ScreenShotType.SST_MAINCAMERA:
                {
                    fileName = SCREEN_SHOT_CAMERA_NAME;
                }
                break;

            case UEConfig.ScreenShotType.SST_WATERMARK:
                {
                    fileName = SCREEN_SHOT_WATERMARK_NAME;
                }
                break;
        }        

        return ScreenShotPath + "/" + fileName;
    }

    /// <summary>
    /// 创建自动截屏相机
    /// </summary>
    /// <returns></returns>
    public static GameObject CreateWaterMarkFixed()
    {
        GameObject go = UEUITools.GetPrefab(WATER_MARK_PATH_FIXED);
        if (null == go)
        {
            UELogMan.LogError("cannot find ui path : UEWaterMark");
            return null;
        }

        // 删除上一个实例
        if (null != mInstanceFixed)
        {
            GameObject.Destroy(mInstanceFixed);
            mInstanceFixed = null;
        }
        
        mInstanceFixed      = UEMonoTools.Instantiate(go) as GameObject;
        if (null == mInstanceFixed)
        {
            return null;
        }

        // Puts the whole instantiated hierarchy on the fixed watermark layer.
        NGUITools.SetLayer(mInstanceFixed, (int)GuiLayer.GL_WATER_FIXED);

        long userID = UEGlobal.GetHostPlayerID();
        // 用户名
        Transform tranSvrName = mInstanceFixed.transform.Find("Offset/SvrName");
        if (tranSvrName != null)
        {
            UILabel label = tranSvrName.GetComponent<UILabel>();
            if (null != label)
            {
                label.text =UEGlobal.GetCurServerName();
            }
        }
        // 讨厌码
        Transform tranMycode = mInstanceFixed.transform.Find("Offset/Mycode");
        if (tranMycode != null)
        {
            UILabel label = tranMycode.GetComponent<UILabel>();
            if (null != label)
            {

                label.text = UEGlobal.GetHostPlayerID().ToString();
            }
        }
        return mInstanceFixed;
    }

    /// <summary>
    /// 创建自动截屏相机
    /// </summary>
    /// <param name="contents"></param>
    /// <returns></returns>
    public static GameObject CreateWaterMarkFlex(string  contents)
    {
        GameObject go = UEUITools.GetPrefab(WATER_MARK_PATH_FLEX);
        if (null == go)
        {
            UELogMan.LogError("cannot find ui path : UEWaterMark");
            return null;
        }

        // 删除上一个实例
        if (null != mInstanceFlex)
        {
            GameObject.Destroy(mInstanceFlex);
            mInstanceFlex = null;
        }

        // Same replace-then-fill steps as CreateWaterMarkFixed, but on the flex watermark layer.
        mInstanceFlex      = UEMonoTools.Instantiate(go) as GameObject;
        if (null == mInstanceFlex)
        {
            return null;
        }

        NGUITools.SetLayer(mInstanceFlex, (int)GuiLayer.GL_WATER_FLEX);

        long userID = UEGlobal.GetHostPlayerID();
        // 用户名
        Transform tranSvrName = mInstanceFlex.transform.Find("Offset/SvrName");
        if (tranSvrName != null)
        {
            UILabel label = tranSvrName.GetComponent<UILabel>();
            if (null != label)
            {
                label.text = UEGlobal.GetCurServerName();
            }
        }

        // 讨厌码
        Transform tranMycode = mInstanceFlex.transform.Find("Offset/Mycode");
        if (tranMycode != null)
        {
            UILabel label = tranMycode.GetComponent<UILabel>();
            if (null != label)
            {
                label.text = UEGlobal.GetHostPlayerID().ToString();
            }
        }

        return mInstanceFlex;
    }

    /// <summary>
    /// 创建分享
    /// </summary>
    public static void CreateWaterMarkShare()
    {
        // An existing share UI is reused, so repeated calls do not create more instances.
        if (mShareUI != null)
        {
            return;
        }
        
        GameObject go = UEUITools.GetPrefab(WATER_MARK_PATH_SHARE);
        if (null == go)
        {
            UELogMan.LogError("cannot find ui path : UEWaterMark");
        }

        GameObject instance = UEMonoTools.Instantiate(go) as GameObject;

        if (instance != null)
        {
            // The share UI uses the fixed watermark layer rather than a layer of its own.
            NGUITools.SetLayer(instance, (int)GuiLayer.GL_WATER_FIXED);
            mShareUI = instance.GetComponent<UEScreenshotUI>();
            if (mShareUI != null)
            {
                // Only an instance that carries UEScreenshotUI is kept alive across scene loads.
                MonoBehaviour.DontDestroyOnLoad(instance);
            }
        }
    }

    /// <summary>
    /// 获取分享UI，备用
    /// </summary>
    /// <returns></returns>
    public static UEScreenshotUI GetShareUI()
    {
        // Created on first use, so this returns null only if creation failed.
        if(mShareUI == null)
        {
            CreateWaterMarkShare();
        }

        return mShareUI;
    }
    /// <summary>
    /// OnScreenShotFull();
    /// 不知道什么情况调了 OnScreenShotFull，会导致crash
    /// </summary>
    public static void CheckScreenShot(uint deltime)
    {
        // 没有初始化
        if(mShareCounter == null)
        {
            // The first call only creates the counter and returns, so a capture can happen on a
            // later call at the earliest.
            mShareCounter = new UECounter();

            mShareCounter.period = 500;

            return;
        }
        // 没有到时间
        if(!mShareCounter.IncCounter(deltime))
        {
            // Continues only when IncCounter reports that the period has been reached; the counter
            // is then reset for the next period.
            return;
        }

        // 重置
        mShareCounter.Reset();

        SDKMan sdk = SDKMan.GetInstance();
        // With no pending URL, nothing is done and the SDK field is left as it is.
        if (sdk == null || string.IsNullOrEmpty(sdk.ScreenShotUrl))
        {
            return;
        }

        UEHostPlayer hostplayer = UEGlobal.GetHostPlayer();
        if (hostplayer == null)
        {
            // Without a host player or a UI manager, the pending URL is dropped instead of being
            // retried.
            sdk.ScreenShotUrl = null;
            return;
        }

        UEUIMan uiman = UEGlobal.GetUIMan();
        if (uiman == null)
        {
            sdk.ScreenShotUrl = null;
            return;
        }

        DlgLoading dlg = uiman.GetDialog<DlgLoading>();
        // While the loading dialog is showing, the URL is kept, so a later period tries the
        // capture again.
        if (dlg != null && dlg.IsShow())
        {
            return;
        }

        DlgSharePictures dlgShare = uiman.OpenDialog<DlgSharePictures>(false);
        if (dlgShare != null)
        {
            dlgShare.CaptureByPath(sdk.ScreenShotUrl);
        }

        // The URL is cleared whether or not the share dialog opened, so the next period does not
        // capture it again.
        sdk.ScreenShotUrl = null;
    }
}
