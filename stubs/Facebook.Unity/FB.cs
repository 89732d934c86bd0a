// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): a plain local sign-in. Init succeeds at once, a log-in
// answers with a made-up, fixed token for a local test user, FB.API answers that user's fields. Host reset clears
// everything.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class FB
    {
        public const string TestUserId = "100000000000001";
        public const string TestUserName = "Test Bear";
        public const string TestUserEmail = "test.bear@example.com";
        public const string TestUserToken = "EAATESTBEAR" + TestUserId;

        static FB()
        {
            UnityEngine.Host.ResetHooks += Reset;
        }

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;
        public static string ClientToken => "test-client-token";

        private static void Reset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// Succeeds at once and calls onInitComplete synchronously, and onHideUnity is never
        /// called; the SDK's Init sets up its platform layer first and calls onHideUnity when its
        /// own UI covers the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Ignores the permissions and shows no dialog: it signs in the fixed test user at once,
        /// never reporting a cancel or an error, unlike the SDK's log-in flow.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken(TestUserToken, TestUserId);
            callback?.Invoke(new LoginResult(AccessToken.CurrentAccessToken,
                "{\"access_token\":\"" + TestUserToken + "\",\"user_id\":\"" + TestUserId + "\"}"));
        }

        // Answers "/me?fields=a,b,c" with the requested fields of the test user; friends is an empty list.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            // Sends no Graph request and ignores the HTTP method. Fields are read from the query
            // text, and fields not handled below are silently left out.
            if (!IsLoggedIn)
            {
                callback?.Invoke(new GraphResult(null, "{}", "Not logged in"));
                return;
            }
            var answer = new Dictionary<string, object>();
            var raw = new StringBuilder("{");
            foreach (string field in RequestedFields(query))
            {
                object value;
                string rawValue;
                switch (field)
                {
                    case "id":
                        value = TestUserId;
                        break;
                    case "name":
                        value = TestUserName;
                        break;
                    case "email":
                        value = TestUserEmail;
                        break;
                    case "friends":
                        value = new Dictionary<string, object> { { "data", new List<object>() } };
                        break;
                    default:
                        continue;
                }
                rawValue = value is string s ? "\"" + s + "\"" : "{\"data\":[]}";
                if (answer.Count > 0)
                {
                    raw.Append(',');
                }
                answer[field] = value;
                raw.Append('"').Append(field).Append("\":").Append(rawValue);
            }
            raw.Append('}');
            callback?.Invoke(new GraphResult(answer, raw.ToString(), null));
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        private static IEnumerable<string> RequestedFields(string query)
        {
            int at = query.IndexOf("fields=", StringComparison.Ordinal);
            if (at < 0)
            {
                return new[] { "id", "name" };
            }
            return query.Substring(at + "fields=".Length).Split(',')
                .Select(f => f.Split('.', '(')[0].Trim())
                .Where(f => f.Length > 0);
        }

        private sealed class LoginResult : ILoginResult
        {
            public LoginResult(AccessToken token, string raw)
            {
                AccessToken = token;
                RawResult = raw;
                ResultDictionary = new Dictionary<string, object>
                {
                    ["access_token"] = token.TokenString,
                    ["user_id"] = token.UserId,
                };
            }

            public AccessToken AccessToken { get; }
            public bool Cancelled => false;
            public string Error => null;
            public IDictionary<string, object> ResultDictionary { get; }
            public string RawResult { get; }
        }

        private sealed class GraphResult : IGraphResult
        {
            public GraphResult(IDictionary<string, object> dictionary, string raw, string error)
            {
                ResultDictionary = dictionary;
                RawResult = raw;
                Error = error;
            }

            public string Error { get; }
            public IDictionary<string, object> ResultDictionary { get; }
            public string RawResult { get; }
        }
    }
}
