// Stand-in for Firebase.Messaging's FirebaseMessaging: handlers can be added, but no token or
// message ever arrives here.
using System;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        public static bool TokenRegistrationOnInitEnabled { get; set; }

#pragma warning disable CS0067 // never raised: nothing sends messages here
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
#pragma warning restore CS0067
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
