// Stand-in for UnityEngine.SocialPlatforms: the local user interface that the sign-in plug-in returns.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}
