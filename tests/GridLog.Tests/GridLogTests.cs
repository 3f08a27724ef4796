using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SYSALIN.Controls.Grid;
using SYSALIN.Controls.Grid.Data;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.DirectoryMonitor.Plugin.GridLog;
using SyroNor.DirectoryMonitor.Plugin.GridLog.UI;
using Xunit;

namespace SyroNor.Tests
{
    public class GridLogTests
    {
        /// <summary>The main window as the view sees it.</summary>
        sealed class Host : Form, IMonitoringPluginHost
        {
            public readonly List<string> Unlocks = new List<string>();
            public string UserName { get { return "tester"; } }
            public string UserSettingsPath { get { return Path.GetTempPath(); } }
            public DialogResult ShowMessage(bool modal, string message, string title, HostMessageType messageType) { return DialogResult.OK; }
            public void ShowUnlockDialog(string pluginName, int featureId) { Unlocks.Add(pluginName + "/" + featureId); }
            public void ShowUnlockDialog(string pluginName, int featureId, Uri buyNowUrl) { ShowUnlockDialog(pluginName, featureId); }
            public string ShowMacroEditor(string command, bool requiresQuotesForSpaces, IEnumerable<string> disabledMacros) { return command; }
            public void ClearEvents() { }
        }

        static GridLogView NewView(Host host)
        {
            EntryAssembly.Make();
            IMonitoringPluginUI plugin = new GridLogPlugin();
            Assert.True(plugin.Initialize(host));
            return (GridLogView)plugin.GetView(new Dictionary<string, object>());
        }

        static TreeListView Grid(GridLogView view)
        {
            return view.Controls.OfType<TreeListView>().Single();
        }

        /// <summary>The view's 500 ms timer: it moves the queued events into the grid.</summary>
        static void Tick(GridLogView view)
        {
            typeof(GridLogView).GetMethod("TimerUpdateTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null, EventArgs.Empty });
        }

        static MonitoringEventArgs Event(MonitoringEventTypes type, string path, DateTime time)
        {
            var e = MonitoringEventArgs.Create(Path.GetDirectoryName(path), true);
            e.EventType = type;
            e.FullPath = path;
            e.EventTime = time;
            return e;
        }

        static string Text(TreeListRow row, int cell)
        {
            return row.GetCell(cell).GetText();
        }

        [Fact]
        public void HandledEventsBecomeRowsOfTheGrid()
        {
            string dir = Path.Combine(Path.GetTempPath(), "watched");
            var time = new DateTime(2024, 5, 3, 14, 7, 9);
            using (var host = new Host())
            using (var view = NewView(host))
            {
                var added = Event(MonitoringEventTypes.FileAddedEvent, Path.Combine(dir, "a.txt"), time);
                added.User = new UserInformation("ann", "pc1", "10.0.0.1", "notepad");
                var renamed = Event(MonitoringEventTypes.FileRenamedEvent, Path.Combine(dir, "c.txt"), time.AddSeconds(1));
                renamed.OldFullPath = Path.Combine(dir, "b.txt");
                view.HandleEvent(added);
                view.HandleEvent(renamed);
                Tick(view);

                var rows = Grid(view).Rows.OrderBy(r => Text(r, 5)).ToList();
                Assert.Equal(2, rows.Count);
                string folder = dir + Path.DirectorySeparatorChar;
                Assert.Equal(new[] { added.EventType.GetDescription(), dir, "2024-05-03 14:07:09", folder, "a.txt", "", "", "ann", "notepad", "pc1", "10.0.0.1" },
                    new[] { 1, 2, 3, 4, 5, 7, 8, 9, 10, 11, 12 }.Select(i => Text(rows[0], i) ?? ""));
                Assert.Equal(new[] { "c.txt", folder, "b.txt" }, new[] { 5, 7, 8 }.Select(i => Text(rows[1], i)));
            }
        }

        [Fact]
        public void WithoutLicenceRestoredEventsStayHiddenAndUnlockAsksTheHost()
        {
            using (var host = new Host())
            using (var view = NewView(host))
            {
                host.Controls.Add(view);
                host.Show();
                view.RestoreEvents(new[] { Event(MonitoringEventTypes.FileAddedEvent, Path.Combine(Path.GetTempPath(), "a.txt"), DateTime.Now) }, CancellationToken.None);

                var grid = Grid(view);
                var unlock = view.Controls.OfType<Button>().Single();
                Assert.Empty(grid.Rows);
                Assert.False(grid.Visible);
                Assert.True(unlock.Visible);

                unlock.PerformClick();
                Assert.Equal(new[] { "IGridLog/12" }, host.Unlocks);
                Assert.False(grid.Visible);
            }
        }

        [Fact]
        public void AboveTheRestoreSizeTheThousandOldestRowsAreTrimmed()
        {
            string dir = Path.Combine(Path.GetTempPath(), "watched");
            var start = new DateTime(2024, 5, 3, 14, 0, 0);
            using (var host = new Host())
            using (var view = NewView(host))
            {
                // One more event than the default restore size (5000).
                for (int i = 0; i <= 5000; i++)
                {
                    view.HandleEvent(Event(MonitoringEventTypes.FileModifiedEvent, Path.Combine(dir, i + ".txt"), start.AddSeconds(i)));
                }

                Tick(view);

                var names = Grid(view).Rows.Select(r => Text(r, 5)).ToList();
                Assert.Equal(4001, names.Count);
                Assert.Contains("5000.txt", names);
                Assert.Contains("1000.txt", names);
                Assert.DoesNotContain("999.txt", names);
            }
        }

        [Fact]
        public void TheLayoutIsWrittenAndReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using (var host = new Host())
            using (var first = NewView(host))
            using (var second = NewView(host))
            {
                Grid(first).Columns[5].Width = 321;
                first.SaveSettings(dir);
                Assert.NotEmpty(Directory.GetFiles(dir));

                Assert.NotEqual(321, Grid(second).Columns[5].Width);
                second.LoadSettings(dir);
                Assert.Equal(321, Grid(second).Columns[5].Width);
            }

            Directory.Delete(dir, true);
        }
    }
}
