// Stand-in for UnityEngine.Networking's UnityWebRequest, UnityWebRequestAsyncOperation, DownloadHandler and DownloadHandlerBuffer:
// a real HTTP request (System.Net.Http) with the request's timeout, finished before SendWebRequest returns
// so that frames (which run on game time, not the wall clock) repeat exactly.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    // Done once the request has finished (or failed).
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        internal Task task;
        /// <summary>
        /// Already true when SendWebRequest hands this back, since it waited; in Unity it turns
        /// true on a later frame.
        /// </summary>
        public override bool isDone { get { return task == null || task.IsCompleted; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        public string url;
        public string method = kHttpVerbGET;
        public DownloadHandler downloadHandler;
        public bool chunkedTransfer;
        public int timeout;  // seconds; 0 = none
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        private CancellationTokenSource cancel;

        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            cancel = new CancellationTokenSource();
            if (timeout > 0) cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            op.task = Task.Run(() => Run(cancel.Token));
            // Blocks until the response or failure; Unity's SendWebRequest returns at once and the
            // request finishes over later frames.
            op.task.Wait();
            return op;
        }

        private async Task Run(CancellationToken token)
        {
            try
            {
                using (var request = new HttpRequestMessage(new HttpMethod(method), url))
                using (HttpResponseMessage response = await client.SendAsync(request, token))
                {
                    responseCode = (long)response.StatusCode;
                    byte[] body = await response.Content.ReadAsByteArrayAsync(token);
                    if (downloadHandler != null) downloadHandler.data = body;
                    if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (OperationCanceledException) { error = "Request timeout"; }
            catch (Exception e) { error = e.InnerException != null ? e.InnerException.Message : e.Message; }
            isDone = true;
        }

        public void Dispose()
        {
            if (cancel != null) { cancel.Cancel(); cancel.Dispose(); cancel = null; }
            if (downloadHandler != null) downloadHandler.Dispose();
        }
    }
}
