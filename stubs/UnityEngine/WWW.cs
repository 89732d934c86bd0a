// Stand-in for UnityEngine.WWW (legacy): fetches its address (http(s) or file://) when created, so it is done at
// once; yielded in coroutines as a CustomYieldInstruction. texture has the size of a PNG or JPEG body (blank
// pixels), else 8 x 8.
using System;
using System.Collections.Generic;
using System.Web;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly byte[] body;

        public WWW(string url)
        {
            body = WebTransfer.Perform("GET", url, null, new List<KeyValuePair<string, string>>());
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public bool isDone
        {
            get { return true; }
        }

        public byte[] bytes
        {
            get { return body; }
        }

        public Texture2D texture
        {
            get
            {
                int width = 8;
                int height = 8;
                ImageSize(body, ref width, ref height);
                return new Texture2D(width, height);
            }
        }

        public static string EscapeURL(string s)
        {
            return HttpUtility.UrlEncode(s);
        }

        public void Dispose()
        {
        }

        // Reads the pixel size from a PNG header or a JPEG start-of-frame marker.
        private static void ImageSize(byte[] data, ref int width, ref int height)
        {
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return;
            }
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
            {
                return;
            }
            int i = 2;
            while (i + 9 < data.Length && data[i] == 0xFF)
            {
                byte marker = data[i + 1];
                int length = (data[i + 2] << 8) | data[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = (data[i + 5] << 8) | data[i + 6];
                    width = (data[i + 7] << 8) | data[i + 8];
                    return;
                }
                i += 2 + length;
            }
        }
    }
}
