// Part of the plain stand-in for the Unity engine: the inspector attributes the game uses (no inspector here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
