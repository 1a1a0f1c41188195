// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient (the Unity engine is not available here).
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        readonly HttpMethod method;
        readonly Uri uri;
        readonly HttpContent content;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly DownloadHandler handler = new DownloadHandler();
        Task task;
        // Written by the background task; read on the main thread once task has completed.
        long code;
        string failure;
        bool networkFailure;
        long received;
        long length = -1;

        UnityWebRequest(Uri uri, HttpMethod method, HttpContent content)
        {
            this.uri = uri;
            this.method = method;
            this.content = content;
        }

        /// <summary>Seconds before the request fails; 0 means no limit.</summary>
        public int timeout { get; set; }

        public static UnityWebRequest Get(string uri)
        {
            return Get(new Uri(uri));
        }

        public static UnityWebRequest Get(Uri uri)
        {
            return new UnityWebRequest(uri, HttpMethod.Get, null);
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(new Uri(uri), HttpMethod.Post, new FormUrlEncodedContent(formData.fields));
        }

        /// <summary>
        /// A second call starts another request here; Unity throws InvalidOperationException for a
        /// request that was already sent.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (timeout > 0)
            {
                cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            }
            task = Task.Run(Run);
            return new UnityWebRequestAsyncOperation(this);
        }

        async Task Run()
        {
            try
            {
                using HttpRequestMessage request = new HttpRequestMessage(method, uri) { Content = content };
                using HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
                code = (long)response.StatusCode;
                length = response.Content.Headers.ContentLength ?? -1;
                using Stream body = await response.Content.ReadAsStreamAsync(cancel.Token);
                MemoryStream buffer = new MemoryStream();
                byte[] chunk = new byte[81920];
                int n;
                while ((n = await body.ReadAsync(chunk, cancel.Token)) > 0)
                {
                    buffer.Write(chunk, 0, n);
                    Interlocked.Add(ref received, n);
                }
                handler.bytes = buffer.ToArray();
                if (code >= 400)
                {
                    failure = "HTTP/1.1 " + code + " " + response.ReasonPhrase;
                }
            }
            catch (OperationCanceledException)
            {
                networkFailure = true;
                failure = "Request timeout";
            }
            catch (HttpRequestException e)
            {
                networkFailure = true;
                failure = "Cannot connect to destination host: " + e.Message;
            }
            catch (Exception e)
            {
                networkFailure = true;
                failure = "Receiving data failed: " + e.Message;
            }
        }

        public bool isDone
        {
            get { return task != null && task.IsCompleted; }
        }

        public bool isNetworkError
        {
            get { return isDone && networkFailure; }
        }

        public bool isHttpError
        {
            get { return isDone && !networkFailure && code >= 400; }
        }

        public string error
        {
            get { return isDone ? failure : null; }
        }

        public DownloadHandler downloadHandler
        {
            get { return handler; }
        }

        public float downloadProgress
        {
            get
            {
                if (isDone)
                {
                    return 1f;
                }
                long total = Interlocked.Read(ref length);
                return total > 0 ? (float)Interlocked.Read(ref received) / total : 0f;
            }
        }
    }
}
