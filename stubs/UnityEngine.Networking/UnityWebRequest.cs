// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient. The legacy Send() performs the
// request at once and returns an AsyncOperation that is already done; a failed request leaves the text empty.
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        private readonly string method;
        private readonly string url;
        private readonly byte[] body;
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

        private UnityWebRequest(string method, string url, byte[] body)
        {
            this.method = method;
            this.url = url;
            this.body = body;
        }

        /// <summary>
        /// A null uploadHandler throws here, unlike Unity, which accepts null and then sends no
        /// body.
        /// </summary>
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
            : this(method, url, uploadHandler.data)
        {
            this.downloadHandler = downloadHandler;
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest("GET", uri, null);
        }

        // The body is form-encoded, as a form field would be.
        public static UnityWebRequest Post(string uri, string postData)
        {
            UnityWebRequest request = new UnityWebRequest("POST", uri, Encoding.UTF8.GetBytes(HttpUtility.UrlEncode(postData ?? "")));
            request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            return request;
        }

        public void SetRequestHeader(string name, string value)
        {
            headers.RemoveAll(h => h.Key.Equals(name, System.StringComparison.OrdinalIgnoreCase));
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public AsyncOperation Send()
        {
            downloadHandler.data = WebTransfer.Perform(method, url, body, headers);
            AsyncOperation operation = new AsyncOperation();
            operation.isDone = true;
            return operation;
        }
    }
}
