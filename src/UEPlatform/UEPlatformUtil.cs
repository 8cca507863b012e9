/*
 * Serves as the game's bridge to Android platform features. A lazily created singleton component
 * on a persistent GameObject, obtained through Get, forwards calls such as device name, OS
 * version, MAC, memory, brightness, clipboard, push and local notifications to static methods on
 * the SDK's Java object. Nearly every call catches exceptions, logs them and returns a neutral
 * value such as 0 or an empty string. It also works out safe screen areas from a per-device cutout
 * table and the status bar height, keeps static orientation state with one change callback, and
 * routes string download messages to the callbacks set by DownloadAsyn.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Text;
using BelraVex;
using System;

namespace UEPlatform
{
    public class UEPlatformUtil : MonoBehaviour
    {
        /// <summary>
        /// Cached orientation, true until the first GetDeviceOrientation or
        /// OnDeviceOrientationChanged sets it.
        /// </summary>
        private static bool msIsCurDeviceOrientationLandscapeLeft = true;
        /// <summary>
        /// Set by DownloadAsyn; DownloadCompleteCallBack and CancelDownloadAsyn clear them.
        /// </summary>
        public HttpProc.DownloadCallBack downloadProgressCallback = null;
        public System.Action<bool> downloadCompleteCallback = null;

        /// <summary>
        /// 状态栏高度，UnityPlayer.currentActivity.getWindow().getDecorView().getRootWindowInsets().systemWindowInsetTop
        /// </summary>
        private int mStatusBarHeight;
        /// <summary>
        /// The singleton component and the GameObject that hosts it; Clear resets both together.
        /// </summary>
        private static UEPlatformUtil mInstance = null;
        private static GameObject mUtilObj = null;
        /// <summary>
        /// Created and loaded by IsLoadCutoutConfig. It maps a device name, with commas or spaces
        /// turned into underscores, to an underscore-separated cutout entry.
        /// </summary>
        public StringsMap mLocalDevice = null;

        /// <summary>
        /// Creates the host object only when none exists, marks it to survive scene loads, and adds
        /// this component. ReferenceEquals compares the C# reference directly, so only Clear makes
        /// a new instance appear.
        /// </summary>
        public static UEPlatformUtil Get()
        {
            if (object.ReferenceEquals(mInstance, null))
            {
                if (mUtilObj == null)
                {
                    mUtilObj = UEMonoTools.NewGameObject("PlatformUtil");
                }
                GameObject.DontDestroyOnLoad(mUtilObj);
                mInstance = mUtilObj.AddComponent<UEPlatformUtil>();
            }
            return mInstance;
        }
        public static AndroidJavaObject GetJavaObject()
        {
            return SDKMan.GetInstance().GetJavaObject();
        }
        /// <summary>
        /// Destroys the host object and clears both statics, so the next Get builds a fresh
        /// instance.
        /// </summary>
        public static void Clear()
        {
            if (mUtilObj != null)
            {
                UEMonoTools.Destroy(mUtilObj, true);
                mUtilObj = null;
                mInstance = null;
            }
        }

        /// <summary>
        /// Ignores host and always reports IPv4 with an empty IPv6 address.
        /// </summary>
        public void GetIpv6Address(string host, ref AddressFamily addressFamily,  out string v6Address)
        {
            BelraVex.UELogMan.LogMsg("GetIpv6Address", LoggerFile.LF_DEFAULT);
            addressFamily = AddressFamily.InterNetwork;
            v6Address = string.Empty;
        }

        /// <summary>
        /// Parses the message as a byte count, with 0 when it is not a number, and forwards it as a
        /// WORKING progress update if a callback is set.
        /// </summary>
        void DownloadProgressCallBack(string msg)
        {
            int cur = 0;
            int.TryParse(msg, out cur);

            UELogMan.LogError("DownloadProgressCallBack, msg = " + msg, LoggerFile.LF_DEFAULT);
            if (downloadProgressCallback != null)
            {
                HttpProc.DownloadArgs args = new HttpProc.DownloadArgs();
                args.state = HttpProc.WORK_STATE.WORKING;
                args.curReceivedBytes = cur;
                downloadProgressCallback(args);
                UELogMan.LogError("DownloadProgressCallBack finish", LoggerFile.LF_DEFAULT);
            }
        }

        /// <summary>
        /// The message "1" reports success; anything else, including text that is not a number,
        /// reports failure. Both callbacks are then cleared, so the completion runs once and later
        /// progress messages are ignored.
        /// </summary>
        void DownloadCompleteCallBack(string msg)
        {
            int s = 0;
            int.TryParse(msg, out s);

            if (downloadCompleteCallback != null)
            {
                downloadCompleteCallback(s == 1);
                downloadCompleteCallback = null;
            }

            downloadProgressCallback = null;
        }

        /// <summary>
        /// The try block does nothing, so the method logs the request and returns false.
        /// </summary>
        public bool DownloadSyn(string url, string fileName)
        {
            UELogMan.LogMsg("DownloadSyn, url = " + url + " filename = " + fileName, LoggerFile.LF_DEFAULT);
            try
            {

            }
            catch (System.Exception e)
            {
                UELogMan.LogError("DownloadSyn, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
            return false;
        }

        /// <summary>
        /// Stores the callbacks first, so progress and completion messages reach them. A second
        /// call replaces the callbacks of the first.
        /// </summary>
        public void DownloadAsyn(string url, string fileName, HttpProc.DownloadCallBack progressCallBack, System.Action<bool> completeCallBack)
        {
            UELogMan.LogMsg("DownloadAsyn, url = " + url + " filename = " + fileName, LoggerFile.LF_DEFAULT);
            downloadProgressCallback = progressCallBack;
            downloadCompleteCallback = completeCallBack;
            try
            {

            }
            catch (System.Exception e)
            {
                UELogMan.LogError("DownloadAsyn, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
        }

        /// <summary>
        /// Drops both callbacks, so later progress or completion messages call nothing.
        /// </summary>
        public void CancelDownloadAsyn()
        {
            UELogMan.LogMsg("CancelDownloadAsyn", LoggerFile.LF_DEFAULT);
            try
            {
                downloadProgressCallback = null;
                downloadCompleteCallback = null;
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("CancelDownloadAsyn, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
        }

        public void StopOrResumeJPush(bool stop )
        {
            UELogMan.LogMsg("JPush stop ?: " + stop, LoggerFile.LF_DEFAULT);
            // true calls StopPush and returns; false calls ResumePush.
            if (stop)//stop
            {
                try
                {
                    GetJavaObject().CallStatic("StopPush");
                }
                catch (System.Exception e)
                {
                    UELogMan.LogError("StopJPush Exception: exception:" + e.ToString(), LoggerFile.LF_DEFAULT);
                }

                return;
            }

            try // resume
            {
                GetJavaObject().CallStatic("ResumePush");
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("ResumeJPush Exception: exception:" + e.ToString(), LoggerFile.LF_DEFAULT);
            }



        }

        /// <summary>
        /// Returns 1.0, since its try block is empty.
        /// </summary>
        public double GetBatterLevel()
        {
            try
            {
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("GetBatterLevel, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
            return 1.0;
        }

        /// <summary>
        /// A null or empty name from Java becomes string.Empty, which is also returned on
        /// exception.
        /// </summary>
        public string GetDeviceName()
        {
            string name = string.Empty;
            try
            {
                name = GetJavaObject().CallStatic<string>("GetDeviceName");
                if (string.IsNullOrEmpty(name))
                {
                    name = string.Empty;
                }
                UELogMan.LogWarning("SDK GET deviceName = " + name, LoggerFile.LF_DEFAULT);
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("GetDeviceName, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
            return name;
        }

        public string GetOS()
        {
            string os = string.Empty;
            try
            {
                // The version is prefixed with "Android OS " even when it is empty, giving
                // "Android OS "; only an exception leaves os empty.
                os = GetJavaObject().CallStatic<string>("GetSystemVersion");
                if (string.IsNullOrEmpty(os))
                {
                    os = string.Empty;
                }
                os = "Android OS " + os;
                UELogMan.LogWarning("SDK GET os = " + os, LoggerFile.LF_DEFAULT);
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("GetOS, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
            return os;
        }

        public void RecoverBrightness()
        {
            try
            {
                GetJavaObject().CallStatic("RecoverBrightness");
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("RecoverBrightness, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
        }

        public void SetLowBrightness()
        {
            try
            {
                // The value 10 is passed to the Java method as its argument.
                GetJavaObject().CallStatic("SetLowBrightness",10);
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("SetLowBrightness, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
        }

        /// <summary>
        /// Returns 0, since its try block is empty.
        /// </summary>
        public ulong GetCurResidentMemory()
        {
            ulong usedMem = 0;
            try
            {
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("GetCurResidentMemory, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
            return usedMem;
        }


        /// <summary>
        /// 复制文本到系统剪贴板
        /// </summary>
        public void CopyTextToSystemClipboard(string text)
        {
            try
            {
                // The text is wrapped in an object array, so it is passed as the single Java
                // argument.
                GetJavaObject().CallStatic("CopyTextToClipboard", new object[] { text });
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("CopyTextToSystemClipboard, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
        }

        /// <summary>
        /// Returns 0 when the Java call throws.
        /// </summary>
        public long GetTotalMemery()
        {
            long total = 0;
            try
            {
                total = (long)(GetJavaObject().CallStatic<long>("GetTotalMemery"));
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("GetTotalMemery, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
            return total;
        }

        /// <summary>
        /// Returns 0 when the Java call throws.
        /// </summary>
        public long GetUnUsedMemery()
        {
            long unused = 0;
            try
            {
                unused = (long)GetJavaObject().CallStatic<long>("GetUnUsedMemery");
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("GetUnUsedMemery, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
            return unused;
        }

        /// <summary>
        /// Schedules a notification only when a game exists with its server time synced and the
        /// config allows receiving push. The delay in whole seconds from now to dtutc is passed to
        /// Java, along with an app tag, the localized NOTIFY_TITLE and the daily-repeat flag.
        /// </summary>
        public void LocalNotify(string message, System.DateTime dtutc, bool dayrepeat=false)
        {
            if (UEGlobal.GetGame() == null ||
                (UEGlobal.GetGame() != null && !UEGlobal.GetGame().SyncedServerTime))
            {
                return;
            }

            if (UEGlobal.GetConfig() == null ||
                (UEGlobal.GetConfig() != null && !UEGlobal.GetConfig().GameSet.isReceivePush))
            {
                return;
            }

            try
            {
                // dtutc is compared by raw ticks against UtcNow, so it must already be in UTC.
                // Integer division truncates, so 90.7 seconds ahead gives 90 and anything under a
                // second gives 0, which is still sent.
                int now_span = (int)((dtutc.Ticks - System.DateTime.UtcNow.Ticks) / TimeSpan.TicksPerSecond);
                // Times already in the past are dropped without a log.
                if (now_span < 0)
                {
                    return;
                }
                GetJavaObject().CallStatic("LocalNotify", "jymf", UEGlobal.GetString("NOTIFY_TITLE"), message, now_span, dayrepeat);

                UELogMan.LogMsg("AddedLocalNotify notify:" + message + " utc_date:" + dtutc.ToString() + " dayrepeat:" + dayrepeat.ToString(), LoggerFile.LF_DEFAULT);
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("AddLocalNotify Exception, notify:" + message + " exception:" + e.ToString(), LoggerFile.LF_DEFAULT);
            }

        }

        public void CancelLocalNotify()
        {
            try
            {
                GetJavaObject().CallStatic("CancelLocalNotify");
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("CancelLocalNotify, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
        }

        /// <summary>
        /// 从系统剪贴板中获取文本
        /// </summary>
        public string GetTextFromSystemClipboard()
        {
            string content = string.Empty;
            try
            {
                content = GetJavaObject().CallStatic<string>("GetTextFromClipboard");
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("CopyTextToSystemClipboard, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
            return content;
        }

        public string GetMac()
        {
            string mac = string.Empty;
            try
            {
                // Colons are removed and the result lowercased, so "AA:BB:CC:DD:EE:FF" becomes
                // "aabbccddeeff"; null or empty becomes string.Empty.
                mac = GetJavaObject().CallStatic<string>("GetMacAddress");
                if (!string.IsNullOrEmpty(mac))
                {
                    string tmp = mac.Replace(":", string.Empty);
                    mac = tmp.ToLower();
                }
                else
                {
                    mac = string.Empty;
                }
                UELogMan.LogWarning("SDK GET mac = " + mac, LoggerFile.LF_DEFAULT);
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("GetMac, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
            }
            return mac;
        }

        /// <summary>
        /// Subtracts the reserved cutout width from both sides: a 2340 wide screen with 80 reserved
        /// gives 2180.
        /// </summary>
        public int GetScreenSafeWidth()
        {

            int h = GetDeviceScreenHeight();
            int reservedWidth = GetReservedWidth();

            return Screen.width - reservedWidth * 2;
        }

        /// <summary>
        /// Normalizes the device name, then uses a reserved width only when the SDK reports a
        /// full-screen cutout or the loaded table has an entry for that name. Otherwise, or on any
        /// exception, it returns 0.
        /// </summary>
        private int GetReservedWidth()
        {
            string name = this.GetDeviceName();
            string devicename = null;
            UELogMan.LogError("devicename::" + name, LoggerFile.LF_DEFAULT);
            // Only one kind of separator is replaced: commas take priority, so "iPhone10,3"
            // becomes "iPhone10_3", and a name with both commas and spaces keeps its spaces.
            if (name.Contains(",")) {
                devicename = name.Replace(",", "_");

            }else if (name.Contains(" ")) {
                devicename = name.Replace(" ", "_");
            }
            else {
                devicename = name;
               
            }
            try{

                // The cutout table is reloaded on each call through IsLoadCutoutConfig.
                bool configLoaded = this.IsLoadCutoutConfig();
                if (SDKMan.GetInstance().IsFullScreenCutout() || (configLoaded && mLocalDevice.GetString(devicename) != null)){   
                    int height = GetConfigNotchHight(devicename);
                    // A zero or negative table value, including a full-screen cutout device with
                    // no entry, falls back to the status bar height.
                    if (height <= 0)
                        return GetStatusBarHeight();
                    else {
                        return height;
                    }
                }
            }
            catch (System.Exception e)
            {
                UELogMan.LogError("GetDevice Exception: exception:" + e.ToString(), LoggerFile.LF_DEFAULT);
            }
            return 0;
        }
        /// <summary>
        /// Returns 0 when there is no table, no entry, or fewer than three underscore-separated
        /// fields. Otherwise it passes the first field as the cutout size and the third as the
        /// reference screen height; the second field is not used. For "80_x_2340" that means size
        /// "80" and height "2340".
        /// </summary>
        public int GetConfigNotchHight(string deviceName) {
            if (mLocalDevice == null){
                return 0;
            }
            string notchHightStr = mLocalDevice.GetString(deviceName);
            if (notchHightStr == null || string.IsNullOrEmpty(notchHightStr)){
                return 0;
            }
            string[] strs = notchHightStr.Split('_');
            if (strs == null || strs.Length < 3){
                return 0;
            }
            string screenccutoutWidth = strs[0];
            string cutoutFullScreenHeight = strs[2];
             return this.GetFtdCutoutSize(cutoutFullScreenHeight, screenccutoutWidth);
        }
        /// <summary>
        /// Convert.ToInt32 throws FormatException on non-numeric fields; within GetReservedWidth
        /// that exception is caught and 0 is returned.
        /// </summary>
        public int GetFtdCutoutSize(string cutoutFullScreenHeight ,string cutoutSize) {
            // Rescales only when the reference height is more than 100 above the current screen
            // height. With 2340 against 1080, the size becomes 80 × safe height / 2340; within 100
            // the raw size is used.
            if ((System.Convert.ToInt32(cutoutFullScreenHeight) - UEUITools.GetScreenOriHeight()) > 100) {

                UELogMan.LogError("GetFtdCutoutSize:: " + Mathf.RoundToInt((System.Convert.ToInt32(cutoutSize) * UEUITools.GetScreenSafeHeight() / System.Convert.ToInt32(cutoutFullScreenHeight))), LoggerFile.LF_DEFAULT);
                return Mathf.RoundToInt((System.Convert.ToInt32(cutoutSize) *UEUITools.GetScreenSafeHeight() / System.Convert.ToInt32(cutoutFullScreenHeight)));
            }
            return System.Convert.ToInt32(cutoutSize);
        }
        /// <summary>
        /// Creates the map on first use and returns whether LoadData succeeded; a path string with
        /// '&amp;' separators is passed as is.
        /// </summary>
        bool IsLoadCutoutConfig() {
            if (this.mLocalDevice == null){
                 this.mLocalDevice = new StringsMap();
                
            }
            if (this.mLocalDevice.LoadData("Assets&Resources&Config&Language&local_device_cutout.txt"))
            {
                UELogMan.LogError(":::::::::vivo X21A:::::::" + this.mLocalDevice.GetString("iPhone10_3"), LoggerFile.LF_DEFAULT);
                return true;
            }else{
                return false;
            }
        }

        /// <summary>
        /// GetReservedHeight returns 0, so this equals Screen.height.
        /// </summary>
        public int GetScreenSafeHeight()
        {

            int reservedHeight = GetReservedHeight();
            return Screen.height - reservedHeight;
        }
        private int GetReservedHeight()
        {
            return 0;
        }

        /// <summary>
        /// Flips the cached orientation and runs the change callback.
        /// </summary>
        public static void ToggleDeviceOrientationChanged()
        {
            OnDeviceOrientationChanged(!msIsCurDeviceOrientationLandscapeLeft);
        }
        /// <summary>
        /// Stores the new orientation and invokes the single registered callback, if any.
        /// </summary>
        public static void OnDeviceOrientationChanged(bool isLandscapeLeft)
        {
            UELogMan.LogError("OnDeviceOrientationChanged::" + isLandscapeLeft, LoggerFile.LF_DEFAULT);
            msIsCurDeviceOrientationLandscapeLeft = isLandscapeLeft;
            if (msOnDeviceOrientationChangedCallback != null)
            {
                msOnDeviceOrientationChangedCallback();
            }
        }

        /// <summary>
        /// Holds one callback; SetOnDeviceOrientationChangedCallback replaces any earlier one, and
        /// null removes it.
        /// </summary>
        static System.Action msOnDeviceOrientationChangedCallback = null;
        public static void SetOnDeviceOrientationChangedCallback(System.Action callback)
        {
            msOnDeviceOrientationChangedCallback = callback;
        }
        static bool msIsInitedCurDeviceOrientation = false;
        /// <summary>
        /// The SDK is queried once, the first time an SDKMan instance exists. That first query
        /// overwrites any value already set by OnDeviceOrientationChanged; later calls return the
        /// cached value.
        /// </summary>
        public static bool GetDeviceOrientation()
        {
            if (!msIsInitedCurDeviceOrientation && SDKMan.GetInstance() != null)
            {
                msIsInitedCurDeviceOrientation = true;
                msIsCurDeviceOrientationLandscapeLeft = SDKMan.GetInstance().IsDeviceOrientationLandscapeLeft();
            }
            return msIsCurDeviceOrientationLandscapeLeft;
        }

        /// <summary>
        /// Returns 0 when the Java call throws.
        /// </summary>
        public int GetDeviceScreenWidth()
        {
            int width = 0;
            try
            {
                width = GetJavaObject().CallStatic<int>("SDKGetScreenWidth");
            }
            catch (Exception e)
            {
                UELogMan.LogException(e, LoggerFile.LF_DEFAULT);
            }
            return width;
        }

        /// <summary>
        /// Returns 0 when the Java call throws.
        /// </summary>
        public int GetDeviceScreenHeight()
        {
            int height = 0;
            try
            {
                height = GetJavaObject().CallStatic<int>("SDKGetScreenHeight");
            }
            catch (Exception e)
            {
                UELogMan.LogException(e, LoggerFile.LF_DEFAULT);
            }
            return height;
        }

        /// <summary>
        /// A positive result is cached. A zero, negative or failed result leaves the field
        /// non-positive, so the next call asks Java again.
        /// </summary>
        public int GetStatusBarHeight()
        {
            if (mStatusBarHeight <= 0)
            {
                try
                {
                    mStatusBarHeight = GetJavaObject().CallStatic<int>("getStatusBarHeight");
                }
                catch (Exception e)
                {
                    UELogMan.LogException(e, LoggerFile.LF_DEFAULT);
                }
            }
            return mStatusBarHeight;
        }
    }
}
