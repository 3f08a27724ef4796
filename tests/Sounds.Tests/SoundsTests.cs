using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Plugin.Sounds;
using Xunit;

namespace SyroNor.Tests
{
    public class SoundsTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string oldLog = Log.FilePath;

        public SoundsTests()
        {
            Directory.CreateDirectory(folder);
            Log.FilePath = Path.Combine(folder, "activity.log");
        }

        public void Dispose()
        {
            Log.FilePath = oldLog;
            Directory.Delete(folder, true);
        }

        /// <summary>A short, silent PCM wave file.</summary>
        static void WriteWave(string path)
        {
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write("RIFF".ToCharArray()); writer.Write(36 + 800); writer.Write("WAVE".ToCharArray());
                writer.Write("fmt ".ToCharArray()); writer.Write(16); writer.Write((short)1); writer.Write((short)1);
                writer.Write(8000); writer.Write(8000); writer.Write((short)1); writer.Write((short)8);
                writer.Write("data".ToCharArray()); writer.Write(800); writer.Write(new byte[800]);
            }
        }

        static SoundsPlugin Load(Guid id, string file, bool loop)
        {
            var plugin = new SoundsPlugin();
            plugin.LoadSettings(id, new Dictionary<string, object> { { "Enabled", "True" }, { "SoundFile", file }, { "LoopSound", loop.ToString() } }, null);
            return plugin;
        }

        static MonitoringEventArgs Event(string path)
        {
            return new MonitoringEventArgs(true) { EventType = MonitoringEventTypes.Created, FullPath = path };
        }

        [Fact]
        public void EachFolderPlaysItsOwnSound()
        {
            string a = Path.Combine(folder, "a.wav"), b = Path.Combine(folder, "b.wav");
            WriteWave(a);
            WriteWave(b);
            using (SoundsPlugin first = Load(Guid.NewGuid(), a, false), second = Load(Guid.NewGuid(), b, false))
            {
                first.HandleEvent(Event("/data/one/x.txt"));
                second.HandleEvent(Event("/data/two/y.txt"));
            }

            string log = File.ReadAllText(Log.FilePath);
            Assert.Contains("Playing the sound '" + a + "' for '/data/one/x.txt'", log);
            Assert.Contains("Playing the sound '" + b + "' for '/data/two/y.txt'", log);
        }

        [Fact]
        public void AMissingFileIsReportedAndTheSoundPlaysOnceItAppearsStillLooping()
        {
            string file = Path.Combine(folder, "late.wav");
            var id = Guid.NewGuid();
            using (var plugin = Load(id, file, true))
            {
                plugin.HandleEvent(Event("/data/x.txt"));
                Assert.Contains("Could not play the sound file '" + file + "'", File.ReadAllText(Log.FilePath));

                WriteWave(file);
                plugin.HandleEvent(Event("/data/y.txt"));
                Assert.Contains("Playing the sound '" + file + "' for '/data/y.txt'", File.ReadAllText(Log.FilePath));
                var player = MemoryDictionary.Players[id];
                Assert.True((bool)typeof(SelectionAttribute).GetField("loopSound", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player));
            }
        }
    }
}
