// Plain stand-in for Unity's web requests: real HTTP with HttpClient. WUNDTSLAB_SERVER (a base URL such as
// http://127.0.0.1:5080) sends every request there, keeping path and query; unset, the URL is used as written.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal static class Http
    {
        /// <summary>
        /// WWW and UnityWebRequest both send through this client, so every request gives up after
        /// 10 seconds. Unity's UnityWebRequest has no timeout by default (timeout 0).
        /// </summary>
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.All })
        { Timeout = TimeSpan.FromSeconds(10) };

        internal static string Route(string url)
        {
            string server = Environment.GetEnvironmentVariable("WUNDTSLAB_SERVER");
            if (string.IsNullOrEmpty(server)) return url;
            Uri uri = new Uri(url);
            return server.TrimEnd('/') + uri.PathAndQuery;
        }

        /// <summary>Sends a request; the task ends with (status, body, error), error null on a 2xx answer.</summary>
        internal static Task<(long status, byte[] body, string error)> Send(string url, string method, byte[] body, IDictionary<string, string> headers)
        {
            return Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), Route(url));
                    if (body != null) req.Content = new ByteArrayContent(body);
                    if (headers != null)
                        foreach (KeyValuePair<string, string> h in headers)
                            if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                            {
                                req.Content.Headers.Remove(h.Key);
                                req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                    using (HttpResponseMessage res = await client.SendAsync(req))
                    {
                        byte[] data = await res.Content.ReadAsByteArrayAsync();
                        string error = res.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
                        return ((long)res.StatusCode, data, error);
                    }
                }
                catch (Exception e)
                {
                    return (0L, new byte[0], e.InnerException?.Message ?? e.Message);
                }
            });
        }
    }

    public class WWWForm
    {
        private readonly StringBuilder fields = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (fields.Length > 0) fields.Append('&');
            fields.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
    }

    public class WWW : IAwaitable, IDisposable
    {
        private readonly Task<(long status, byte[] body, string error)> request;
        public string url { get; private set; }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Dictionary<string, string> all = new Dictionary<string, string>(headers ?? new Dictionary<string, string>());
            if (postData != null && !all.ContainsKey("Content-Type")) all["Content-Type"] = "application/x-www-form-urlencoded";
            request = Http.Send(url, postData == null ? "GET" : "POST", postData, all);
        }

        public bool WaitDone() { request.Wait(); return true; }
        public string error { get { WaitDone(); return request.Result.error; } }
        public string text { get { WaitDone(); return Encoding.UTF8.GetString(request.Result.body); } }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(data); } }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler { internal byte[] data; }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class UnityWebRequestAsyncOperation : IAwaitable
    {
        internal Task task;
        public bool WaitDone() { task.Wait(); return true; }
    }

    public class UnityWebRequest : IDisposable
    {
        private readonly string url, method;
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        public DownloadHandler downloadHandler;
        public UploadHandler uploadHandler;
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Task<(long status, byte[] body, string error)> send = Http.Send(url, method, uploadHandler?.data, headers);
            return new UnityWebRequestAsyncOperation
            {
                task = send.ContinueWith(t =>
                {
                    (responseCode, byte[] body, error) = t.Result;
                    if (downloadHandler != null) downloadHandler.data = body;
                })
            };
        }

        /// <summary>Releases the handlers: a script must have read what it needs before.</summary>
        public void Dispose() { downloadHandler = null; uploadHandler = null; }
    }
}
