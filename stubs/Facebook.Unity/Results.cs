// Stand-in for the Facebook SDK for Unity result types: IResult, ILoginResult, IGraphResult, AccessToken, HttpMethod.
using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// HttpMethod has only GET here; the Facebook SDK's also has POST and DELETE.
    /// </summary>
    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
        bool Cancelled { get; }
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public enum HttpMethod
    {
        GET
    }

    public class AccessToken
    {
        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; }
        public string UserId { get; }
    }
}
