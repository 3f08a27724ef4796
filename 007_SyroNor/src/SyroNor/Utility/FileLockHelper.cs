using System;
using System.IO;

namespace SyroNor.Utility
{
    /// <summary>
    /// Helper methods to assist with dealing with intermittermtly locked files.
    /// </summary>
    public static class FileLockHelper
    {
        /// <summary>
        /// Waits until the file is no longer locked, or the specified number of seconds elapse.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="timeInSeconds">The number of seconds to wait before deciding that the
        /// file is always locked.</param>
        /// <returns>True if the file is unlocked; false if the method waited for the specified
        /// number of seconds and never found the file unlocked.</returns>
        public static bool WaitForFileLock(string path, int timeInSeconds)
        {
            if (string.IsNullOrEmpty(path)) return false;

            int waitTime = 0;
            while (true)
            {
                if (!Directory.Exists(path))
                {
                    if (!File.Exists(path)) return true;
                }

                try
                {
                    File.Open(path, FileMode.Open).Close();
                    if (new FileInfo(path).Length > 0 || waitTime >= timeInSeconds) return true;
                    waitTime += 1;
                    System.Threading.Thread.Sleep(1000);
                }
                catch (UnauthorizedAccessException)
                {
                    if (waitTime == 0)
                    {
                        waitTime += 1;
                        System.Threading.Thread.Sleep(1000);
                    }
                    else return false;
                }
                catch (IOException e)
                {
                    waitTime += 1;
                    if (waitTime >= timeInSeconds)
                    {
                        if (e.Message.Contains("because it is being used") ||
                            e.Message.Contains("because it is locked"))
                            return false;
                    }

                    System.Threading.Thread.Sleep(1000);
                }
            }
        }
    }
}
