namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    internal class BearClientConfig
    {
        //這是Server的IP。
        public static readonly string serverPath = "https://game-server.example";
    }
}
