using System;
using System.Reflection;

namespace SyroNor.Tests
{
    /// <summary>
    /// Makes the test assembly (an exe with this empty Main) the entry assembly, as the start program is: PathHelper and
    /// MonitorManager read the program's folder and key from it.
    /// </summary>
    public static class EntryAssembly
    {
        static readonly object Sync = new object();

        public static void Main()
        {
        }

        /// <summary>Runs the empty Main once; true for the call that ran it.</summary>
        public static bool Make()
        {
            lock (Sync)
            {
                if (Assembly.GetEntryAssembly() != null)
                {
                    return false;
                }

                AppDomain.CurrentDomain.ExecuteAssembly(typeof(EntryAssembly).Assembly.Location);
                return true;
            }
        }
    }
}
