using System;
using System.Diagnostics;

namespace SyroNor.Utility
{
    /// <summary>
    /// Whether the code runs inside Visual Studio.
    /// </summary>
    public static class VisualStudioHelper
    {
        /// <summary>
        /// True when the process is Visual Studio itself (e.g. a view opened in the designer).
        /// </summary>
        public static bool InVS()
        {
            using (Process process = Process.GetCurrentProcess())
            {
                return string.Equals(process.ProcessName, "devenv", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
