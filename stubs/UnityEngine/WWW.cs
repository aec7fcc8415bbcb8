// Stand-in for UnityEngine.WWW: reads a local file at once. "jar:file://PACKAGE!/ENTRY" (a file packed in the
// game, as on Android) is read as PACKAGE/ENTRY, the entry shipped in the game's folder.
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url)
        {
            string path = url;
            if (path.StartsWith("jar:")) path = path.Substring(4).Replace("!/", "/");
            if (path.StartsWith("file://")) path = path.Substring(7);
            bytes = File.ReadAllBytes(path);
        }

        public bool isDone { get { return true; } }

        public byte[] bytes { get; private set; }
    }
}
