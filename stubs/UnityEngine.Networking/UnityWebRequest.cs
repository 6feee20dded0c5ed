// Stand-in for UnityEngine.Networking's UnityWebRequest: requests to the game's own *.example hosts
// are answered in process by GameServer.Server; any other host ends in a network error.
using System;
using GameServer;

namespace UnityEngine.Networking
{
    /// <summary>
    /// SendWebRequest answers at once, so its operation is done on return, unlike Unity, which
    /// finishes on a later frame.
    /// </summary>
    public class UnityWebRequest
    {
        readonly string url;
        readonly string method;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        UnityWebRequestAsyncOperation operation;

        UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET");
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            // formData is ignored here; Unity posts its fields as the body.
            return new UnityWebRequest(uri, "POST");
        }

        /// <summary>The older name of SendWebRequest.</summary>
        public UnityWebRequestAsyncOperation Send()
        {
            return SendWebRequest();
        }

        /// <summary>Sends once; the answer is there when the returned operation is done.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent");
            }
            operation = new UnityWebRequestAsyncOperation();

            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && Server.Serves(uri))
            {
                ServerAnswer answer = Server.Handle(method, uri);
                responseCode = answer.code;
                downloadHandler.text = answer.text;
                if (answer.code >= 400)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + answer.code;
                }
            }
            else
            {
                isNetworkError = true;
                error = "Cannot resolve destination host";
            }

            operation.Finish();
            return operation;
        }
    }
}
