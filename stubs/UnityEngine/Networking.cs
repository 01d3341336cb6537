// Stand-in for UnityEngine.Networking.UnityWebRequest: a real download with HttpClient in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        long got, total = -1;
        volatile bool done;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url);

        public string url { get; }
        /// <summary>
        /// Every request gets a handler here, including one made with the constructor; in Unity
        /// that constructor leaves downloadHandler null and only Get attaches one.
        /// </summary>
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone => done;
        public bool isNetworkError => done && error != null && responseCode == 0;
        public bool isHttpError => responseCode >= 400;
        public ulong downloadedBytes => (ulong)Interlocked.Read(ref got);

        public float downloadProgress
        {
            get
            {
                long all = Interlocked.Read(ref total);
                return done ? 1 : all > 0 ? (float)Interlocked.Read(ref got) / all : 0;
            }
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Each call starts another download here; Unity throws when a request is sent a second
            // time.
            Task.Run(Fetch);
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        async Task Fetch()
        {
            try
            {
                using HttpResponseMessage response = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
                responseCode = (long)response.StatusCode;
                Interlocked.Exchange(ref total, response.Content.Headers.ContentLength ?? -1);
                using Stream stream = await response.Content.ReadAsStreamAsync(cancel.Token);
                var data = new MemoryStream();
                var buffer = new byte[81920];
                int n;
                while ((n = await stream.ReadAsync(buffer, cancel.Token)) > 0)
                {
                    data.Write(buffer, 0, n);
                    Interlocked.Add(ref got, n);
                }
                downloadHandler.data = data.ToArray();
                if (!response.IsSuccessStatusCode)
                {
                    error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
        }

        public void Dispose() => cancel.Cancel();
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone => webRequest.isDone;
        public override float progress => webRequest.downloadProgress;
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }
}
