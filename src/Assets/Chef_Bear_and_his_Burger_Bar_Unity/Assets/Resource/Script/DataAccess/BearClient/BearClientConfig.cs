/*
 * Holds the base server address, read once from CHEFBEAR_SERVER with a built-in fallback. Each
 * request's Path is appended to it.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    internal class BearClientConfig
    {
        //這是Server的IP。
        public static readonly string serverPath = System.Environment.GetEnvironmentVariable("CHEFBEAR_SERVER") ?? "https://game-server.example";
    }
}
