// Stand-in for UnityEngine.SocialPlatforms' ILocalUser (with the IUserProfile members used).
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }
}
