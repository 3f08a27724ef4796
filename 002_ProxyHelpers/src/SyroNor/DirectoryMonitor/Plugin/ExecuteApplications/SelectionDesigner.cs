#define CODE_ANALYSIS
namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Wraps the shell lookup of the program that opens a given file type.
    /// </summary>
    internal static class SelectionDesigner
    {
        #region Internal methods

        /// <summary>
        /// Finds the executable associated with the
        /// specified file type.
        /// </summary>
        /// <param name="fileName">The full pathname or filename
        /// to examine.</param>
        /// <returns>The full pathname to the executable.</returns>
        internal static string FindConfig(string fileName)
        {
            // 260 characters matches the classic Windows MAX_PATH, the buffer size FindExecutable
            // expects.
            var executableFile = new StringBuilder(260);

            // Passing null as the directory makes the shell use its default directory.
            IntPtr result;
            try
            {
                result = FindExecutable(fileName, null, executableFile);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // shell32 is Windows-only: elsewhere no associated program is found.
                return string.Empty;
            }

            // FindExecutable signals success with a value above a threshold and failure with a
            // small error code, so only values above the threshold count as found.
            if (result.ToInt64() > DialogSet.FindConfig(276))
            {
                return executableFile.ToString();
            }

            // An empty string, never null, is returned when no association is found or the call
            // fails.
            return string.Empty;
        }

        /// <summary>
        /// Finds the associated executable for a given file.
        /// </summary>
        /// <param name="fileName">The file to find the executable
        /// for.</param>
        /// <param name="directory">The default directory.</param>
        /// <param name="result">Receives the executable path.</param>
        [DllImport("shell32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "FindExecutable")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "2", Justification = "Tried everything, doesn't work unless marshaling is not present.")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "1", Justification = "Tried everything, doesn't work unless marshaling is not present.")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "0", Justification = "Tried everything, doesn't work unless marshaling is not present.")]
        private static extern IntPtr FindExecutable(string fileName, string directory, [Out] StringBuilder result);

        #endregion Internal methods
    }

    // End of Class
}
