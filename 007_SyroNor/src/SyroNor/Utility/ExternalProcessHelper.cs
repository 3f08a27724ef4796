using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace SyroNor.Utility
{
    /// <summary>
    /// Starts outside programs: the browser for help pages and the Windows tools (fsutil, auditpol)
    /// that prepare the system for monitoring.
    /// </summary>
    public static class ExternalProcessHelper
    {
        /// <summary>
        /// Opens the address with the program registered for it.
        /// </summary>
        /// <returns>True if a program was started.</returns>
        public static bool LaunchUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            try
            {
                Process.Start(url);
                return true;
            }
            catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException || ex is FileNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates (or resizes) the USN change journal on every fixed NTFS drive, which snapshot
        /// monitoring needs.
        /// </summary>
        /// <param name="result">The tool's output, or why it could not run.</param>
        /// <returns>True if the tool succeeded on every drive.</returns>
        public static bool FSUtil(out string result)
        {
            if (!IsWindows(out result))
                return false;

            StringBuilder output = new StringBuilder();
            bool success = true;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType != DriveType.Fixed || !drive.IsReady || !"NTFS".Equals(drive.DriveFormat, StringComparison.OrdinalIgnoreCase))
                    continue;

                string driveOutput;
                success &= Run("fsutil.exe", string.Format(CultureInfo.InvariantCulture, "usn createjournal m=33554432 a=4194304 {0}", drive.Name.TrimEnd('\\')), out driveOutput);
                output.AppendLine(driveOutput);
            }

            result = output.ToString().Trim();
            return success;
        }

        /// <summary>
        /// Switches auditing of object access (success and failure) on or off with the auditpol
        /// tool of Windows Vista and later; the event user of a file event comes from these audit
        /// entries.
        /// </summary>
        public static bool AuditPol(bool enable, out string result)
        {
            if (!IsWindows(out result))
                return false;

            string state = enable ? "enable" : "disable";
            return Run("auditpol.exe", string.Format(CultureInfo.InvariantCulture, "/set /subcategory:\"File System\" /success:{0} /failure:{0}", state), out result);
        }

        /// <summary>
        /// Switches auditing of object access on or off with the resource kit's auditpol tool
        /// (Windows XP / Server 2003), on this machine or on a remote one.
        /// </summary>
        /// <param name="enable">True to switch auditing on.</param>
        /// <param name="machineName">Remote machine, or null for this one.</param>
        /// <param name="userName">User to connect to the remote machine with, or null.</param>
        /// <param name="password">Password of that user.</param>
        /// <param name="result">The tool's output, or why it could not run.</param>
        public static bool AuditPolResKit(bool enable, string machineName, string userName, string password, out string result)
        {
            if (!IsWindows(out result))
                return false;

            string target = string.Empty;
            if (!string.IsNullOrEmpty(machineName))
            {
                target = @"\\" + machineName.TrimStart('\\') + " ";
                if (!string.IsNullOrEmpty(userName))
                {
                    string connectOutput;
                    if (!Run("net.exe", string.Format(CultureInfo.InvariantCulture, "use {0}IPC$ \"{1}\" /user:\"{2}\"", target.Trim() + @"\", password, userName), out connectOutput))
                    {
                        result = connectOutput;
                        return false;
                    }
                }
            }

            return Run("auditpol.exe", string.Format(CultureInfo.InvariantCulture, "{0}{1} /object:all", target, enable ? "/enable" : "/disable"), out result);
        }

        private static bool IsWindows(out string result)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                result = string.Empty;
                return true;
            }

            result = "Not supported on this platform (" + Environment.OSVersion.VersionString + ").";
            return false;
        }

        private static bool Run(string fileName, string arguments, out string result)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(fileName, arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (Process process = Process.Start(info))
                {
                    string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    result = output.Trim();
                    return process.ExitCode == 0;
                }
            }
            catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException)
            {
                result = ex.Message;
                return false;
            }
        }
    }
}
