// Stand-in for UnityEngine's enums the scripts compare against (with Unity's values): platform,
// language, network reachability, screen orientation, touch phase, key codes, sleep timeout,
// text anchor.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    /// <summary>
    /// Each enum here lists only some of Unity's members, with Unity's numbers; any other Unity
    /// value cast in has no name here.
    /// </summary>
    public enum SystemLanguage
    {
        Danish = 8,
        Dutch = 9,
        English = 10,
        French = 14,
        German = 15,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Norwegian = 26,
        Portuguese = 28,
        Russian = 30,
        Spanish = 34,
        Swedish = 35,
        Turkish = 37,
        ChineseTraditional = 41
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    public enum TouchPhase
    {
        Began = 0,
        Stationary = 2,
        Ended = 3
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97,
        B = 98
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4
    }
}
