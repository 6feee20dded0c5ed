// Stand-in for Firebase.Messaging's FirebaseMessage: the fields of a push message.
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
        public byte[] RawData { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
    }
}
