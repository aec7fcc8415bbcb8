// Stand-in for UnityEngine.WWW: reads a local file at once. "jar:file://PACKAGE!/ENTRY" (a file packed in the
// game, as on Android) is read as PACKAGE/ENTRY, the entry shipped in the game's folder. A file that cannot be read
// gives the engine's answer: error set and no bytes.
using System.IO;

namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        public WWW(string url)
        {
            string path = url;
            if (path.StartsWith("jar:")) path = path.Substring(4).Replace("!/", "/");
            if (path.StartsWith("file://")) path = path.Substring(7);
            try { bytes = File.ReadAllBytes(path); }
            catch (IOException e) { error = e.Message; bytes = new byte[0]; }
        }

        public bool isDone { get { return true; } }

        public byte[] bytes { get; private set; }

        public string error { get; private set; }

        public void Dispose() { }
    }
}
