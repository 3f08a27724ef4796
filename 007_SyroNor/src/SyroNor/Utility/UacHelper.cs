using System;
using System.Security;
using System.Security.Principal;

namespace SyroNor.Utility
{
    /// <summary>
    /// User account control helpers.
    /// </summary>
    public static class UacHelper
    {
        /// <summary>
        /// Whether this process runs elevated (as a member of the Administrators role). Elevation
        /// is a Windows notion: elsewhere this reports false.
        /// </summary>
        public static bool IsProcessElevated()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return false;
            try
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
            catch (SecurityException)
            {
                return false;
            }
        }
    }
}
