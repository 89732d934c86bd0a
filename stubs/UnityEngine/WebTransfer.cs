// Stand-in helper for UnityEngine.WWW and UnityEngine.Networking.UnityWebRequest: performs one request at once
// (synchronously, so it is done by the next frame) with HttpClient, or reads a file:// address from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace UnityEngine
{
    internal static class WebTransfer
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        // The body received (empty when the request failed).
        public static byte[] Perform(string method, string url, byte[] body, IList<KeyValuePair<string, string>> headers)
        {
            try
            {
                if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    return File.ReadAllBytes(Uri.UnescapeDataString(url.Substring("file://".Length)));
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
                    // Send blocks until the response arrives and its status code is not checked,
                    // so a 4xx or 5xx body comes back as data; UnityWebRequest runs asynchronously
                    // and reports such answers as a protocol error.
                    using (HttpResponseMessage response = client.Send(request))
                    using (MemoryStream data = new MemoryStream())
                    {
                        response.Content.ReadAsStream().CopyTo(data);
                        return data.ToArray();
                    }
                }
            }
            catch (Exception)
            {
                return new byte[0];
            }
        }
    }
}
