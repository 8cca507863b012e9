// Stands in for the native platform SDK behind AndroidJavaObject/AndroidJavaClass (the game's Java activity):
// answers init and sign-in through the callbacks the native SDK uses (UnitySendMessage to the receiver object,
// delivered on the next frame) with the account given in the SDK_ACCOUNT environment variable ("uid" or
// "uid:token"); every purchase is answered "not paid".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

public static class AndroidSdkBridge
{
    public const string ACCOUNT_VARIABLE = "SDK_ACCOUNT";
    public const string UNITY_PLAYER_CLASS = "com.unity3d.player.UnityPlayer";

    private static readonly Queue<Action> msPending = new Queue<Action>();
    private static readonly object msLock = new object();
    private static string msReceiver = "SDKMan";
    private static bool msInitDone = false;
    private static string msClipboard = string.Empty;
    private static GameObject msPumpObject;

    // Set only by tests (internal, visible to Game.Tests alone): purchases answer "paid" while it is on.
    private static bool msTestPurchasesPaid = false;

    /// <summary>
    /// FOR TESTS ONLY: makes the following purchases answer paid (true) or not paid (false). Refused to any
    /// caller but the test assembly (the game also sees this assembly's internals).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetPurchasesPaidForTests(bool paid)
    {
        if (Assembly.GetCallingAssembly().GetName().Name != "Game.Tests")
        {
            throw new InvalidOperationException("Only the tests may answer purchases as paid.");
        }
        msTestPurchasesPaid = paid;
    }

    /// <summary>
    /// Static field of a Java class: UnityPlayer.currentActivity is the game's activity.
    /// </summary>
    public static object GetStatic(string className, string fieldName)
    {
        if (className == UNITY_PLAYER_CLASS && fieldName == "currentActivity")
        {
            return new AndroidJavaClass(className + "$currentActivity");
        }
        throw new InvalidOperationException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
    }

    /// <summary>
    /// One call into the activity; unknown methods fail as a missing Java method does.
    /// </summary>
    public static object Invoke(string className, string method, object[] args)
    {
        args = args ?? new object[0];
        switch (method)
        {
            case "SDKSetReceiverName":
                msReceiver = Arg(args, 0);
                return null;
            case "SDKInit":
                msInitDone = true;
                Send("InitSuccessCallBack", string.Empty);
                return null;
            case "IsInitSucced":
                return msInitDone;
            case "SDKLogin":
                Login();
                return null;
            case "SDKPay":
                Pay(args);
                return null;
            case "SDKBind":
                Send("BindCallBack", "false,account binding is not available");
                return null;
            case "YvDirFlowInitWithAppId":
                // The voice/traffic service is not available: the listeners hear that it did not start.
                YunvaDirFlow.YvEventListenerManager.Post(YunvaDirFlow.YvListenerEven.onYvDidStartServiceResp, "unavailable");
                return null;
            case "SDKReportServer":
            case "SDKAddLevelEvent":
            case "SDKLevelEvent":
            case "SDKOpenUserCenter":
            case "StopPush":
            case "ResumePush":
            case "RecoverBrightness":
            case "SetLowBrightness":
            case "LocalNotify":
            case "CancelLocalNotify":
                // Reports, pushes and screen settings have no effect on this host.
                Debug.Log("[SDK] " + method + "(" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())) + ")");
                return null;
            case "CopyTextToClipboard":
                msClipboard = Arg(args, 0) ?? string.Empty;
                return null;
            case "GetTextFromClipboard":
                return msClipboard;
            case "GetDeviceName":
                return Environment.MachineName;
            case "GetSystemVersion":
                return Environment.OSVersion.ToString();
            case "GetTotalMemery":
                return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
            case "GetUnUsedMemery":
                GCMemoryInfo info = GC.GetGCMemoryInfo();
                return Math.Max(0L, info.TotalAvailableMemoryBytes - info.MemoryLoadBytes);
            case "GetMacAddress":
                return MacAddress();
            case "GetMaxCpuFreq":
                return MaxCpuFreq();
            case "SDKGetScreenWidth":
                return Screen.width;
            case "SDKGetScreenHeight":
                return Screen.height;
            case "getStatusBarHeight":
                // No status bar covers the game window here.
                return 0;
            case "IsFullScreenCutout":
                return false;
            case "IsOrientationLeft":
                return true;
        }
        throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + method);
    }

    /// <summary>
    /// Delivers the callbacks queued since the last frame.
    /// </summary>
    public static void DeliverPending()
    {
        while (true)
        {
            Action next;
            lock (msLock)
            {
                if (msPending.Count == 0)
                {
                    return;
                }
                next = msPending.Dequeue();
            }
            next();
        }
    }

    /// <summary>
    /// Queues a native-side callback for the next frame.
    /// </summary>
    public static void Post(Action callback)
    {
        lock (msLock)
        {
            msPending.Enqueue(callback);
        }
        if (msPumpObject == null)
        {
            msPumpObject = new GameObject("AndroidSdkBridge");
            UnityEngine.Object.DontDestroyOnLoad(msPumpObject);
            msPumpObject.AddComponent<AndroidSdkBridgePump>();
        }
    }

    private static void Login()
    {
        string account = Environment.GetEnvironmentVariable(ACCOUNT_VARIABLE);
        if (string.IsNullOrEmpty(account))
        {
            Send("LoginFailCallBack", "no account given (set " + ACCOUNT_VARIABLE + ")");
            return;
        }
        int colon = account.IndexOf(':');
        string uid = colon >= 0 ? account.Substring(0, colon) : account;
        string token = colon >= 0 ? account.Substring(colon + 1) : string.Empty;
        long stamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // uid, token, timestamp, three unused fields, user name, Google bind flag, Facebook bind flag.
        Send("LoginSuccessCallBack", string.Join(",", uid, token, stamp.ToString(), "", "", "", uid, "0", "0"));
    }

    private static void Pay(object[] args)
    {
        string orderId = Arg(args, 2) ?? string.Empty;
        if (msTestPurchasesPaid)
        {
            Send("PaySuccessCallBack", orderId);
        }
        else
        {
            Send("PayFailCallBack", "not paid: " + orderId);
        }
    }

    // UnitySendMessage: the receiver object's method gets the message on the next frame.
    private static void Send(string method, string message)
    {
        Post(() =>
        {
            GameObject receiver = GameObject.Find(msReceiver);
            if (receiver == null)
            {
                Debug.LogWarning("[SDK] UnitySendMessage: object " + msReceiver + " not found for " + method);
                return;
            }
            receiver.SendMessage(method, message);
        });
    }

    private static string Arg(object[] args, int index)
    {
        return index < args.Length && args[index] != null ? args[index].ToString() : null;
    }

    private static string MacAddress()
    {
        foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
        {
            byte[] bytes = ni.GetPhysicalAddress().GetAddressBytes();
            if (bytes.Length == 6 && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            {
                return BitConverter.ToString(bytes).Replace('-', ':');
            }
        }
        return string.Empty;
    }

    // Highest CPU clock in kHz, as Android's cpufreq reports it; 0 when the host does not say.
    private static int MaxCpuFreq()
    {
        const string path = "/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq";
        int khz;
        if (File.Exists(path) && int.TryParse(File.ReadAllText(path).Trim(), out khz))
        {
            return khz;
        }
        return 0;
    }
}

/// <summary>
/// Delivers the bridge's callbacks once a frame, as the native side's UnitySendMessage does.
/// </summary>
public class AndroidSdkBridgePump : MonoBehaviour
{
    void Update()
    {
        AndroidSdkBridge.DeliverPending();
    }
}
