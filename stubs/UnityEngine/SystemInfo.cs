// Part of the plain stand-in for the Unity engine: SystemInfo, read from this machine where easy, plain values otherwise.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>The machine's product name (Linux DMI), else the OS description.</summary>
        public static string deviceModel
        {
            get
            {
                string model = ReadFirstLine("/sys/devices/virtual/dmi/id/product_name");
                return string.IsNullOrEmpty(model) ? RuntimeInformation.OSDescription : model;
            }
        }

        /// <summary>The CPU's model name (Linux /proc/cpuinfo), else the processor architecture.</summary>
        public static string processorType
        {
            get
            {
                try
                {
                    if (File.Exists("/proc/cpuinfo"))
                    {
                        foreach (string line in File.ReadLines("/proc/cpuinfo"))
                        {
                            if (line.StartsWith("model name"))
                            {
                                int colon = line.IndexOf(':');
                                if (colon >= 0) return line.Substring(colon + 1).Trim();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                return RuntimeInformation.ProcessArchitecture.ToString();
            }
        }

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

        private static string ReadFirstLine(string file)
        {
            try
            {
                if (!File.Exists(file)) return null;
                string text = File.ReadAllText(file).Trim();
                int nl = text.IndexOf('\n');
                return nl >= 0 ? text.Substring(0, nl).Trim() : text;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
