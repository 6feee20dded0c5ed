// Stand-in for UnityEngine's WWW: a file:// address or a plain path reads the file; the game's own
// *.example hosts are answered by GameServer.Server; any other host ends in an error. Done at once.
using System;
using System.IO;
using System.Text;
using GameServer;

namespace UnityEngine
{
    public class WWW
    {
        public bool isDone { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public string text
        {
            get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }
        }

        public WWW(string url)
        {
            bytes = new byte[0];

            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile)
            {
                string path = uri != null && uri.IsFile ? uri.LocalPath : url;
                if (File.Exists(path))
                {
                    bytes = File.ReadAllBytes(path);
                }
                else
                {
                    error = "Couldn't open file " + path;
                }
            }
            else if (Server.Serves(uri))
            {
                ServerAnswer answer = Server.Handle("GET", uri);
                bytes = Encoding.UTF8.GetBytes(answer.text);
                if (answer.code >= 400)
                {
                    error = answer.code + " " + answer.text;
                }
            }
            else
            {
                error = "Cannot resolve destination host";
            }
            isDone = true;
        }
    }
}
