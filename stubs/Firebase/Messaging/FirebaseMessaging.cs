// Stand-in for Firebase.Messaging's FirebaseMessaging: handlers can be added; no token arrives,
// and a message arrives only when the start hands one in (Deliver).
using System;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        public static bool TokenRegistrationOnInitEnabled { get; set; }

#pragma warning disable CS0067 // never raised: no token is issued here
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
#pragma warning restore CS0067
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>Raises MessageReceived with the message, as the service does when one arrives.</summary>
        public static void Deliver(FirebaseMessage message)
        {
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs(message));
        }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; private set; }

        public MessageReceivedEventArgs(FirebaseMessage message)
        {
            Message = message;
        }
    }
}
