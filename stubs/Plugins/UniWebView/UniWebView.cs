// Replaces UniWebView: a web view that keeps its URL, history, insets and visibility, fetches the page it loads
// (http(s) or a local file) in the background and reports the result through OnLoadComplete; nothing is drawn, no
// script runs and no page sends messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);

    public event LoadCompleteDelegate OnLoadComplete;
    /// <summary>
    /// Never raised in this stub; UniWebView raises it when a page opens a URL in its message
    /// scheme.
    /// </summary>
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;

    public string url;
    public bool autoShowWhenLoadComplete = false;
    public bool backButtonEnable = true;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

    private static readonly HttpClient msHttp = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

    private readonly List<string> mHistory = new List<string>();
    private int mHistoryIndex = -1;
    private Task<string> mLoading;
    private bool mShown = false;

    public void Load()
    {
        Load(url);
    }

    public void Load(string aUrl)
    {
        url = aUrl;
        if (mHistoryIndex < 0 || mHistory[mHistoryIndex] != aUrl)
        {
            mHistory.RemoveRange(mHistoryIndex + 1, mHistory.Count - mHistoryIndex - 1);
            mHistory.Add(aUrl);
            mHistoryIndex = mHistory.Count - 1;
        }
        Fetch();
    }

    public void Show()
    {
        // Only a flag is set here and nothing appears, where UniWebView shows its native view.
        mShown = true;
    }

    public void Hide()
    {
        mShown = false;
    }

    public void GoBack()
    {
        if (mHistoryIndex > 0)
        {
            mHistoryIndex--;
            url = mHistory[mHistoryIndex];
            Fetch();
        }
    }

    public void GoForward()
    {
        if (mHistoryIndex + 1 < mHistory.Count)
        {
            mHistoryIndex++;
            url = mHistory[mHistoryIndex];
            Fetch();
        }
    }

    public void EvaluatingJavaScript(string javaScript)
    {
        // Always throws here, where UniWebView runs the script in the page and reports its result
        // through OnEvalJavaScriptFinished.
        throw new NotSupportedException("The web view stand-in runs no JavaScript: " + javaScript);
    }

    private void Fetch()
    {
        string target = url;
        mLoading = Task.Run(() => Download(target));
    }

    private static async Task<string> Download(string target)
    {
        Uri uri;
        if (Uri.TryCreate(target, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
        {
            return await msHttp.GetStringAsync(uri).ConfigureAwait(false);
        }
        string path = uri != null && uri.IsFile ? uri.LocalPath : target;
        return File.ReadAllText(path);
    }

    void Update()
    {
        if (mLoading == null || !mLoading.IsCompleted)
        {
            return;
        }
        Task<string> done = mLoading;
        mLoading = null;
        bool success = done.Status == TaskStatus.RanToCompletion;
        string error = success ? string.Empty : done.Exception.GetBaseException().Message;
        if (success && autoShowWhenLoadComplete)
        {
            Show();
        }
        if (OnLoadComplete != null)
        {
            OnLoadComplete(this, success, error);
        }
    }

    void OnDestroy()
    {
        mLoading = null;
    }
}
