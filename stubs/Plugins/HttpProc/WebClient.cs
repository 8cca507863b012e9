// Replaces the HttpProc download library: WebClient fetches a URL into a file (with speed limits and Cancel),
// reporting progress through a DownloadCallBack.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace HttpProc
{
    public enum WORK_STATE
    {
        WORKING,
        FINISHED,
        FAILED,
        CANCELED,
    }

    public class DownloadArgs
    {
        public WORK_STATE state;
        public int curReceivedBytes;
    }

    public delegate void DownloadCallBack(DownloadArgs args);

    public class WebClient
    {
        private static readonly HttpClient msHttp = new HttpClient { Timeout = TimeSpan.FromMinutes(10) };

        private volatile bool mCancel = false;

        // Bytes per second; 0 means no limit.
        public int MaxDownloadSpeed { get; set; }
        public int MaxUploadSpeed { get; set; }

        /// <summary>
        /// Stops a download in progress; it then returns false.
        /// </summary>
        public void Cancel()
        {
            mCancel = true;
        }

        /// <summary>
        /// Downloads url (http(s) or a local file) into fileName; false when it fails or is cancelled.
        /// </summary>
        public bool DownloadFile(string url, string fileName, DownloadCallBack callback)
        {
            mCancel = false;
            DownloadArgs args = new DownloadArgs();
            args.state = WORK_STATE.WORKING;
            try
            {
                Stream source;
                Uri uri;
                if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    HttpResponseMessage response = msHttp.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult();
                    response.EnsureSuccessStatusCode();
                    source = response.Content.ReadAsStream();
                }
                else
                {
                    string path = uri != null && uri.IsFile ? uri.LocalPath : url;
                    source = File.OpenRead(path);
                }
                using (source)
                using (FileStream target = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    byte[] buffer = new byte[16 * 1024];
                    Stopwatch watch = Stopwatch.StartNew();
                    int read;
                    while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (mCancel)
                        {
                            args.state = WORK_STATE.CANCELED;
                            Report(callback, args);
                            return false;
                        }
                        target.Write(buffer, 0, read);
                        args.curReceivedBytes += read;
                        Report(callback, args);
                        Throttle(watch, args.curReceivedBytes);
                    }
                }
                args.state = WORK_STATE.FINISHED;
                Report(callback, args);
                return true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("HttpProc.WebClient: " + url + ": " + e.Message);
                args.state = WORK_STATE.FAILED;
                Report(callback, args);
                return false;
            }
        }

        // Waits until the bytes received keep within MaxDownloadSpeed.
        private void Throttle(Stopwatch watch, int received)
        {
            if (MaxDownloadSpeed <= 0)
            {
                return;
            }
            double due = (double)received / MaxDownloadSpeed * 1000.0;
            double wait = due - watch.Elapsed.TotalMilliseconds;
            if (wait > 1)
            {
                Thread.Sleep((int)wait);
            }
        }

        private static void Report(DownloadCallBack callback, DownloadArgs args)
        {
            if (callback != null)
            {
                callback(args);
            }
        }
    }
}
