/*
 * Holds the connection settings (server, port, credentials, database name, tracking flag) and uses
 * ServiceStack OrmLite to reach a database whose dialect comes from derived classes through
 * CreateConnectionFactory, GetListDatabasesSql and GetCreateDatabaseSql. Testing, listing and
 * creating connect without the configured database. Inserting first runs EnsureDatabaseSetUp,
 * which creates the tables, records the schema version and caches the factory; Cleanup clears that
 * cache. Each locked method sets the process-wide OrmLiteConfig.DialectProvider from its open
 * connection and resets it to null in a finally block. InsertEventData finds or inserts the
 * directory, event type, user and process rows, then the event row, plus a tracking row when
 * Tracking is set, all in one serializable transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Utility;

using SyroNor.DirectoryMonitor.Plugin.Database.Model;
using SyroNor.DirectoryMonitor.Plugin.Database.Providers;

using ServiceStack.Data;
using ServiceStack.OrmLite;

namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    /// <summary>
    /// This class represents a database node.
    /// </summary>
    internal abstract class BaseDatabaseProvider : IDatabaseProvider
    {
        /// <summary>
        /// Static, so one lock serializes database work across every provider instance; this is
        /// needed because the methods overwrite the global OrmLiteConfig.DialectProvider.
        /// </summary>
        private static readonly Object connectionLock = new Object ( );

        /// <summary>
        /// Set only by EnsureDatabaseSetUp once setup succeeds; null means setup has not succeeded
        /// yet or Cleanup ran, so the next insert repeats setup. InsertEventData opens its
        /// connections from this factory.
        /// </summary>
        private IDbConnectionFactory factory;

        private int port;

        private string databaseName = string.Empty;

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>        
        public string DatabaseName
        {
            get
            {
                // Falls back to MonitorConstants.DatabaseName when the stored name is null or
                // whitespace, then removes line-break sequences so the returned name has none; on
                // Windows Environment.NewLine is "\r\n", so a trailing "\r\n" is removed by the
                // first Replace.
                return ( string.IsNullOrWhiteSpace ( this.databaseName )
                       ? MonitorConstants.DatabaseName
                       : this.databaseName ).Replace ( Environment.NewLine, string.Empty ).Replace ( Strings.CarriageReturn, string.Empty ).Replace ( Strings.Newline, string.Empty );
            }
            set
            {
                this.databaseName = value;
            }
        }

        private string userName;

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>        
        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }

        private string password;

        /// <summary>
        /// Gets or sets the password.
        /// </summary>        
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        private string server;

        /// <summary>
        /// Gets or sets the server.
        /// </summary>        
        public string Server
        {
            get
            {
                return this.server;
            }
            set
            {
                this.server = value;
            }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>        
        public int Port
        {
            get => this.port;

            set
            {
                // Accepts 0 through 65535; for example 70000 throws ArgumentOutOfRangeException,
                // whose message is formatted with the value and the maximum, and the previous port
                // is kept.
                if ( value < 0 || value > UInt16.MaxValue )
                {
                    throw new ArgumentOutOfRangeException ( Strings.PortArgName, value, string.Format ( CultureInfo.CurrentCulture, Strings.PortArgMsg, new Object[] { value, UInt16.MaxValue } ) );
                }
                this.port = value;
            }
        }

        /// <summary>
        /// When true, setup also creates the TrackingInfo table and each insert adds a row
        /// describing the local machine.
        /// </summary>
        private bool tracking;

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="Model.TrackingInfo"/> can be replicated.
        /// </summary>        
        public bool Tracking
        {
            get
            {
                return this.tracking;
            }
            set
            {
                this.tracking = value;
            }
        }

        /// <summary>
        /// Returns the user friendly display text.
        /// </summary>        
        public override string ToString ( ) => DisplayName;
        

        /// <summary>
        /// Tests the connection.
        /// </summary>        
        public void TestConnection ( )
        {
            // Passing true asks for a factory that leaves out the configured database, so the test
            // can pass before that database exists. Opening and disposing the connection is the
            // whole test; a failure surfaces as the exception from OpenDbConnection. No lock is
            // taken and DialectProvider is not touched.
            var databaseFactory = CreateConnectionFactory ( true );

            using ( databaseFactory.OpenDbConnection ( ) )
            {
                // IDisposable finishing.
            }
        }        

        /// <summary>
        /// Retrieves a collection of database names.
        /// </summary>        
        public IEnumerable<string> GetDatabases ( )
        {
            lock ( connectionLock )
            {
                try
                {
                    // Listing databases connects without the configured database (which may not
                    // exist yet), as testing and creating do.
                    var factory = CreateConnectionFactory ( true );

                    using ( var connection = factory.OpenDbConnection ( ) )
                    {
                        // The dialect is set before querying so OrmLite builds the call for this
                        // provider's database.
                        OrmLiteConfig.DialectProvider = connection.GetDialectProvider ( );

                        // The provider-specific query from GetListDatabasesSql must return one column of
                        // names.
                        return connection.Column<String> ( GetListDatabasesSql ( ) );
                    }
                }
                finally
                {
                    // Reset even when the query throws, so no later call inherits a dialect from a
                    // different provider.
                    OrmLiteConfig.DialectProvider = null;
                }
            }
        }

        /// <summary>
        /// Creates the target database.
        /// </summary>
        public void CreateDatabase ( )
        {
            lock ( connectionLock )
            {
                try
                {
                    var factory = CreateConnectionFactory ( true );

                    using ( var connection = factory.OpenDbConnection ( ) )
                    {
                        // Same connection pattern as GetDatabases: no configured database, dialect
                        // set under the lock and cleared in finally.
                        OrmLiteConfig.DialectProvider = connection.GetDialectProvider ( );

                        // The provider-specific statement from GetCreateDatabaseSql is run as is.
                        int value = connection.ExecuteSql ( GetCreateDatabaseSql ( ) );
                    }
                }
                finally
                {
                    OrmLiteConfig.DialectProvider = null;
                }
            }
        }

        /// <summary>
        /// Inserts directory monitor data into the database.
        /// </summary>        
        public bool InsertEventData ( MonitoringEventArgs eventDetail )
        {
            // EnsureDatabaseSetUp runs first, so setup happens even for a null event; false is
            // returned without writing when setup failed with a DbException or eventDetail is
            // null.
            if ( EnsureDatabaseSetUp ( ) && eventDetail != null )
            {
                lock ( connectionLock )
                {
                    try
                    {
                        // The cached factory connects to the configured database that setup
                        // prepared.
                        using ( var connection = factory.OpenDbConnection ( ) )
                        {
                            OrmLiteConfig.DialectProvider = connection.GetDialectProvider ( );

                            // Unicode string handling, matching what setup used when creating the
                            // tables.
                            OrmLiteConfig.DialectProvider.UseUnicode = true;

                            // Keeps the lookups and the inserts that depend on them in one unit;
                            // if an exception occurs before Commit, the disposed transaction is
                            // not committed and none of the rows are kept.
                            using ( var transaction = connection.OpenTransaction ( IsolationLevel.Serializable ) )
                            {
                                // Single returns null when no row matches, and those nulls decide
                                // which lookup rows are inserted below. Event types are matched by
                                // the enum value's name.
                                Directory directory = connection.Single<Directory> ( f => f.Path == eventDetail.DirectoryPath );

                                EventType eventType = connection.Single<EventType> ( f => f.Name == eventDetail.EventType.ToString ( ) );

                                // User and process are looked up only when the event carries a
                                // User.
                                UserInfo userInfo = ( eventDetail.User == null ) ? null : connection.Single<UserInfo> ( f => f.Name == eventDetail.User.UserName );
                                
                                ProcessInfo processInfo = ( eventDetail.User == null ) ? null : connection.Single<ProcessInfo> ( f => f.Name == eventDetail.User.ProcessName );
                                
                                // Inserts the object into the database if it doesn't exist - this function
                                // is far simpler than doing it manually setting and getting the indentity.
                                if ( directory == null )
                                {
                                    if ( !string.IsNullOrWhiteSpace ( eventDetail.DirectoryPath ) )
                                    {
                                        directory = new Directory ( eventDetail.DirectoryPath );
                                        // Passing true returns the generated identity, which is
                                        // stored back so EventInfo can reference the new row.
                                        directory.Id = connection.Insert<Directory> ( directory, true );
                                    }
                                }

                                // Inserts the object into the database if it doesn't exist - this function
                                // is far simpler than doing it manually setting and getting the indentity.
                                if ( eventType == null )
                                {
                                    // A None event type is never stored as a row.
                                    if ( eventDetail.EventType != MonitoringEventTypes.None )
                                    {
                                        eventType = new EventType ( eventDetail.EventType );

                                        eventType.Id = connection.Insert ( eventType, true );
                                    }
                                }

                                // Inserts the object into the database if it doesn't exist - this function
                                // is far simpler than doing it manually setting and getting the indentity.
                                if ( eventDetail.User != null )
                                {
                                    if ( userInfo == null )
                                    {
                                        if ( !string.IsNullOrWhiteSpace ( eventDetail.User.UserName ) )
                                        {
                                            userInfo = new UserInfo ( eventDetail.User.UserName );
                                            // Blank user or process names are skipped, leaving
                                            // that reference null.
                                            userInfo.Id = connection.Insert ( userInfo, true );
                                        }
                                    }

                                    if ( processInfo == null )
                                    {
                                        if ( !string.IsNullOrWhiteSpace ( eventDetail.User.ProcessName ) )
                                        {
                                            processInfo = new ProcessInfo ( eventDetail.User.ProcessName );
                                            processInfo.Id = connection.Insert ( processInfo, true );
                                        }
                                    }
                                }

                                // UserId and ProcessId stay null when the event has no User or its
                                // names were blank.
                                var trackingInfo = new EventInfo
                                {
                                    EventTime = eventDetail.EventTime,
                                    Path = eventDetail.FullPath,
                                    OldPath = eventDetail.OldFullPath,
                                    DirectoryId = directory.Id,
                                    EventTypeId = eventType.Id,
                                    UserId = userInfo?.Id,
                                    ProcessId = processInfo?.Id
                                };

                                // The returned key links the optional TrackingInfo row to this
                                // event.
                                long eventDetailKey = connection.Insert ( trackingInfo, true );

                                if ( Tracking )
                                {
                                    // The first and last addresses fill the two columns; with one
                                    // address both hold the same value, and a null list gives
                                    // empty strings.
                                    IEnumerable<String> addresses = IdentityHelper.GetCurrentIpAddresses ( );

                                    var clientInfo = new TrackingInfo
                                    {
                                        EventId = eventDetailKey,
                                        UserName = IdentityHelper.GetCurrentUserName ( ),
                                        MachineName = Environment.MachineName,
                                        IpAddressPrimary = ( addresses == null ) ? string.Empty : addresses.First ( ),
                                        IpAddressSecondary = ( addresses == null ) ? string.Empty : addresses.Last ( )
                                    };

                                    long trackingInfoKey = connection.Insert ( clientInfo, true );
                                }

                                // Commit comes before returning true; exceptions from the inserts
                                // propagate to the caller rather than producing false.
                                transaction.Commit ( );

                                return true;
                            }
                        }
                    }
                    finally
                    {
                        OrmLiteConfig.DialectProvider = null;
                    }
                }
            }

            // Reached when setup returned false or eventDetail was null.
            return false;
        }

        /// <summary>
        /// Forgets the set-up connection factory, so the next insert connects and checks the
        /// tables again.
        /// </summary>
        public void Cleanup ( )
        {
            lock ( connectionLock )
            {
                // Under the lock so no insert is mid-setup; the next InsertEventData runs
                // EnsureDatabaseSetUp again.
                factory = null;
            }
        }

        /// <summary>
        /// Updates the database.
        /// </summary>        
        protected virtual void UpgradeDatabase ( IDbConnection connection, DatabaseVersion currentVersion, DatabaseVersion targetVersion )
        {
        }

        /// <summary>
        /// Creates the database tables if they do not exist.
        /// </summary>        
        [SuppressMessage ( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Data model could get even bigger, this simply creates the types in the DB." )]
        private bool EnsureDatabaseSetUp ( )
        {
            // Held across the whole check and setup so only one thread builds the tables and
            // publishes the factory; the nested lock on the same object re-enters without
            // blocking.
            lock ( connectionLock )
            {
                if ( this.factory == null )
                {
                    lock ( connectionLock )
                    {
                        // False asks for a factory that includes the configured database. A null
                        // factory throws InvalidOperationException, which the catch below does not
                        // handle because it catches only DbException.
                        var databaseFactory = CreateConnectionFactory ( false );

                        if ( databaseFactory == null )
                        {
                            throw new InvalidOperationException ( string.Format ( CultureInfo.InvariantCulture, Strings.PluginNotSet, DisplayName ) );
                        }

                        try
                        {
                            using ( var connection = databaseFactory.OpenDbConnection ( ) )
                            {
                                DatabaseVersion databaseVersion;

                                OrmLiteConfig.DialectProvider = connection.GetDialectProvider ( );

                                OrmLiteConfig.DialectProvider.UseUnicode = true;

                                // Tables are created only when missing; existing tables are left
                                // unchanged, so later schema changes rely on UpgradeDatabase.
                                connection.CreateTableIfNotExists<DatabaseVersion> ( );

                                connection.CreateTableIfNotExists<Directory> ( );

                                connection.CreateTableIfNotExists<UserInfo> ( );

                                connection.CreateTableIfNotExists<ProcessInfo> ( );

                                connection.CreateTableIfNotExists<EventType> ( );

                                connection.CreateTableIfNotExists<EventInfo> ( );

                                // Enabling Tracking later creates this table at the next setup,
                                // after Cleanup or on a new instance.
                                if ( Tracking )
                                {
                                    connection.CreateTableIfNotExists<TrackingInfo> ( );
                                }

                                // The new object holds the version this code expects; work is done
                                // only when no row with that version exists yet.
                                databaseVersion = new DatabaseVersion ( );

                                if ( !connection.Exists<DatabaseVersion> ( d => d.Version == databaseVersion.Version ) )
                                {
                                    using ( var transaction = connection.OpenTransaction ( IsolationLevel.Serializable ) )
                                    {
                                        // Passes the newest row by InstallDate as the current
                                        // version and the new object as the target; on an empty
                                        // table the current value is null. The base implementation
                                        // does nothing.
                                        UpgradeDatabase ( connection,

                                        // Returns the last line of data inserted into the Database Version table.
                                        connection.Single<DatabaseVersion> ( connection.From<DatabaseVersion> ( ).OrderByDescending ( f => f.InstallDate ).Limit ( 1 ) ),

                                        databaseVersion );

                                        // Inserts the version row, committed together with
                                        // whatever the upgrade changed.
                                        bool returnValue = connection.Save ( databaseVersion, true );

                                        transaction.Commit ( );
                                    }
                                }
                            }

                            // The factory is cached only after every step succeeded, so any
                            // failure leaves it null and the next insert retries setup.
                            factory = databaseFactory;

                            return true;
                        }
                        catch ( DbException ex )
                        {
                            // The port suffix is added only when Port is above zero. Returning
                            // false makes InsertEventData skip the event instead of throwing.
                            Log.Error ( ex, Strings.PluginNotConfigured, new Object[] { DatabaseName, Server, ( Port > 0 ) ? string.Format ( Strings.PortSuffix, Port ) : string.Empty } );

                            return false;
                        }
                        finally
                        {
                            OrmLiteConfig.DialectProvider = null;
                        }
                    }
                }

                // Setup already done, so no connection is opened here.
                return true;
            }
        }

        #region Project Abstractions

        /// <summary>
        /// Shown by ToString and used in the error message when no connection factory is available.
        /// </summary>
        public abstract String DisplayName { get; }

        /// <summary>
        /// Run as is by CreateDatabase on a connection without the configured database.
        /// </summary>
        protected abstract string GetCreateDatabaseSql ( );

        /// <summary>
        /// Must yield one column of names, read by GetDatabases.
        /// </summary>
        protected abstract string GetListDatabasesSql ( );

        /// <summary>
        /// True requests a connection to the server only, as used for testing, listing and
        /// creating; false includes the database. Setup treats a null result as an unconfigured
        /// plugin.
        /// </summary>
        protected abstract IDbConnectionFactory CreateConnectionFactory ( bool withoutDatabase );

        #endregion
    }
}
