namespace SyroNor.DirectoryMonitor.Plugin.Print
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using SyroNor.Core.Logging;

    /// <summary>
    /// Sends a file's bytes unchanged to a printer through the Windows spooler (winspool). Where
    /// there is no spooler (not Windows) it reports that it cannot print and returns false.
    /// </summary>
    internal sealed class RawPrinter
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DocInfo
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DocumentName;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string OutputFile;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string DataType;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string printerName, out IntPtr printer, IntPtr defaults);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr printer);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int StartDocPrinter(IntPtr printer, int level, [In] DocInfo docInfo);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr printer, byte[] bytes, int count, out int written);

        /// <summary>
        /// Prints the file as one raw document named documentName.
        /// </summary>
        /// <returns>true when the spooler took all bytes</returns>
        public bool PrintRawFile(string printerName, string file, string documentName)
        {
            byte[] bytes = File.ReadAllBytes(file);
            IntPtr printer;
            try
            {
                if (!OpenPrinter(printerName, out printer, IntPtr.Zero))
                {
                    Log.Warn("Printer '{0}' could not be opened (error {1}).", printerName, Marshal.GetLastWin32Error());
                    return false;
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                Log.Warn("Raw printing of '{0}' is not supported here: there is no Windows print spooler.", file);
                return false;
            }

            try
            {
                int written = 0;
                if (StartDocPrinter(printer, 1, new DocInfo { DocumentName = documentName, DataType = "RAW" }) != 0)
                {
                    if (StartPagePrinter(printer))
                    {
                        WritePrinter(printer, bytes, bytes.Length, out written);
                        EndPagePrinter(printer);
                    }

                    EndDocPrinter(printer);
                }

                return written == bytes.Length;
            }
            finally
            {
                ClosePrinter(printer);
            }
        }
    }
}
