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
                    // A path that does not exist counts as unlocked.
                    if (!File.Exists(path)) return true;
                }

                try
                {
                    // File.Open with only a mode asks for read-write access and no sharing, so any
                    // other open handle makes it fail.
                    File.Open(path, FileMode.Open).Close();
                    return true;
                }
                catch (UnauthorizedAccessException)
                {
                    // A denied access is retried once after one second, then reported as locked.
                    if (waitTime == 0)
                    {
                        waitTime += 1;
                        System.Threading.Thread.Sleep(1000);
                    }
                    else return false;
                }
                catch (IOException)
                {
                    // Any sharing or lock error counts, whatever the wording of the message
                    // (localised Windows, Mono).
                    waitTime += 1;
                    // Each IOException stands for one second: with timeInSeconds 3 it gives up on
                    // the third failure after two sleeps, and with 1 or less on the first.
                    if (waitTime >= timeInSeconds)
                        return false;

                    System.Threading.Thread.Sleep(1000);
                }
            }
        }
    }
}
