// Stand-in for UnityEngine.Networking.DownloadHandler: the received body of a UnityWebRequest, as UTF-8 text;
// DownloadHandlerBuffer keeps it in memory, as the base does.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];

        internal DownloadHandler()
        {
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(data); }
        }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
