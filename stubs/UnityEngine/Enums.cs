// Part of the plain stand-in for the Unity engine: small engine enums (values as in Unity).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }
}
