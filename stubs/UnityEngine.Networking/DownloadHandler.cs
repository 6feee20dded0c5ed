// Stand-in for UnityEngine.Networking's DownloadHandler: holds the body of the answer as text.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }
}
