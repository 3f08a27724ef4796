// Stand-in for ServiceStack.OrmLite's connection factory, configuration and connection/transaction wrappers.
// The wrapper remembers its dialect and the open transaction, so every command of the OrmLite calls below takes
// part in the transaction opened with OpenTransaction, as OrmLite's do.
using System;
using System.Data;
using System.Data.Common;
using ServiceStack.Data;

namespace ServiceStack.OrmLite
{
    public static class OrmLiteConfig
    {
        /// <summary>The dialect used by connections that don't carry their own.</summary>
        public static IOrmLiteDialectProvider DialectProvider { get; set; }
    }

    public class OrmLiteConnectionFactory : IDbConnectionFactory
    {
        /// <param name="setGlobalDialectProvider">When true the dialect also becomes <see cref="OrmLiteConfig.DialectProvider"/>.</param>
        public OrmLiteConnectionFactory(string connectionString, IOrmLiteDialectProvider dialectProvider, bool setGlobalDialectProvider)
        {
            ConnectionString = connectionString;
            DialectProvider = dialectProvider ?? throw new ArgumentNullException(nameof(dialectProvider));
            if (setGlobalDialectProvider)
                OrmLiteConfig.DialectProvider = dialectProvider;
        }

        public string ConnectionString { get; }

        public IOrmLiteDialectProvider DialectProvider { get; }

        public IDbConnection CreateDbConnection() => new OrmLiteConnection(DialectProvider.CreateConnection(ConnectionString), DialectProvider);

        public IDbConnection OpenDbConnection()
        {
            IDbConnection connection = CreateDbConnection();
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }

            return connection;
        }
    }

    /// <summary>An ADO.NET connection with its dialect and its open transaction.</summary>
    public sealed class OrmLiteConnection : IDbConnection
    {
        public OrmLiteConnection(DbConnection connection, IOrmLiteDialectProvider dialectProvider)
        {
            DbConnection = connection;
            DialectProvider = dialectProvider;
        }

        public DbConnection DbConnection { get; }

        public IOrmLiteDialectProvider DialectProvider { get; }

        public DbTransaction Transaction { get; internal set; }

        public string ConnectionString
        {
            get { return DbConnection.ConnectionString; }
            set { DbConnection.ConnectionString = value; }
        }

        public int ConnectionTimeout => DbConnection.ConnectionTimeout;

        public string Database => DbConnection.Database;

        public ConnectionState State => DbConnection.State;

        public IDbTransaction BeginTransaction() => BeginTransaction(IsolationLevel.Unspecified);

        public IDbTransaction BeginTransaction(IsolationLevel il)
        {
            Transaction = DbConnection.BeginTransaction(il);
            return new OrmLiteTransaction(this, Transaction);
        }

        public void ChangeDatabase(string databaseName) => DbConnection.ChangeDatabase(databaseName);

        public void Close() => DbConnection.Close();

        public IDbCommand CreateCommand()
        {
            DbCommand command = DbConnection.CreateCommand();
            command.Transaction = Transaction;
            return command;
        }

        public void Open() => DbConnection.Open();

        public void Dispose()
        {
            Transaction = null;
            DbConnection.Dispose();
        }
    }

    /// <summary>A transaction that, once disposed, no longer enlists the connection's commands.</summary>
    public sealed class OrmLiteTransaction : IDbTransaction
    {
        private readonly OrmLiteConnection connection;
        private readonly DbTransaction transaction;

        internal OrmLiteTransaction(OrmLiteConnection connection, DbTransaction transaction)
        {
            this.connection = connection;
            this.transaction = transaction;
        }

        public IDbConnection Connection => connection;

        public IsolationLevel IsolationLevel => transaction.IsolationLevel;

        public void Commit() => transaction.Commit();

        public void Rollback() => transaction.Rollback();

        public void Dispose()
        {
            if (connection.Transaction == transaction)
                connection.Transaction = null;
            transaction.Dispose();
        }
    }
}
