using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Plugin.ExecuteApplications;
using Xunit;

namespace SyroNor.Tests
{
    /// <summary>
    /// The plugin runs shell scripts that write their arguments to a file.
    /// </summary>
    public class ExecuteApplicationsPluginTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string output;
        readonly string oldLog = Log.FilePath;

        public ExecuteApplicationsPluginTests()
        {
            Directory.CreateDirectory(folder);
            output = Path.Combine(folder, "out.txt");
            Log.FilePath = Path.Combine(folder, "activity.log");
        }

        public void Dispose()
        {
            Log.FilePath = oldLog;
        }

        string Script(string body)
        {
            string path = Path.Combine(folder, Path.GetRandomFileName() + ".sh");
            File.WriteAllText(path, "#!/bin/sh\n" + body.Replace("OUT", "'" + output + "'") + "\n");
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
            return path;
        }

        static ExecuteApplicationsPlugin Load(string program, string parameters, int count, int delay, int timeout)
        {
            var plugin = new ExecuteApplicationsPlugin();
            plugin.LoadSettings(Guid.NewGuid(), new Dictionary<string, object>
            {
                { "Enabled", "True" }, { "ExecuteFile", program }, { "Parameters", parameters },
                { "Count", count.ToString() }, { "Delay", delay.ToString() }, { "Timeout", timeout.ToString() }
            }, null);
            return plugin;
        }

        static MonitoringEventArgs Event(string file)
        {
            return new MonitoringEventArgs(true) { EventType = MonitoringEventTypes.Created, DirectoryPath = Path.GetDirectoryName(file), FullPathFast = file, FileName = Path.GetFileName(file) };
        }

        static string WaitFor(string file, Func<string, bool> done)
        {
            for (int i = 0; i < 100; i++)
            {
                if (File.Exists(file) && done(File.ReadAllText(file)))
                {
                    return File.ReadAllText(file);
                }

                Thread.Sleep(100);
            }

            return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }

        [Fact]
        public void ScriptRunsCountTimesAfterDelayWithExpandedAndQuotedParameters()
        {
            string script = Script("for a in \"$@\"; do printf '[%s]' \"$a\" >> OUT; done; echo >> OUT");
            var plugin = Load(script, "<%FullFile%> \"<%File%>\" <%Event%>-x", 2, 1500, 0);

            plugin.HandleEvent(Event("/data/my dir/a b.txt"));

            Thread.Sleep(300);
            Assert.False(File.Exists(output), "ran before the delay");
            string text = WaitFor(output, t => t.Split('\n').Length > 2);
            string expected = "[/data/my dir/a b.txt][a b.txt][" + MonitoringEventTypes.Created.GetDescription() + "-x]\n";
            Assert.Equal(expected + expected, text);
        }

        [Fact]
        public void RunLongerThanTimeoutIsStopped()
        {
            string script = Script("echo start >> OUT; sleep 4; echo end >> OUT");
            var plugin = Load(script, string.Empty, 1, 0, 1);

            plugin.HandleEvent(Event("/data/a.txt"));

            Assert.Contains("ran longer than 1 s and was stopped", WaitFor(Log.FilePath, t => t.Contains("stopped")));
            Thread.Sleep(4000);
            Assert.Equal("start\n", File.ReadAllText(output));
        }

        [Fact]
        public void MissingProgramIsLoggedAndNotThrown()
        {
            string program = Path.Combine(folder, "missing-program");
            var plugin = Load(program, "<%File%>", 1, 0, 0);

            plugin.HandleEvent(Event("/data/a.txt"));

            Assert.Contains(program + " could not be run", WaitFor(Log.FilePath, t => t.Contains("could not be run")));
        }
    }
}
