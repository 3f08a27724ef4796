using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Npgsql;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.DirectoryMonitor.Plugin.Database;
using SyroNor.DirectoryMonitor.Plugin.Database.Providers;
using SyroNor.DirectoryMonitor.Plugin.Database.UI;
using SyroNor.Utility;
using Xunit;

namespace SyroNor.Tests
{
    /// <summary>
    /// Runs against PostgreSQL (5432) and MariaDB (3306) on localhost, login dmtest/dmtest, database dmtest
    /// (.ci/start-databases).
    /// </summary>
    public class DatabaseTests
    {
        private const string Server = "localhost";
        private const string User = "dmtest";
        private const string Password = "dmtest";
        private const string DatabaseName = "dmtest";

        // The events of one watched folder with their kind, user and process, as each provider names the tables.
        private const string PostgreSqlEvents =
            "SELECT e.path, e.old_path, t.name, u.name, p.name FROM event_info e JOIN directory d ON d.directory_id = e.directory_id " +
            "JOIN event_type t ON t.event_type_id = e.event_type_id LEFT JOIN user_info u ON u.user_id = e.user_id " +
            "LEFT JOIN process_info p ON p.process_id = e.process_id WHERE d.path = @path ORDER BY e.event_id";

        private const string MySqlEvents =
            "SELECT e.Path, e.OldPath, t.Name, u.Name, p.Name FROM EventInfo e JOIN Directory d ON d.DirectoryId = e.DirectoryId " +
            "JOIN EventType t ON t.EventTypeId = e.EventTypeId LEFT JOIN UserInfo u ON u.UserId = e.UserId " +
            "LEFT JOIN ProcessInfo p ON p.ProcessId = e.ProcessId WHERE d.Path = @path ORDER BY e.EventId";

        [Theory]
        [InlineData((int)DatabaseType.PostgreTcpIp, 5432, PostgreSqlEvents)]
        [InlineData((int)DatabaseType.MySqlTcpIp, 3306, MySqlEvents)]
        public void TheProviderCreatesTheTablesAndWritesEachEventWithItsUserAndKind(int typeIndex, int port, string query)
        {
            var type = (DatabaseType)typeIndex;
            string folder = "/watched/" + Guid.NewGuid().ToString("N");
            IDatabaseProvider provider = DatabaseProviderFactory.GetProvider(type, DatabaseName, Server, port, User, Password, false);

            Assert.True(provider.InsertEventData(NewEvent(folder, MonitoringEventTypes.Created, folder + "/a.txt", null, "alice", "editor")));
            Assert.True(provider.InsertEventData(NewEvent(folder, MonitoringEventTypes.Renamed, folder + "/b.txt", folder + "/a.txt", "alice", "editor")));
            Assert.True(provider.InsertEventData(NewEvent(folder, MonitoringEventTypes.Deleted, folder + "/b.txt", null, null, null)));

            var rows = Read(type, port, query, folder);

            Assert.Equal(new[]
            {
                folder + "/a.txt||" + MonitoringEventTypes.Created + "|alice|editor",
                folder + "/b.txt|" + folder + "/a.txt|" + MonitoringEventTypes.Renamed + "|alice|editor",
                folder + "/b.txt||" + MonitoringEventTypes.Deleted + "||"
            }, rows);
        }

        [Theory]
        [InlineData((int)DatabaseType.PostgreTcpIp, 5432)]
        [InlineData((int)DatabaseType.MySqlTcpIp, 3306)]
        public void AWrongPasswordFailsTheConnectionTest(int typeIndex, int port)
        {
            var type = (DatabaseType)typeIndex;
            IDatabaseProvider provider = DatabaseProviderFactory.GetProvider(type, DatabaseName, Server, port, User, "not-the-password", false);

            Assert.ThrowsAny<DbException>(() => provider.TestConnection());
            Assert.False(provider.InsertEventData(NewEvent("/watched/" + Guid.NewGuid().ToString("N"), MonitoringEventTypes.Created, "/watched/x.txt", null, "bob", "shell")));
        }

        [Fact]
        public void WithoutALicenceTheEnabledPluginWritesNothing()
        {
            string oldLog = Log.FilePath;
            Log.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "activity.log");
            string folder = "/watched/" + Guid.NewGuid().ToString("N");
            try
            {
                var plugin = new DatabasePlugin();
                plugin.LoadSettings(Guid.NewGuid(), SavedSettings(DatabaseType.PostgreTcpIp, 5432), null);
                plugin.HandleEvent(NewEvent(folder, MonitoringEventTypes.Created, folder + "/a.txt", null, "alice", "editor"));

                Assert.False(plugin.Enabled);
                Assert.Contains("DatabasePlugin is not licensed", File.ReadAllText(Log.FilePath));
                Assert.Empty(Read(DatabaseType.PostgreTcpIp, 5432, PostgreSqlEvents, folder));
            }
            finally
            {
                Log.FilePath = oldLog;
            }
        }

        [Fact]
        public void TheSettingsViewStaysLockedWithoutALicenceAndUnlockAsksTheHost()
        {
            var host = new TestHost();
            IDictionary<string, object> saved = ShowView(SavedSettings(DatabaseType.PostgreTcpIp, 5432), host);

            Assert.Equal("DatabasePlugin", host.UnlockAskedFor);
            Assert.Equal(false, saved["Enabled"]);
            Assert.Equal((int)DatabaseType.PostgreTcpIp, saved["DatabaseType"]);
            Assert.Equal(5432, saved["Port"]);
            Assert.Equal(Password, CryptoHelper.Decrypt(Common.EncryptionKey, (string)saved["Password"]));
        }

        [Fact]
        public void TheSettingsViewSavesTheFileOfASqliteConnection()
        {
            var settings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            {
                { "DatabaseType", (int)DatabaseType.Sqlite },
                { "FilePath", "/data/events.db" },
                { "Server", "ignored" }
            };

            IDictionary<string, object> saved = ShowView(settings, null);

            Assert.Equal("/data/events.db", saved["FilePath"]);
            Assert.Equal(string.Empty, saved["Server"]);
        }

        [Fact]
        public void TheSettingsViewOffersASavedConnectionByServerPortDatabaseAndUser()
        {
            string file = Path.Combine(Path.GetTempPath(), "external-plugins.config");
            File.WriteAllText(file, "<Plugins><DatabasePlugin Enabled=\"True\" DatabaseType=\"4\" Server=\"db1\" Port=\"5432\" " +
                "UseWindowsAuth=\"False\" Username=\"ann\" DatabaseName=\"events\" /></Plugins>");
            try
            {
                using (var form = new Form())
                using (var view = new DatabaseSettingsView(new TestHost(), new Dictionary<string, object>()))
                {
                    form.Controls.Add(view);
                    form.Show();
                    Application.DoEvents();
                    var connections = (ComboBox)view.Controls.Find("comboBoxConnection", true)[0];
                    Assert.EndsWith(" db1:5432 (events, ann)", connections.Items[1].ToString());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>Shows the view (its Load applies the lock), clicks Unlock when there is a host, and returns what it would save.</summary>
        private static IDictionary<string, object> ShowView(IDictionary<string, object> settings, IMonitoringPluginHost host)
        {
            using (var form = new Form())
            using (var view = new DatabaseSettingsView(host, settings))
            {
                form.Controls.Add(view);
                form.Show();
                Application.DoEvents();
                if (host != null)
                {
                    var unlock = (Button)view.Controls.Find("buttonUnlock", true)[0];
                    Assert.True(unlock.Visible);
                    unlock.PerformClick();
                    Assert.True(unlock.Visible);
                }

                return view.GetSettings();
            }
        }

        private static Dictionary<string, object> SavedSettings(DatabaseType type, int port)
        {
            return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            {
                { "Enabled", "True" },
                { "DatabaseType", ((int)type).ToString() },
                { "Server", Server },
                { "Port", port.ToString() },
                { "UseWindowsAuth", "False" },
                { "Username", User },
                { "Password", CryptoHelper.Encrypt(Common.EncryptionKey, Password) },
                { "DatabaseName", DatabaseName }
            };
        }

        private static MonitoringEventArgs NewEvent(string folder, MonitoringEventTypes type, string path, string oldPath, string user, string process)
        {
            var eventDetail = new MonitoringEventArgs(true) { DirectoryPath = folder, EventType = type, FullPath = path };
            if (oldPath != null)
                eventDetail.OldFullPath = oldPath;
            if (user != null)
                eventDetail.User = new UserInformation(user, "host", "127.0.0.1", process);
            return eventDetail;
        }

        /// <summary>The rows of the query for one folder, columns joined with '|'; none when the tables are not made yet.</summary>
        private static List<string> Read(DatabaseType type, int port, string query, string folder)
        {
            var rows = new List<string>();
            using (DbConnection connection = type == DatabaseType.PostgreTcpIp
                       ? (DbConnection)new NpgsqlConnection(string.Format("Host={0};Port={1};Username={2};Password={3};Database={4};Timeout=5", Server, port, User, Password, DatabaseName))
                       : new MySqlConnection(string.Format("Server={0};Port={1};User ID={2};Password={3};Database={4};SslMode=None;Connection Timeout=5", Server, port, User, Password, DatabaseName)))
            {
                connection.Open();
                using (DbCommand exists = connection.CreateCommand())
                {
                    exists.CommandText = "SELECT COUNT(*) FROM information_schema.tables WHERE lower(table_name) IN ('event_info', 'eventinfo')";
                    if (Convert.ToInt64(exists.ExecuteScalar()) == 0)
                        return rows;
                }

                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@path";
                    parameter.Value = folder;
                    command.Parameters.Add(parameter);
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var values = new string[reader.FieldCount];
                            for (int i = 0; i < values.Length; i++)
                                values[i] = reader.IsDBNull(i) ? string.Empty : reader.GetString(i);
                            rows.Add(string.Join("|", values));
                        }
                    }
                }
            }

            return rows;
        }
    }
}
