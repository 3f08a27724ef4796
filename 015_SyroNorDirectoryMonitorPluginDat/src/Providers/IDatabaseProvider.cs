/*
 * Lists the supported database backends and defines the contract each provider implements:
 * connection settings, plus operations to list databases, create one, test the connection, insert
 * one monitoring event with a success flag, and clean up.
 */
using System;
using System.Collections.Generic;
using SyroNor.Core.Plugin;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Providers
{
    [Serializable]
    internal enum DatabaseType
    {
        SqlServerNamedPipe,
        SqlServerTcpIp,
        MySqlNamedPipe,
        MySqlTcpIp,
        PostgreTcpIp,
        OracleTcpIp,
        Sqlite
    }

    internal interface IDatabaseProvider
    {
        string UserName { get; set; }
        string Password { get; set; }
        string Server { get; set; }
        string DatabaseName { get; set; }
        int Port { get; set; }
        
        IEnumerable<string> GetDatabases();

        void CreateDatabase();
        
        void TestConnection();

        bool InsertEventData(MonitoringEventArgs eventDetail);

        void Cleanup();
    }
}
