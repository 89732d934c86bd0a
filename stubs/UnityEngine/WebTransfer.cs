// Stand-in helper for UnityEngine.WWW and UnityEngine.Networking.UnityWebRequest: performs one request at once
// (synchronously, so it is done by the next frame) with HttpClient, or reads a file:// address from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace UnityEngine
{
    internal sealed class WebResult
    {
        public long status;
        public byte[] body = new byte[0];
        public string error;
    }

    internal static class WebTransfer
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public static WebResult Perform(string method, string url, byte[] body, IList<KeyValuePair<string, string>> headers)
        {
            WebResult result = new WebResult();
            try
            {
                if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    result.body = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring("file://".Length)));
                    result.status = 200;
                    return result;
                }
                using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url))
                {
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                    }
                    foreach (KeyValuePair<string, string> header in headers)
                    {
                        if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            if (request.Content != null)
                            {
                                request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
                            }
                        }
                        else
                        {
                            request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage response = client.Send(request))
                    using (MemoryStream data = new MemoryStream())
                    {
                        response.Content.ReadAsStream().CopyTo(data);
                        result.body = data.ToArray();
                        result.status = (long)response.StatusCode;
                        if (!response.IsSuccessStatusCode)
                        {
                            result.error = "HTTP/1.1 " + result.status + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result.error = e.Message;
            }
            return result;
        }

        public static string Text(byte[] body)
        {
            return Encoding.UTF8.GetString(body);
        }
    }
}
