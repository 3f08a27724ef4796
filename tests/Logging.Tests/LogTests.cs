using System.IO;
using SyroNor.Core.Logging;
using Xunit;

namespace SyroNor.Tests
{
    public class LogTests
    {
        [Fact]
        public void EntriesBelowTheLevelAreDroppedAndOthersAreFormatted()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "activity.log");
            string old = Log.FilePath;
            Log.FilePath = file;
            try
            {
                Log.Level = LogLevel.Info;
                Log.Debug("hidden {0}", 1);
                Log.Instance.Error(new IOException("disk"), "could not write {0}", "a.txt");
                string text = File.ReadAllText(file);
                Assert.DoesNotContain("hidden", text);
                Assert.Contains("ERROR could not write a.txt", text);
                Assert.Contains("System.IO.IOException: disk", text);
            }
            finally
            {
                Log.Level = LogLevel.Debug;
                Log.FilePath = old;
            }
        }
    }
}
