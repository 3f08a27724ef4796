namespace SyroNor.DirectoryMonitor.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using SyroNor.Core.Monitoring;
    using SyroNor.DirectoryMonitor.Common;
    using SyroNor.DirectoryMonitor.Common.Communication;
    using SyroNor.Utility;
    using Xunit;

    public class MainFormTests
    {
        [Fact]
        public void FolderSettingsFromASettingsViewReachThePluginAndLastToTheNextStart()
        {
            TestProgram.Start();
            string instance = Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), "dm-app-tests", instance);
            Directory.CreateDirectory(folder);
            Guid id;

            using (var form = new MainForm(instance))
            {
                form.AddFolder(folder);
                FileSystemMonitor monitor = form.MonitorManager.Monitors.Single();
                id = monitor.Id;

                var view = (TestSettingsView)new TestPlugin().GetSettingsView(new Dictionary<string, object>(), folder);
                view.Target.Text = "/var/out";
                form.StoreFolderSettings(monitor, new[] { view });

                Assert.Contains(TestPlugin.LoadedSettings, s => s.Key == id && Equals(s.Value["Target"], "/var/out"));
            }

            TestPlugin.LoadedSettings.Clear();
            using (var form = new MainForm(instance))
            {
                Assert.Equal(folder, form.MonitorManager.Monitors.Single().PathToMonitor);
                Assert.Contains(TestPlugin.LoadedSettings, s => s.Key == id && Equals(s.Value["Target"], "/var/out"));
            }
        }

        [Fact]
        public void EveryEventTheStoreKeepsReachesTheViews()
        {
            TestProgram.Start();
            string instance = Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), "dm-app-tests", instance);
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "a.txt");

            using (var form = new MainForm(instance))
            {
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                form.AddFolder(folder);
                File.WriteAllText(file, "1");
                WaitForViewEvents(file, 1);
                Thread.Sleep(1500);

                // A later change of the same file is no duplicate: the store keeps it and the views show it.
                File.AppendAllText(file, "2");
                WaitForViewEvents(file, 2);
            }
        }

        [Fact]
        public void ARefreshAskedThroughTheControlServiceReloadsTheMonitorList()
        {
            TestProgram.Start();
            string instance = Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), "dm-app-tests", instance);
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "a.txt");

            using (var form = new MainForm(instance))
            {
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                // Listed and saved by the window's own MonitorManager, whose own write starts no reload: until the
                // list is reloaded the window gets no event from the folder.
                form.MonitorManager.Add(folder);
                form.MonitorManager.Save();

                new MonitoringControlService(form.MonitorManager).Refresh();
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }

                File.WriteAllText(file, "1");
                WaitForViewEvents(file, 1);
            }
        }

        private static void WaitForViewEvents(string file, int count)
        {
            for (int i = 0; i < 200 && TestView.Events.Count(e => e.FullPath == file) < count; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }

            Assert.Equal(count, TestView.Events.Count(e => e.FullPath == file));
        }

        [Fact]
        public void UnlockIsRefusedAndNothingUnlocks()
        {
            TestProgram.Start();

            string refusal = MainForm.Unlock("TestPlugin", 99, "user@example.com", "AAAA-BBBB-CCCC-DDDD");

            Assert.Contains("refused", refusal);
            Assert.False(LicenseChecker.VerifyLicenseFile(PathHelper.UnlockKeysFile, "TestPlugin", 99));
        }
    }
}
