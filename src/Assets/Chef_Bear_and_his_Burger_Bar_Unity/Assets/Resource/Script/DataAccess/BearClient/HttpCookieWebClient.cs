/*
 * A WebClient that applies Timeout to each request it builds and attaches one cookie container to
 * all HTTP requests from the same instance.
 */
using System;
using System.Net;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    //保留登入的Session Cookie, 並可設定逾時
    public class HttpCookieWebClient : WebClient
    {
        private readonly CookieContainer cookieContainer = new CookieContainer();

        //5000 = 5s
        public int Timeout { get; set; } = 30000;

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            // WebRequest.Timeout is in milliseconds, so the default 30000 gives 30 seconds.
            request.Timeout = Timeout;
            HttpWebRequest httpRequest = request as HttpWebRequest;
            // Requests that are not HttpWebRequest keep the timeout but carry no cookies.
            if (httpRequest != null)
            {
                httpRequest.CookieContainer = cookieContainer;
            }
            return request;
        }
    }
}
