// Stand-in of the Unity engine: web requests (UnityWebRequest over one shared HttpClient, WWWForm).
// UNITY_WEB_BASE set: every request goes to BASE/<host><path>?<query> instead of the URL as written.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (body.Length > 0) body.Append('&');
            body.Append(Networking.UnityWebRequest.Encode(fieldName)).Append('=').Append(Networking.UnityWebRequest.Encode(value));
        }

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

        internal byte[] data => Encoding.UTF8.GetBytes(body.ToString());
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        byte[] body;
        volatile string errorValue;

        UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; } // seconds, 0 = none
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public string error => errorValue;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET");

        public static UnityWebRequest Post(string uri, WWWForm formData) =>
            new UnityWebRequest(uri, "POST") { body = formData.data };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation(this);
            Task.Run(() => Run(op));
            return op;
        }

        async Task Run(UnityWebRequestAsyncOperation op)
        {
            try
            {
                using (var cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
                using (var request = new HttpRequestMessage(new HttpMethod(method), Redirect(url)))
                {
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                        request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    }
                    // A host name that cannot be looked up also fails here with
                    // HttpRequestException, since HttpClient reports a failed DNS lookup that way,
                    // so this stub sets "Cannot connect to destination host" where Unity reports
                    // "Cannot resolve destination host"; that text is only reached for URLs that
                    // cannot be parsed or sent.
                    using (var response = await client.SendAsync(request, cts.Token))
                    {
                        var bytes = await response.Content.ReadAsByteArrayAsync(cts.Token);
                        downloadHandler.text = Encoding.UTF8.GetString(bytes);
                        int code = (int)response.StatusCode;
                        if (code >= 400) errorValue = "HTTP/1.1 " + code + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException) { errorValue = "Request timeout"; }
            catch (HttpRequestException) { errorValue = "Cannot connect to destination host"; }
            catch (Exception e) when (e is UriFormatException || e is InvalidOperationException || e is ArgumentException) { errorValue = "Cannot resolve destination host"; }
            finally { op.isDone = true; }
        }

        // nothing native to free here: the response is read whole in Run
        public void Dispose() { }

        static string Redirect(string url)
        {
            var baseUrl = Environment.GetEnvironmentVariable("UNITY_WEB_BASE");
            if (string.IsNullOrEmpty(baseUrl)) return url;
            var u = new Uri(url);
            return baseUrl.TrimEnd('/') + "/" + u.Host + u.PathAndQuery;
        }

        // Unity's escaping: space as '+', reserved and non-ASCII bytes as %xx (lower-case hex)
        public static string EscapeURL(string s) => Encode(s);

        internal static string Encode(string s)
        {
            const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                if (b == ' ') sb.Append('+');
                else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
                else sb.Append((char)b);
            }
            return sb.ToString();
        }
    }
}
