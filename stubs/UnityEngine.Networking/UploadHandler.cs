// Stand-in for UnityEngine.Networking.UploadHandler: the body a UnityWebRequest sends; UploadHandlerRaw sends the bytes given.
namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }
}
