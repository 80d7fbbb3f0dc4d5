// Part of the plain stand-in for the Unity engine: SystemInfo, plain values from .NET's view of this machine.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel { get { return RuntimeInformation.OSDescription; } }
        public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }

        /// <summary>Megabytes of memory available to this process.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        /// <summary>Megabytes of graphics memory: 0, there is no graphics device here.</summary>
        public static int graphicsMemorySize
        {
            get { return 0; }
        }
    }
}
